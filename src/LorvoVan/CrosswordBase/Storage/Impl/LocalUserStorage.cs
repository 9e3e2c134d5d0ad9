/*
 * Turns a local user's settings and progress into a Hashtable under fixed JSON keys and back,
 * reading and writing the text through the injected file manager. Save and Load use the same key
 * constants, so every field written is read back under the same name. Load builds a new LocalUser
 * on each call rather than updating an existing one. GetFilepath picks the file from the user id
 * alone, so Save writes to the same file that a Load with user.UserID reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Persistence.API;
using Brametor.Common.Vendor.JSON;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.CrosswordBase.Model.Impl;
using LorvoVan.CrosswordBase.Storage.API;

namespace LorvoVan.CrosswordBase.Storage.Impl
{
    /// <summary>
    /// Stores each local user as JSON in its own file named after the user id.
    /// </summary>
    public class LocalUserStorage : ILocalUserStorage
    {
        /// <summary>
        /// These key names are the stored format: renaming one makes existing files read that field
        /// as missing.
        /// </summary>
        private const string JSONFieldUserID = "user_id";
        private const string JSONFieldProductsIds = "products_ids";
        private const string JSONFieldPackIds = "pack_ids";
        private const string JSONFieldShowPacksFilter = "show_packs_filter";
        private const string JSONFieldLastPlayedPackId = "last_played_pack_id";
        private const string JSONFieldLastPlayedPuzzleId = "last_played_puzzle_id";
        private const string JSONFieldTimerEnabled = "timer_enabled";
        private const string JSONFieldCellAnimationsEnabled = "cell_animations_enabled";
        private const string JSONFieldSkipFilledCells = "skip_filled_cells";
        private const string JSONFieldShowAnswerLength = "show_answer_length";
        private const string JSONFieldLockCorrectWords = "lock_correct_words";
        private const string JSONFieldShowErrors = "show_errors";
        private const string JSONFieldTotalScore = "total_score";
        private const string JSONFieldLookUpSource = "look_up_source";
        private const string JSONFieldGameplayAppearance = "gameplay_appearance";

        /// <summary>
        /// All file access and path building go through this manager; the constructor refuses null,
        /// so later calls need no check.
        /// </summary>
        private readonly ITextFileManager textFileManager;

        public LocalUserStorage(ITextFileManager textFileManager)
        {
            if (textFileManager == null)
            {
                throw new ArgumentNullException("textFileManager");
            }

            this.textFileManager = textFileManager;
        }

        public ILocalUser Load(string localUserId)
        {
            // Load returns null when the file is empty, missing or not JSON.
            var hashtable = JSON.JsonDecode(textFileManager.ReadStringFromFile(GetFilepath(localUserId))) as Hashtable;
            // A decoded value that is not a JSON object, such as an array or a number, also
            // returns null here.
            if (hashtable == null)
            {
                return null;
            }

            var user = new LocalUser();
            // A missing string key reads as null; the bool and int fields below have no fallback.
            user.UserID = (string)hashtable[JSONFieldUserID];
            // A missing or non-array id list becomes an empty list, never null.
            user.ProductsIds = ToList(hashtable[JSONFieldProductsIds]);
            user.PackIds = ToList(hashtable[JSONFieldPackIds]);
            // Older versions did not write the filter, which then reads as All until step 1.2.8 sets it.
            user.ShowPacksFilter = (ShowPacksFilter)((int?)hashtable[JSONFieldShowPacksFilter] ?? (int)ShowPacksFilter.All);
            user.LastPlayedPackId = (string)hashtable[JSONFieldLastPlayedPackId];
            user.LastPlayedPuzzleId = (string)hashtable[JSONFieldLastPlayedPuzzleId];
            // These keys must be present and decode to a bool, because unboxing a missing value
            // throws.
            user.TimerEnabled = (bool)hashtable[JSONFieldTimerEnabled];
            user.CellAnimationsEnabled = (bool)hashtable[JSONFieldCellAnimationsEnabled];
            user.SkipFilledCells = (bool)hashtable[JSONFieldSkipFilledCells];
            user.ShowAnswerLength = (bool)hashtable[JSONFieldShowAnswerLength];
            user.LockCorrectWords = (bool)hashtable[JSONFieldLockCorrectWords];
            user.ShowErrors = (bool)hashtable[JSONFieldShowErrors];
            // The score must decode as a boxed int, since a plain cast unboxes only that exact
            // type.
            user.TotalScore = (int)hashtable[JSONFieldTotalScore];
            user.LookUpSource = (string)hashtable[JSONFieldLookUpSource];
            user.GameplayAppearance = (string)hashtable[JSONFieldGameplayAppearance];
            return user;
        }

        public void Save(ILocalUser user)
        {
            var hashtable = new Hashtable();
            hashtable[JSONFieldUserID] = user.UserID;
            // Copies the ids into an ArrayList for the encoder, so the id lists must also
            // implement the non-generic ICollection, as List<string> does.
            hashtable[JSONFieldProductsIds] = new ArrayList((ICollection)user.ProductsIds);
            hashtable[JSONFieldPackIds] = new ArrayList((ICollection)user.PackIds);
            // Stored as the enum's integer value, which Load casts back to ShowPacksFilter.
            hashtable[JSONFieldShowPacksFilter] = (int)user.ShowPacksFilter;
            hashtable[JSONFieldLastPlayedPackId] = user.LastPlayedPackId;
            hashtable[JSONFieldLastPlayedPuzzleId] = user.LastPlayedPuzzleId;
            hashtable[JSONFieldTimerEnabled] = user.TimerEnabled;
            hashtable[JSONFieldCellAnimationsEnabled] = user.CellAnimationsEnabled;
            hashtable[JSONFieldSkipFilledCells] = user.SkipFilledCells;
            hashtable[JSONFieldShowAnswerLength] = user.ShowAnswerLength;
            hashtable[JSONFieldLockCorrectWords] = user.LockCorrectWords;
            hashtable[JSONFieldShowErrors] = user.ShowErrors;
            hashtable[JSONFieldTotalScore] = user.TotalScore;
            hashtable[JSONFieldLookUpSource] = user.LookUpSource;
            hashtable[JSONFieldGameplayAppearance] = user.GameplayAppearance;
            textFileManager.WriteStringToFile(JSON.JsonEncode(hashtable), GetFilepath(user.UserID));
        }

        /// <summary>
        /// Each element must be a string, or the cast throws.
        /// </summary>
        private static IList<string> ToList(object serialized)
        {
            var ids = new List<string>();
            var list = serialized as ArrayList;
            if (list != null)
            {
                foreach (object id in list)
                    ids.Add((string)id);
            }
            return ids;
        }

        /// <summary>
        /// For id "abc" the relative path is "Mutable/Users/abc.txt", which MakeFilepath turns into
        /// the full path; the id is inserted unchanged.
        /// </summary>
        private string GetFilepath(string localUserId)
        {
            return textFileManager.MakeFilepath("Mutable/Users/" + localUserId + ".txt");
        }
    }
}
