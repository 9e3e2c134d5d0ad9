/*
 * Builds the list of crossword packs for the packs menu and keeps it current while a background
 * refresh runs. Menu, filter and retry notifications go through TryGetAndShowPacks. It builds the
 * list with GetPacks, shows it if any packs were loaded, and starts a refresh if one isn't already
 * running. GetPacks merges the user's packs with purchasable index packs that match a registered
 * product, flags new packs and applies the user's filter. The refresh event handlers choose
 * between a blocking HUD and a background spinner using requiresExplicitRefresh, and they reach
 * this class only after RegisterForEvents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Purchasing.API;
using Brametor.Common.UseCases.Base.API;
using Brametor.Common.Utils;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.API;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Filters.Commands.Impl;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.Impl {

    public class ShowPacksUseCase : IShowPacksUseCase {

        /// <summary>
        /// True when the last attempt to show packs found none loaded, so the UI waits on a
        /// refresh. It selects HUD versus background spinner in the refresh handlers and is cleared
        /// only when a refresh completes.
        /// </summary>
        private bool requiresExplicitRefresh;
        /// <summary>
        /// Guards the whole body of GetPacks, so the two caches and the per-pack Extra flags are
        /// not rebuilt by overlapping calls.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly ICrosswordGameStatistics statistics;
        private readonly ILocalUser currentUser;
        private readonly IUserProductsManager productsManager;
        private readonly IPackIndexManager packIndexManager;
        private readonly IGetIndexPacksUseCase getIndexPacksUseCase;
        private readonly IGetUserPacksUseCase getUserPacksUseCase;
        private readonly IRefreshPacksUseCase refreshPacksUseCase;
        private readonly IShowPacksUseCaseOutputPort outputPort;
        private readonly ShowPacksUseCaseSetup useCaseSetup;
        /// <summary>
        /// Results of the last non-cached load. GetPacks reuses them when useCache is true and they
        /// are non-null.
        /// </summary>
        private IList<IPackMetadata> lastLoadedUserPacks;
        private IList<IPackMetadata> lastLoadedIapPacks;

        public ShowPacksUseCase(IAppSettingsListener appSettings, ICrosswordGameStatistics statistics, ILocalUser currentUser, IUserProductsManager productsManager, IPackIndexManager packIndexManager, IGetIndexPacksUseCase getIndexPacksUseCase, IGetUserPacksUseCase getUserPacksUseCase, IRefreshPacksUseCase refreshPacksUseCase, IShowPacksUseCaseOutputPort outputPort) {

            this.statistics = statistics;
            this.currentUser = currentUser;
            this.productsManager = productsManager;
            this.packIndexManager = packIndexManager;
            this.getIndexPacksUseCase = getIndexPacksUseCase;
            this.getUserPacksUseCase = getUserPacksUseCase;
            this.refreshPacksUseCase = refreshPacksUseCase;
            this.outputPort = outputPort;
            this.useCaseSetup = ShowPacksUseCaseSetup.Make(appSettings);
        }

        /// <summary>
        /// Subscribes to the refresh events. If a refresh is already running, the started handler
        /// is replayed with null arguments, which it ignores, so the right loading indicator
        /// appears right away.
        /// </summary>
        public void RegisterForEvents() {
            refreshPacksUseCase.RefreshStarted += RefreshPacksUseCaseStarted;
            refreshPacksUseCase.RefreshFailed += RefreshPacksUseCaseFailed;
            refreshPacksUseCase.RefreshCompleted += RefreshPacksUseCaseCompleted;

            if (refreshPacksUseCase.IsRefreshing)
                RefreshPacksUseCaseStarted(null, null);
        }

        public void UnregisterForEvents() {
            refreshPacksUseCase.RefreshStarted -= RefreshPacksUseCaseStarted;
            refreshPacksUseCase.RefreshFailed -= RefreshPacksUseCaseFailed;
            refreshPacksUseCase.RefreshCompleted -= RefreshPacksUseCaseCompleted;
        }

        public void NotifyMenuOpened() {
            TryGetAndShowPacks(false);
        }

        /// <summary>
        /// Uses the cached pack lists, so a filter change re-filters the last loaded packs instead
        /// of reloading them. The paid pack list is still built here if it was never cached, for
        /// example after the Completed filter.
        /// </summary>
        public void NotifyShowPacksFilterChanged() {
            TryGetAndShowPacks(true);
        }

        public void NotifyRetryButtonClicked() {
            TryGetAndShowPacks(false);
        }
        
        /// <summary>
        /// With nothing shown yet (explicit refresh pending) a blocking HUD is shown. Otherwise
        /// packs are already visible and only a background spinner appears.
        /// </summary>
        private void RefreshPacksUseCaseStarted(object sender, EventArgs e) {
            if (requiresExplicitRefresh)
                outputPort.ShowLoadingPacksHUD();
            else 
                outputPort.ShowLoadingPacksInBackgroundSpinner();            
        }

        /// <summary>
        /// When nothing was shown, a failed refresh leaves the empty-packs message.
        /// requiresExplicitRefresh stays true, so the next refresh again uses the HUD.
        /// </summary>
        private void RefreshPacksUseCaseFailed(object sender, EventArgs e) {
            if (requiresExplicitRefresh)
                outputPort.ShowEmptyPacksMessage();
            else
                outputPort.HideLoadingPacksInBackgroundSpinner();
        }

        /// <summary>
        /// A pending explicit refresh always rebuilds the list from fresh data, even if e.Changed
        /// is false. In background mode the list is rebuilt only when the refresh reports a change.
        /// </summary>
        private void RefreshPacksUseCaseCompleted(object sender, RefreshPacksUseCaseEventArgs e) {
            if (requiresExplicitRefresh) {
                ShowFilteredPacks(GetPacks()); // forces using a fresh filter based on the most up-to-date data sync-ed with the server
                requiresExplicitRefresh = false;
            }
            else {
                outputPort.HideLoadingPacksInBackgroundSpinner();

                if (e.Changed)
                    ShowFilteredPacks(GetPacks()); // forces using a fresh filter based on the most up-to-date data sync-ed with the server
            }
        }

        /// <summary>
        /// Assembles the pack list and mutates the Extra of each pack it touches: Product on paid
        /// index packs and IsNew on user packs. LoadedPacksCount is the total before filtering.
        /// </summary>
        private GetPacksResult GetPacks(bool useCache = false) {

            lock (_syncRoot) {

                // Example with the default threshold of 10: 7 completed games and no pack purchase
                // gives no paid packs, while 10 completed games or any pack purchase allows them.
                bool userHasPayingPrivileges = statistics.CompletedGames >= useCaseSetup.CompletedPuzzlesToShowPaidPacks || productsManager.UserPurchasedAtLeastOnePackProduct; // user must have completed a certain amount of free puzzles or bought packs before
                // Under the Completed filter no paid packs are loaded or cached, and
                // loadedIapPacks stays an empty list.
                userHasPayingPrivileges &= showPacksFilter != ShowPacksFilter.Completed; // user won't be able to buy a completed pack

                var loadedUserPacks = null as IList<IPackMetadata>;
                IList<IPackMetadata> loadedIapPacks = new List<IPackMetadata>();

                // User packs are reloaded and re-cached whenever the cache isn't requested or is
                // still empty.
                if (useCache && lastLoadedUserPacks != null) {
                    loadedUserPacks = lastLoadedUserPacks;
                }
                else {
                    loadedUserPacks = getUserPacksUseCase.UserPacks;
                    this.lastLoadedUserPacks = loadedUserPacks;
                }

                if (userHasPayingPrivileges) {

                    if (useCache && lastLoadedIapPacks != null) {
                        loadedIapPacks = lastLoadedIapPacks;
                    }
                    else {

                        var registeredProducts = productsManager.PackProducts;

                        // With no registered pack products, an empty paid list is cached.
                        if (registeredProducts.Count > 0) {

                            // Deferred query over the user packs, used to skip index packs the
                            // user already has.
                            var loadedPackIds = loadedUserPacks.Select(p => p.PackId);

                            // find a IAP product matching each pack index info, set it as the packs IAP product if found, then add to the list
                            foreach (IPackInfo packInfo in packIndexManager.Index.Packs) {

                                // Example: an index pack with ProductId "x" that the user doesn't
                                // own becomes a paid pack only if a registered product has
                                // ProductId "x". Without a matching product it is left out.
                                if (string.IsNullOrEmpty(packInfo.ProductId) || loadedPackIds.Contains(packInfo.PackId))
                                    continue; // skip non-IAP pack infos and packs that were already loaded

                                IProduct packProduct = registeredProducts.FirstOrDefault(pp => string.Equals(packInfo.ProductId, pp.ProductId));

                                if (packProduct != null) {
                                    // The metadata comes from the index use case, and the matched
                                    // product is attached to it so the UI can offer the purchase.
                                    var packMeta = getIndexPacksUseCase.GetPack(packInfo.PackId);
                                    packMeta.Extra.Product = packProduct;
                                    loadedIapPacks.Add(packMeta);
                                }
                            }
                        }

                        // Adds the IAP packs to a cached list
                        this.lastLoadedIapPacks = loadedIapPacks;
                    }
                }

                // A pack is marked new only if it is listed in the setup's NewPacksIds and has not
                // been opened yet. See IsNewPack.
                foreach (IPackMetadata packMeta in loadedUserPacks) {
                    packMeta.Extra.IsNew = IsNewPack(packMeta);
                }

                var filteredPacks = null as IList<IPackMetadata>;

                // Completed lists only the user's packs. Uncompleted and any other filter also
                // receive the paid packs.
                if (showPacksFilter == ShowPacksFilter.Completed)
                    filteredPacks = new ListCompletedPacksCommand(loadedUserPacks).Do();
                else
                if (showPacksFilter == ShowPacksFilter.Uncompleted)
                    filteredPacks = new ListUncompletedPacksCommand(loadedUserPacks, loadedIapPacks).Do();
                else
                    filteredPacks = new ListAllPacksCommand(loadedUserPacks, loadedIapPacks).Do();

                // The count covers all loaded packs, not just the filtered ones. For example, 5
                // user packs with none completed under the Completed filter gives a count of 5, so
                // the caller shows the empty message instead of waiting for a refresh.
                return new GetPacksResult {
                    FilteredPacks = filteredPacks,
                    LoadedPacksCount = loadedUserPacks.Count + loadedIapPacks.Count
                };
            }
        }

        /// <summary>
        /// A null or empty filtered list shows the empty-packs message instead of an empty list.
        /// </summary>
        private void ShowFilteredPacks(GetPacksResult result) {
            if (result.FilteredPacks != null && result.FilteredPacks.Count > 0)
                outputPort.ShowPacks(result.FilteredPacks);
            else
                outputPort.ShowEmptyPacksMessage();
        }

        private void TryGetAndShowPacks(bool useCache) {

            var result = GetPacks(useCache);
            
            // With nothing loaded at all, nothing is shown now. The refresh handlers then show the
            // HUD and render the list once the refresh completes.
            if (result.LoadedPacksCount > 0) { // if there are packs already loaded...
                ShowFilteredPacks(result);
            }
            else {
                requiresExplicitRefresh = true; // otherwise will require explicit refresh to show the list of packs
            }

            // The refresh runs even when packs were shown, so the background spinner path can pick
            // up server changes.
            TryRefreshUserPacks(); // always look for new packs
        }

        /// <summary>
        /// Avoids starting a second refresh while one is running. The running one still raises the
        /// events this class handles.
        /// </summary>
        private void TryRefreshUserPacks() {

            if (!refreshPacksUseCase.IsRefreshing)
                refreshPacksUseCase.Refresh();
        }

        private bool IsNewPack(IPackMetadata packMeta) {

            bool isNew = useCaseSetup.NewPacksIds.Contains(packMeta.PackId);
            bool opened = packMeta.Opened;

            return isNew && !opened;
        }

        /// <summary>
        /// Read on every access from the current user, so GetPacks always uses the user's latest
        /// filter choice.
        /// </summary>
        private ShowPacksFilter showPacksFilter {
            get {
                return currentUser.ShowPacksFilter;
            }
        }
    }

    /// <summary>
    /// Carries the filtered list for display together with the unfiltered loaded count used to
    /// decide whether to wait for a refresh.
    /// </summary>
    class GetPacksResult {
        public IList<IPackMetadata> FilteredPacks;
        public int LoadedPacksCount;
    }
}
