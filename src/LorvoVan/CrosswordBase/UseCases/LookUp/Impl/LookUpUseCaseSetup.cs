/*
 * Builds the look-up setup from the remote "look_up" use-case table, falling back to a default
 * supplied by the caller. Missing scalar values fall back one by one through ??. The source list
 * is rebuilt from the "sources" array. Any exception, such as a missing array or a value of the
 * wrong type, is logged and the whole default setup is returned, and the same happens when the
 * table itself is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.LookUp.Impl;
using UnityEngine;
using System.Linq;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.Impl {

	public class LookUpUseCaseSetup : ILookUpUseCaseSetup {

		public bool Enabled { get; set; }
		public int MinUseCountToShowAds { get; set; }
		public int MinimumCompletedGames { get; set; }
		public IList<ILookUpSource> LookUpSources { get; set; }


		/// <summary>
		/// Example: for three sources where the second lacks a url, the first is added, then the
		/// list is replaced by the default sources and the loop stops without reading the third.
		/// The scalar fields keep their remote values.
		/// </summary>
		public static ILookUpUseCaseSetup Make(IAppSettingsListener appSettings, ILookUpUseCaseSetup defaultSetup) {

			try {
				Hashtable setupParams = appSettings.GetUseCase("look_up");
				
				if (setupParams != null) {
					LookUpUseCaseSetup useCaseSetup = new LookUpUseCaseSetup {
						Enabled = (bool?) setupParams["enabled"] ?? defaultSetup.Enabled,
						MinUseCountToShowAds = (int?) setupParams["min_use_count_to_show_ads"] ?? defaultSetup.MinUseCountToShowAds,
						MinimumCompletedGames = (int?) setupParams["min_completed_games"] ?? defaultSetup.MinimumCompletedGames,
					};

					useCaseSetup.LookUpSources = new List<ILookUpSource>();
					
					// A missing "sources" entry makes Cast throw on null, and the catch turns that
					// into the full default setup.
					IEnumerable<Hashtable> lookUpSources = ((ArrayList)setupParams["sources"]).Cast<Hashtable>();
					foreach (Hashtable sourceData in lookUpSources) {
						string id = (string)sourceData["id"];
						string name = (string)sourceData["display_name"];
						string queryUrl = (string)sourceData["url"];
						
						// An empty string counts as missing, just like null.
						bool allRequiredParamsAvailable = (!string.IsNullOrEmpty(id) &&
						                                   !string.IsNullOrEmpty(name) &&
						                                   !string.IsNullOrEmpty(queryUrl));
						
						if (allRequiredParamsAvailable) {
							useCaseSetup.LookUpSources.Add(new LookUpSource(id, name, queryUrl));
						} else {
							// Fallback to default look up source, if something is missing in data
							useCaseSetup.LookUpSources = defaultSetup.LookUpSources;
							break;
						}
					}

					return useCaseSetup;
				}
			} catch (Exception ex) {
				Debug.LogException(ex);
			}

			return defaultSetup;
		}


		public override string ToString() {
			return string.Format("[LookUpUseCaseSetup: Enabled={0}, MinUseCountToShowAds={1}, MinimumCompletedGames={2}, LookUpSources={3}]",
			                     Enabled, MinUseCountToShowAds, MinimumCompletedGames, LookUpSources.Print());
		}

	}
}
