/*
 * Adds a title label to tiles. Awake fills it from the subclass's Title after the base lock
 * handling has run.
 */
namespace LorvoVan.CrosswordBase.UI.Entities.Widgets
{
	public abstract class UITitleThumbnailBase : UIThumbnailBase
	{
		public UISprite Background;
		public UILabel LbTitle;

		protected abstract string Title { get; }

		protected UITitleThumbnailBase () : base ()
		{
		}

		protected override void Awake ()
		{
			base.Awake ();
			this.LbTitle.text = this.Title;
		}
	}
}
