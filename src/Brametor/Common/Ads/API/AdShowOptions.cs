/*
 * Holds the tag and sound flag that every ad-show request carries, set once by subclass
 * constructors.
 */
namespace Brametor.Common.Ads.API {
	public abstract class AdShowOptions {
		public readonly string Tag;
		public readonly bool SoundsEnabled;
		
		protected AdShowOptions(string tag, bool soundsEnabled) {
			Tag = tag;
			SoundsEnabled = soundsEnabled;
		}
	}

}
