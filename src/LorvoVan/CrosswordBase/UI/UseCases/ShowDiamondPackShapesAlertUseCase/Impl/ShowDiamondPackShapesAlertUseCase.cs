/*
 * Decides once whether to show the alert for diamond-shaped packs, keeping a "shown" flag in
 * player preferences. Each true answer also sets the flag, so the alert is offered at most once
 * while that flag stays stored.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata;
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using Brametor.Common.UseCases.Base.Impl;
using Brametor.Common.PushNotifications.API;
using LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl;
using LorvoVan.CrosswordBase.Statistics.API;
using System;
using Brametor.Common.Utils;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowDiamondPackShapesAlertUseCase.Impl
{
	public class ShowDiamondPackShapesAlertUseCase
	{
		public const string newPacksShapesReminderShownKey = "mobi.lorvovan.crossword.newPacksShapesReminderShown";

		public ShowDiamondPackShapesAlertUseCase()
		{
		}

		public bool ShouldShowAlert(IPackMetadata packMeta)
		{
			// An exact, case-sensitive match: "Diamond" does not count, and a null Shape gives
			// false.
			bool shapeIsNew = string.Equals(packMeta.Shape, "diamond");

			var retVal = shapeIsNew && !alreadyShown;
			// The flag is written as part of answering true, so callers get true only on the first
			// qualifying check.
			if (retVal)
			{
				alreadyShown = true;
			}

			return retVal;
		}

		bool alreadyShown
		{
			get
			{
				return PlayerPrefsHelper.GetBool(newPacksShapesReminderShownKey);
			}
			set
			{
				PlayerPrefsHelper.SetBool(newPacksShapesReminderShownKey, value);
			}
		}
	}
}
