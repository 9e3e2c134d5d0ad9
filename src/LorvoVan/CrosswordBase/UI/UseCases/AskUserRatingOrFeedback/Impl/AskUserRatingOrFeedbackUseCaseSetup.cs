using System;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl
{
	/// <summary>
	/// Container of use case setup data used to show user rating or feedback HUD.
	/// </summary>
	public class AskUserRatingOrFeedbackUseCaseSetup
	{
		public bool Enabled { get; private set; }

		/// <summary>
		/// Minimum of games completed to show the dialog.
		/// </summary>
		public int MinimumCompletedGames { get; private set; }

		/// <summary>
		/// The number of completed games until show the dialog again.
		/// </summary>
		public int SkipIntervalCompletedGames { get; private set; }

		/// <summary>
		/// The days amount until show the dialog again.
		/// </summary>
		public int SkipIntervalDays { get; private set; }

		/// <summary>
		/// Amount of days to suggest this e-mail contact again.
		/// </summary>
		public int ContactIntervalDays { get; private set; }

		/// <summary>
		/// Reads the "user_app_feedback" remote settings; a missing entry or any exception falls
		/// back to the defaults, with the feature disabled.
		/// </summary>
		public static AskUserRatingOrFeedbackUseCaseSetup Make(IAppSettingsListener appSettings)
		{
			var defaultConfig = new AskUserRatingOrFeedbackUseCaseSetup
			{
				Enabled = false,
				MinimumCompletedGames = 3,
				SkipIntervalCompletedGames = 15,
				SkipIntervalDays = 15,
				ContactIntervalDays = 30
			};

			try
			{
				var data = appSettings.GetUseCase("user_app_feedback");

				if (data != null)
				{
					return new AskUserRatingOrFeedbackUseCaseSetup
					{
						Enabled = (bool?)data["enabled"] ?? defaultConfig.Enabled,
						MinimumCompletedGames = (int?)data["min_completed_games"] ?? defaultConfig.MinimumCompletedGames,
						SkipIntervalCompletedGames = (int?)data["skip_interval_completed_games"] ?? defaultConfig.SkipIntervalCompletedGames,
						SkipIntervalDays = (int?)data["skip_interval_days"] ?? defaultConfig.SkipIntervalDays,
						ContactIntervalDays = (int?)data["contact_interval_days"] ?? defaultConfig.ContactIntervalDays
					};
				}
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}

			return defaultConfig;
		}

		public override string ToString()
		{
			return string.Format("[AskUserRatingOrFeedbackUseCaseSetup: Enabled={0}, MinimumCompletedGames={1}, SkipIntervalCompletedGames={2}, SkipIntervalDays={3}, ContactIntervalDays={4}]", Enabled, MinimumCompletedGames, SkipIntervalCompletedGames, SkipIntervalDays, ContactIntervalDays);
		}
	}
}
