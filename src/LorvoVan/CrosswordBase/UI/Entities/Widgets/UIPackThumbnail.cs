/*
 * Renders one pack tile from its metadata and offers bounce animations. Init assigns the metadata
 * and then activates the object. Awake runs after the base classes have set the button state and
 * the title, and it fills in the labels, the progress or purchase badges, the background colour
 * and the shape marker. All of these read PackMetadata, so it has to be set first.
 */
using System;
using UnityEngine;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public class UIPackThumbnail : UITitleThumbnailBase
	{
		public UILabel LbCrosswordCount;
		public UILabel LbDifficulty;
		public UILabel LbSize;
		public UISprite SpBackground;
		public UISprite SpCheckmark;
		public UISprite SpProgressContainer;
		public UISprite SpProgressFill;
		public UISprite SpBuyContainer;
		public UISprite SpNewContainer;
		public UILabel LbBuyPrice;
		public UIWidget ShapeSquare;
		public UIWidget ShapeDiamond;
		public TweenScale ContentsBounce;
		public TweenScale ShapeDiamondBounce;
		public TweenFill SpProgressTweenFill;
		public LorvoVan.CrosswordBase.UI.Appearance.UIDifficultyAppearance DifficultyAppearance;

		public IPackMetadata PackMetadata { get; private set; }

		public UIPackThumbnail () : base ()
		{
		}

		public void Init (IPackMetadata packMetadata)
		{
			this.PackMetadata = packMetadata;
			this.Init ();
		}

		protected override string Title { get { return this.PackMetadata.Title; } }
		/// <summary>
		/// Pack tiles are never locked, so their button always stays enabled.
		/// </summary>
		protected override bool IsLocked { get { return false; } }

		public void Bounce ()
		{
			this.ContentsBounce.PlayForward ();
		}

		public void BounceShapeCorner ()
		{
			// Only diamond-shaped packs animate the corner; square packs and any other shape do
			// nothing.
			if (string.Equals (this.PackMetadata.Shape, "diamond")) {
				this.ShapeDiamondBounce.PlayForward ();
			}
		}

		/// <summary>
		/// This is the delay plus the duration of the diamond corner tween. It is read from that
		/// tween even when the pack is not a diamond.
		/// </summary>
		public float BounceAnimationDuration { get { return this.ShapeDiamondBounce.delay + this.ShapeDiamondBounce.duration; } }

		protected override void Awake ()
		{
			base.Awake ();
			this.LbCrosswordCount.text = string.Format ("{0} {1}", GetCrosswordCount (), Localization.Get ("Puzzles", true));
			this.LbDifficulty.text = this.PackMetadata.Difficulty;
			this.LbSize.text = this.PackMetadata.Size;

			var fillProgress = this.PackMetadata.FillProgress;
			if (fillProgress > 0) {
				// An unfinished pack is capped at 96 percent so it never looks full. For example,
				// a FillProgress of 100 without Completed tweens the fill to 0.96.
				if (fillProgress > 96 && !this.PackMetadata.Completed) {
					fillProgress = 96;
				}
				SpProgressContainer.gameObject.SetActive (true);

				// A completed pack skips the tween: the fill is full, the checkmark shows, and the
				// content is dimmed to half alpha.
				if (this.PackMetadata.Completed) {
					SpCheckmark.gameObject.SetActive (true);
					SpProgressFill.fillAmount = 1f;
					ContentContainer.alpha = 0.5f;
				} else {
					SpProgressTweenFill.to = (float)fillProgress / 100f;
					SpProgressTweenFill.PlayForward ();
				}

			} else {
				// With no progress yet, a purchasable product shows its price badge, and that
				// badge takes precedence over the new badge.
				var product = this.PackMetadata.Extra.Product;
				if (product != null) {
					this.LbBuyPrice.text = product.Price;
					this.SpBuyContainer.gameObject.SetActive (true);
				} else if (this.PackMetadata.Extra.IsNew) {
					this.SpNewContainer.gameObject.SetActive (true);
				}
			}

			this.SpBackground.color = DifficultyAppearance.GetColor (this.PackMetadata.Difficulty);

			if (string.Equals (this.PackMetadata.Shape, "square")) {
				this.ShapeSquare.gameObject.SetActive (true);
			} else if (string.Equals (this.PackMetadata.Shape, "diamond")) {
				this.ShapeDiamond.gameObject.SetActive (true);
			}
		}

		private string GetCrosswordCount ()
		{
			return this.PackMetadata.PuzzleMetadatas.Count.ToString ("D");
		}
	}
}
