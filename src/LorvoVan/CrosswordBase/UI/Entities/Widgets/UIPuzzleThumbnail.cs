/*
 * Renders one puzzle tile showing its number and title. Once play has begun it adds a progress
 * bar, and a completed puzzle also gets a checkmark, a corner marker and its finishing time. The
 * lock state comes from the metadata and decides whether the base Awake enables the button.
 */
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.UI.Utils;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPuzzleThumbnail : UIThumbnailBase
	{
		public UILabel LbNumber;
		public UILabel LbTitle;
		public UILabel LbTime;
		public UIWidget CompletedNumberCorner;
		public UIWidget Checkmark;
		public UIWidget ProgressContainer;
		public UISprite SpProgressFill;
		public TweenFill SpProgressTweenFill;

		public ICrosswordPuzzleMetadata PuzzleMetadata { get; private set; }

		public UIPuzzleThumbnail () : base ()
		{
		}

		public void Init (ICrosswordPuzzleMetadata puzzleMetadata)
		{
			this.PuzzleMetadata = puzzleMetadata;
			this.Init ();
		}

		protected override bool IsLocked { get { return this.PuzzleMetadata.Locked; } }

		protected override void Awake ()
		{
			base.Awake ();
			this.LbNumber.text = this.PuzzleMetadata.PuzzleNumber.ToString ();
			this.LbTitle.text = this.PuzzleMetadata.Title;

			var fillProgress = this.PuzzleMetadata.FillProgress;

			// Zero progress leaves the progress bar hidden.
			if (fillProgress > 0) {
				// An unfinished puzzle never shows more than 96 percent. For example, 100 without
				// Completed tweens to 0.96.
				if (fillProgress > 96) {
					if (!this.PuzzleMetadata.Completed) {
						fillProgress = 96;
					}
				}


				ProgressContainer.gameObject.SetActive (true);

				if (this.PuzzleMetadata.Completed) {
					this.CompletedNumberCorner.gameObject.SetActive (true);
					this.Checkmark.gameObject.SetActive (true);
					this.SpProgressFill.fillAmount = 1f;
					// TotalTimeMs holds milliseconds and is converted to a TimeSpan for the shared
					// formatter.
					this.LbTime.text = UITimeFormatter.Format (System.TimeSpan.FromMilliseconds (this.PuzzleMetadata.TotalTimeMs));
					this.LbTime.gameObject.SetActive (true);
				} else {
					this.SpProgressTweenFill.to = (float)fillProgress / 100f;
					this.SpProgressTweenFill.PlayForward ();
				}

			}
		}
	}
}
