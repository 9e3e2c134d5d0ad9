/*
 * Holds three boolean game options and raises a single Changed event when any of them is set to a
 * new value, so listeners can refresh as a player toggles settings mid-game. Handlers are not told
 * which option changed and must reread them.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
	/// <summary>
	/// Game options with settings that can be changed during the game.
	/// </summary>
	public class GameOptionsProvider : IGameOptions
	{
		private bool _lockCorrectWords;
		private bool _showAnswerLength;
		private bool _showErrors;

		/// <summary>
		/// Starting values are set directly, so no Changed event fires for them.
		/// </summary>
		public GameOptionsProvider(bool lockCorrectWords, bool showAnswerLength, bool showErrors)
		{
			_lockCorrectWords = lockCorrectWords;
			_showAnswerLength = showAnswerLength;
			_showErrors = showErrors;
		}

		public event EventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			// Copying the delegate to a local keeps a handler that unsubscribes after the null
			// check from causing a null call.
			var handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public bool LockCorrectWords
		{
			get { return _lockCorrectWords; }
			set
			{
				// Assigning the current value does nothing and raises no event.
				if (value != _lockCorrectWords)
				{
					_lockCorrectWords = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public bool ShowAnswerLength
		{
			get { return _showAnswerLength; }
			set
			{
				if (value != _showAnswerLength)
				{
					_showAnswerLength = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public bool ShowErrors
		{
			get { return _showErrors; }
			set
			{
				if (value != _showErrors)
				{
					_showErrors = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}


		public override string ToString()
		{
			return string.Format("[GameOptionsProvider: LockCorrectWords={0}, ShowAnswerLength={1}, ShowErrors={2}]", LockCorrectWords, ShowAnswerLength, ShowErrors);
		}
	}
}
