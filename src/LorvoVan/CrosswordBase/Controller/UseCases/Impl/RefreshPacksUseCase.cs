/*
 * Runs pack refreshes, which are requested directly or by app resume, opening certain scenes, and
 * purchase events, and allows one refresh at a time. A refresh that updates the pack index raises
 * RefreshStarted, then calls the index update and finishes when its success or failure callback
 * runs. A refresh without an index update completes at once with a change reported. While a
 * refresh is running, refreshAction and currentRefreshSetup are non-null, and a new request can
 * only raise ForceChange. Completed or failed events are raised before that state is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Lifecycle.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Scenes.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Controller.UseCases.Impl
{
    public class RefreshPacksUseCase : API.IRefreshPacksUseCase
    {
        public event EventHandler RefreshStarted;

        public event EventHandler RefreshFailed;

        public event EventHandler<RefreshPacksUseCaseEventArgs> RefreshCompleted;

        /// <summary>
        /// Depends on refreshAction alone, which is set before the refresh starts and cleared only
        /// in ReleaseRefreshAction.
        /// </summary>
        public bool IsRefreshing { get { return refreshAction != null; } }

        public class RefreshPacksUseCaseSetup
        {
            public bool ShouldUpdatePackIndex { get; set; }

            public bool ForceChange { get; set; }

            public override string ToString()
            {
                return string.Format("[RefreshPacksUseCaseSetup: ShouldUpdatePackIndex={0}, ForceChange={1}]", ShouldUpdatePackIndex, ForceChange);
            }
        }

        private System.Action refreshAction;
        private RefreshPacksUseCaseSetup currentRefreshSetup = null;

        private readonly UseCases.API.IUpdatePackIndexUseCase updatePackIndexUseCase;

        /// <summary>
        /// Subscribes to every trigger at construction, so refreshes begin as soon as those sources
        /// raise events.
        /// </summary>
        public RefreshPacksUseCase(UseCases.API.IUpdatePackIndexUseCase updatePackIndexUseCase,
            IAppLifecycleManager appLifecycleManager,
            ISceneListener sceneListener,
            IUserProductsListener userProductsListener)
        {
            this.updatePackIndexUseCase = updatePackIndexUseCase;
            appLifecycleManager.AppResumed += HandleAppResumed;
            sceneListener.SceneOpened += HandleSceneOpened;
            userProductsListener.ProductAvailabilityChanged += HandleProductAvailabilityChanged;
            userProductsListener.UserProductPurchased += HandleUserProductPurchased;
            userProductsListener.UserProductsRestored += HandleUserProductsRestored;
        }

        public void Refresh()
        {
            PerformRefresh(true, false);
        }

        protected virtual void OnRefreshStarted(EventArgs e)
        {
            EventHandler handler = RefreshStarted;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnRefreshFailed(EventArgs e)
        {
            EventHandler handler = RefreshFailed;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnRefreshCompleted(RefreshPacksUseCaseEventArgs e)
        {
            EventHandler<RefreshPacksUseCaseEventArgs> handler = RefreshCompleted;
            if (handler != null) handler(this, e);
        }

        private void HandleAppResumed(object sender, EventArgs e)
        {
            // Waits 1.25 s after a resume before refreshing with an index update.
            new Task(PerformRefreshAfterDelay(true, false, 1.25f), true);
        }

        private void HandleSceneOpened(object sender, SceneListenerEventArgs e)
        {
            // Only these two scenes trigger a refresh, after a 0.5 s wait. Any other scene does
            // nothing.
            if (e.Scene == CrosswordScene.PackMenu || e.Scene == CrosswordScene.Gameplay)
            {
                new Task(PerformRefreshAfterDelay(true, false, 0.5f), true);
            }
        }

        private void HandleProductAvailabilityChanged(object sender, EventArgs e)
        {
            PerformRefresh(true, true);
        }

        private void HandleUserProductPurchased(object sender, EventArgs e)
        {
            // A purchase skips the index update and forces a change. If no refresh is running, it
            // completes at once and reports changed.
            PerformRefresh(false, true);
        }

        private void HandleUserProductsRestored(object sender, EventArgs e)
        {
            PerformRefresh(true, true);
        }

        private IEnumerator PerformRefreshAfterDelay(bool shouldUpdatePackIndex, bool forceChange = false, float delaySec = 0)
        {
            yield return new WaitForSeconds(delaySec);
            PerformRefresh(shouldUpdatePackIndex, forceChange);
        }

        private void PerformRefresh(bool shouldUpdatePackIndex, bool forceChange = false)
        {
            // Merges a request into the running refresh. ForceChange can only turn on, and the
            // later request's ShouldUpdatePackIndex is dropped. A purchase arriving during an
            // index update makes that update report changed even when it finds no new packs.
            if (IsRefreshing)
            {
                currentRefreshSetup.ForceChange |= forceChange;
                return;
            }
            currentRefreshSetup = new RefreshPacksUseCaseSetup
            {
                ShouldUpdatePackIndex = shouldUpdatePackIndex,
                ForceChange = forceChange
            };
            if (currentRefreshSetup.ShouldUpdatePackIndex)
            {
                refreshAction = () =>
                {
                    var onSuccess = new Action<IList<IPack>>(newPacks =>
                    {
                        // Changed is true when a change was forced or at least one new pack came
                        // back. No new packs and no force gives false.
                        bool changed = currentRefreshSetup.ForceChange || newPacks.Count > 0;
                        OnRefreshCompleted(new RefreshPacksUseCaseEventArgs(changed));
                        // The release comes after the event. A handler that asks for a refresh
                        // inside RefreshCompleted still finds IsRefreshing true, so its request
                        // only merges into a setup that is about to be cleared.
                        ReleaseRefreshAction();
                    });
                    var onFailed = new Action(() =>
                    {
                        OnRefreshFailed(EventArgs.Empty);
                        ReleaseRefreshAction();
                    });
                    OnRefreshStarted(EventArgs.Empty);
                    updatePackIndexUseCase.Update(onSuccess, onFailed);
                };
            }
            else
            {
                refreshAction = () =>
                {
                    OnRefreshStarted(EventArgs.Empty);
                    OnRefreshCompleted(new RefreshPacksUseCaseEventArgs(true));
                    ReleaseRefreshAction();
                };
            }
            // The setup and action are stored before this call, so any request made while the
            // action runs sees IsRefreshing and merges instead of starting a second refresh.
            refreshAction.InvokeSafely();
        }

        /// <summary>
        /// Clearing both fields lets the next request start a fresh refresh.
        /// </summary>
        private void ReleaseRefreshAction()
        {
            refreshAction = null;
            currentRefreshSetup = null;
        }
    }
}
