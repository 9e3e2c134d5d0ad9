/*
 * Adds use cases to the crossword scene lifecycle. Subclasses create them once in Awake, subscribe
 * to their events on each OnEnable after the base ad subscriptions, and on OnDisable unsubscribe
 * and then release them.
 */
using LorvoVan.CrosswordBase.Context;
using Brametor.Common.Scenes;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Audio;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Scenes.Impl;
using LorvoVan.CrosswordBase.UI.HUDs;
using Brametor.Common.Analytics.API;
using LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API;
using Brametor.Common.UseCases.CrossPromotion.API;
using QuaneLio.Common.Context;

namespace LorvoVan.CrosswordBase.UI.Scenes.Base
{
	public abstract class CrosswordUseCaseSceneBase : CrosswordSceneBase
	{
		protected abstract void MakeUseCases();
		protected abstract void ReleaseUseCases();
		
		protected abstract void RegisterForUseCasesEvents();
		protected abstract void UnregisterForUseCasesEvents();
		
		protected override void Awake()
		{
			base.Awake();
			
			MakeUseCases();
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
			
			RegisterForUseCasesEvents();
		}
		
		protected override void OnDisable()
		{
			// Both steps are skipped while the application quits, and unsubscribing always comes
			// before release.
			if (!GameContext.IsApplicationQuitting)
			{
				UnregisterForUseCasesEvents();
				
				ReleaseUseCases();
			}
			
			base.OnDisable();
		}
	}
}
