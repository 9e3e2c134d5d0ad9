/*
 * Keeps the list of gameplay appearances, Classic and Modern, and the user's preferred appearance,
 * saved on the local user by id. The constructor builds the list before resolving the stored id,
 * because the lookup searches that list. If the stored id is unknown or missing, the preference
 * falls back to Modern and is saved through the setter. Later changes go through the same setter,
 * which saves every non-null choice at once.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Appearance.API;
using LorvoVan.CrosswordBase.Model.Appearance.Impl;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.API;

namespace LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.Impl {

	public class ManageGameplayAppearanceUseCase : IManageGameplayAppearanceUseCase {

		/// <summary> Classic default. </summary>
		public readonly IGameplayAppearance Classic = new GameplayAppearance("classic", "[3746FFFF]C[-][41C832FF][F07D46FF]L[-]ASSIC[-]");

		/// <summary> Modern default. </summary>
		public readonly IGameplayAppearance Modern = new GameplayAppearance("modern", "[E6C800FF]M[-][5F9BB9FF]ODERN[-]");
		

		public IList<IGameplayAppearance> GameplayAppearances { get; private set; }

		private IGameplayAppearance _userPreferredGameplayAppearance;
		public IGameplayAppearance UserPreferredGameplayAppearance {
			get { return _userPreferredGameplayAppearance; }

			set {
				// Null assignments are ignored, so the preference can be changed but never
				// cleared.
				if (value != null) {
					_userPreferredGameplayAppearance = value;
					localUserManager.CurrentUser.GameplayAppearance = value.Id;
					localUserManager.Save();
				}
			}
		}



		private readonly ILocalUserManager localUserManager;
		private readonly ICrosswordGameStatistics statistics;
		
		public ManageGameplayAppearanceUseCase(ILocalUserManager localUserManager, ICrosswordGameStatistics statistics) {
			this.localUserManager = localUserManager;
			this.statistics = statistics;

			InitGameplayAppearances();
			InitUserPreferredGameplayAppearance();
		}

		private void InitGameplayAppearances() {
			GameplayAppearances = new List<IGameplayAppearance> { Classic, Modern };
		}

		private void InitUserPreferredGameplayAppearance() {
			string userAppearanceId = localUserManager.CurrentUser.GameplayAppearance;
			// Matches only on Id, so a stored id that neither appearance has gives null here.
			_userPreferredGameplayAppearance = GameplayAppearances.FirstOrDefault(s => string.Equals(s.Id, userAppearanceId));

			if (_userPreferredGameplayAppearance == null) {
				_userPreferredGameplayAppearance = Modern;
				UserPreferredGameplayAppearance = _userPreferredGameplayAppearance;
			}
		}
	}
}
