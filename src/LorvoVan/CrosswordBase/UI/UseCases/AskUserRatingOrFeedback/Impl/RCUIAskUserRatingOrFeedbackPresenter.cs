/*
 * Presenter subclass whose Start sets the positive-message label to the localized
 * WeWouldAppreciateAReviewAndroid text, once per instance.
 */
using Brametor.Common.UseCases.AskUserRatingOrFeedback.Presenters.Impl;

namespace LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl
{
	public class RCUIAskUserRatingOrFeedbackPresenter : UIAskUserRatingOrFeedbackPresenter
	{
		public UILabel LbPositiveMessage;

		#region MonoBehaviour methods
		private void Start()
		{
			LbPositiveMessage.text = Localization.Get("WeWouldAppreciateAReviewAndroid", true);
		}
		#endregion
	}
}
