/*
 * Shows a HeyZap banner and reports its on-screen rectangle. Start maps the options to HeyZap's
 * format and asks HeyZap to show the banner. When no load is needed, the shown path runs at once;
 * otherwise the command waits for the shared listener's loaded or error event through the base
 * class. On success, the dimensions are read from HeyZap, or from the last ones saved in
 * PlayerPrefs when HeyZap has none; then Shown and the shown callback fire and the command
 * finishes. On error, FailedToShow fires and the command finishes.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Banner.Commands
{
	using Heyzap;
	using Brametor.Common.Ads.API.Banner;
	using Brametor.Common.Ads.API.Banner.Commands;
	using Brametor.Common.Utils;
    using System;
    using UnityEngine;

    public class HeyZapShowBannerAdCommand : HeyZapBannerAdCommandBase, IShowBannerAdCommand
	{
		/// <summary>
		/// Starts false and is set by Start, so listener events are wanted only when the banner
		/// still has to load.
		/// </summary>
		private bool _requiresAdDisplayListenerEvents = false;
		protected override bool RequiresAdDisplayListenerEvents { get { return _requiresAdDisplayListenerEvents; } }

		#region data & creation..

		private const string keyLastBannerDimensions = "Brametor.Common.Ads.Impl.HeyZap.Banner.Commands.keyLastBannerDimensions";

		private readonly bool requiresLoad;
		private readonly Action<ShownBannerAdEventArgs> shown;

		public HeyZapShowBannerAdCommand(BannerShowOptions options, Action<ShownBannerAdEventArgs> shown)
        {
            if (options == null)
                throw new ArgumentNullException("options");

            Options = options;
			this.shown = shown;
        }

		#endregion //..data & creation


		#region IShowBannerAdCommand..
		
		public void Start(bool requiresLoad)
        {
            // Set before NotifyStart, so the new value is already in place when the base starts
            // the command.
            _requiresAdDisplayListenerEvents = requiresLoad;

            NotifyStart();
            
            HZBannerShowOptions options = GetHZBannerShowOptions(Options);
            HZBannerAd.ShowWithOptions(options);

            // With no load to wait for, success is reported synchronously inside Start.
            if (!requiresLoad)
            {
                HandleBannerLoaded();
            }
        }

        public BannerShowOptions Options  { get; private set; }

        public event EventHandler<ShownBannerAdEventArgs> Shown;

        public event EventHandler FailedToShow;

        protected void OnShown(ShownBannerAdEventArgs e)
        {
            var handler = Shown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnFailedToShow(EventArgs e)
        {
            var handler = FailedToShow;
            if (handler != null)
            {
                handler(this, e);
            }
        }

		private HZBannerShowOptions GetHZBannerShowOptions(BannerShowOptions options)
		{
			return new HZBannerShowOptions
			{
				Tag = options.Tag,
				Position = GetHZBannerShowPosition(options.Position)
			};
		}

		/// <summary>
		/// Only Bottom and Top are mapped. Any other position throws NotSupportedException out of
		/// Start, after NotifyStart has already run.
		/// </summary>
		private string GetHZBannerShowPosition(BannerShowPosition position)
		{
			switch (position)
			{
				case BannerShowPosition.Bottom:
					return "bottom";

				case BannerShowPosition.Top:
					return "top";

				default:
					throw new NotSupportedException(string.Empty);
			}
		}
		
		#endregion //..IShowBannerAdCommand


		#region overrides..

		protected override void HandleBannerLoaded()
        {
            // Workaround for the fact that Source.Dimensions are not valid until
            // after the banner is loaded (and ones Start() method has exited).
            Rect dimensions = new Rect();
            // Each successful read is saved, so the fallback below is the latest known size. On a
            // first run with nothing saved, the fallback is a default Rect.
            if (HZBannerAd.GetCurrentBannerDimensions(out dimensions))
            {
                LastBannerDimensions = dimensions;
            }
            else
            {
                dimensions = LastBannerDimensions;
            }

            var shownEventArgs = new ShownBannerAdEventArgs(dimensions);
            OnShown(shownEventArgs);
			// The callback runs after the Shown event, through ActionExtensions.InvokeSafely, with
			// the same arguments.
			ActionExtensions.InvokeSafely(shown, shownEventArgs);

            OnFinished(EventArgs.Empty);
        }

		protected override void HandleBannerError()
        {
            OnFailedToShow(EventArgs.Empty);

            OnFinished(EventArgs.Empty);
        }
		#endregion //..overrides
		

		#region helpers..

		/// <summary>
		/// Errors while reading or writing are logged and swallowed. A failed or empty read yields
		/// a default Rect.
		/// </summary>
		private Rect LastBannerDimensions
		{
			get
			{
				Rect dimentions = new Rect();

				try
				{
					var serialized = PlayerPrefsHelper.GetString(keyLastBannerDimensions);
					if (!string.IsNullOrEmpty(serialized))
					{
						dimentions = DeserializeRect(serialized);
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}

				return dimentions;
			}

			set
			{
				try
				{
					var serialized = SerializeRect(value);
					PlayerPrefsHelper.SetString(keyLastBannerDimensions, serialized);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		/// <summary>
		/// Expects four '|'-separated numbers in x, y, width, height order, as written by
		/// SerializeRect.
		/// </summary>
		private Rect DeserializeRect(string serialized)
		{
			var components = serialized.Split('|');

			return new Rect(float.Parse(components[0]),
							float.Parse(components[1]),
							float.Parse(components[2]),
							float.Parse(components[3]));
		}

		/// <summary>
		/// For example, a Rect at 0,0 sized 320 by 50 becomes "0|0|320|50".
		/// </summary>
		private string SerializeRect(Rect value)
		{
			return string.Join("|", new string[]
			{
				value.x.ToString(),
				value.y.ToString(),
				value.width.ToString(),
				value.height.ToString()
			});
		}

		#endregion //..helpers
	}
}
