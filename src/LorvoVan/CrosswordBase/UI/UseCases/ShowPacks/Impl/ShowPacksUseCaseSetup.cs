/*
 * Reads the packs-menu settings from the "show_packs" entry of the app settings. It falls back to
 * built-in defaults when that entry is absent or reading it throws, in which case the exception is
 * logged. When the entry exists, a missing completed-puzzles value falls back to its default on
 * its own. A missing new-packs list becomes empty, not the default list.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Utils;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.Impl {

    class ShowPacksUseCaseSetup {

        public int CompletedPuzzlesToShowPaidPacks { get; private set; }
        public IList<string> NewPacksIds { get; private set; }

        public static ShowPacksUseCaseSetup Make(IAppSettingsListener appSettings) {

            // Used only when "show_packs" is null or parsing fails: 10 completed puzzles before
            // paid packs appear, and three pack ids flagged as new.
            var defaultSetup = new ShowPacksUseCaseSetup {
                CompletedPuzzlesToShowPaidPacks = 10,
                NewPacksIds = new List<string> {
                    "mobi.lorvovan.crossword.en.us.authorone.pack5",
                    "mobi.lorvovan.crossword.en.us.authortwo.pack11",
                    "mobi.lorvovan.crossword.en.us.authorthree.pack34"
                }
            };

            try {

                var settingsContents = appSettings.GetUseCase("show_packs");

                if (settingsContents != null) {

                    // A null value yields the default threshold of 10. Any exception thrown while
                    // reading the entry is caught below and the full defaults are returned.
                    var setup = new ShowPacksUseCaseSetup {
                        CompletedPuzzlesToShowPaidPacks = (int?)settingsContents["completed_puzzles_to_show_paid_packs"] ?? defaultSetup.CompletedPuzzlesToShowPaidPacks
                    };

                    // The list must arrive as an ArrayList of strings; any other type throws and
                    // causes a fallback to the defaults. If the key is absent, no packs are
                    // flagged as new.
                    if (settingsContents.ContainsKey("new_packs_ids"))
                        setup.NewPacksIds = ((ArrayList)settingsContents["new_packs_ids"]).Cast<string>().ToList();
                    else
                        setup.NewPacksIds = new List<string>();

                    return setup;
                }
            }
            catch (Exception ex) {
                UnityEngine.Debug.LogException(ex);
            }

            return defaultSetup;
        }

        public override string ToString() {
            // Print formats the id list for logging output.
            return string.Format("[ShowPacksUseCaseSetup: CompletedPuzzlesToShowPaidPacks={0}, NewPacksIds={1}]", CompletedPuzzlesToShowPaidPacks, NewPacksIds.Print());
        }
    }
}
