/*
 * Empty event data: it carries nothing beyond the base EventArgs.
 */
using System;

namespace LorvoVan.CrosswordBase.UI.Scenes {
	public class CongratulationsHUDEventArgs : EventArgs {

		public CongratulationsHUDEventArgs() {
		}
	}
}
