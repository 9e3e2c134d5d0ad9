using System;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Clue;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.UI.Appearance;
using LorvoVan.CrosswordBase.UI.Entities.Cells;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Clues
{
	/// <summary>
	/// Represents a UI clue, as in one that holds a reference to a game clue.
	/// </summary>
	public class UIClue : MonoBehaviour, IDisposable
	{
		/// <summary>
		/// Backing field for the <see cref="Main"/> property.
		/// </summary>
		private bool _main;
		/// <summary>
		/// Whether this clue is currently scaled down.
		/// </summary>
		private bool _scaledDown;
		/// <summary>
		/// Backing field for the <see cref="GameClue"/> property.
		/// </summary>
		private IGameClue _gameClue;
		/// <summary>
		/// Reference to this UI clue's owner game options object.
		/// </summary>
		private IGameOptions _gameOptions;

		/// <summary>
		/// The label used to display the clue text.
		/// </summary>
		public UILabel LbClue;
		/// <summary>
		/// The label used to display the clue number.
		/// </summary>
		public UILabel LbNumber;
		/// <summary>
		/// Border of the clue. Color indicates the clue orientation.
		/// </summary>
		public UISprite Border;
		/// <summary>
		/// Background of the number.
		/// </summary>
		public UISprite NumberBackground;
		/// <summary>
		/// Appearance of the clue to be used when the clue has scaled down
		/// (not to be confused with visually shrunk).
		/// </summary>
		public UIClueAppearance Appearance;

		/// <summary>
		/// Event to broadcast taps on the clue.
		/// </summary>
		public event EventHandler Tapped;
			
		protected virtual void OnTapped(EventArgs e)
		{
			EventHandler handler = Tapped;
			if (handler != null)
				handler(this, e);
		}

		private void OnDisable()
		{
			// Setting null unsubscribes from the clue and deactivates the object through
			// UpdateUIClue.
			GameClue = null;
		}

		/// <summary>
		/// Each call adds another options subscription, so every Init should be paired with one
		/// Dispose.
		/// </summary>
		public void Init(IGameOptions gameOptions)
		{
			_gameOptions = gameOptions;
			RegisterForGameOptionsEvents();
		}

		public void Dispose()
		{
			UnregisterForGameOptionsEvents();
			_gameOptions = null;
		}

		/// <summary>
		/// The <see cref="IGameClue"/> object associated with this clue.
		/// </summary>
		public IGameClue GameClue 
		{
			get
			{
				return _gameClue;
			}
			set
			{
				// Unsubscribe before replacing the clue so the previous clue no longer updates
				// this row.
				UnregisterForGameClueEvents();

				_gameClue = value;

				RegisterForGameClueEvents();

				// A null clue, or no options from Init, hides the row.
				UpdateUIClue();
			}
		}

		/// <summary>
		/// Makes this clue entity to refresh its state according to the state of the associated <see cref="IGameClue"/>.
		/// </summary>
		public void UpdateState()
		{
			UpdateUIClue();
		}

		public void HandleTap()
		{
			OnTapped(EventArgs.Empty);
		}

		/// <summary>
		/// Flag configured or read by (a) component(s) that want to display a particular clue instance in the clue panel
		/// as the current clue.
		/// </summary>
		public bool Main
		{
			get { return _main; }
			set
			{
				_main = value;
				// A clue that is not Main is scaled to zero rather than deactivated.
				SetScaledDown(!_main);
			}
		}

		/// <summary>
		/// Updates clue-related UI elements so that they represent <see cref="GameClue"/>'s state.
		/// </summary>
		private void UpdateUIClue()
		{
			bool visible = _gameClue != null && _gameOptions != null;
			gameObject.SetActive(visible);

			if (visible)
			{
				LbClue.color = Appearance.NumberColorDefault;

				//Display the answer length on the clues
				if (_gameOptions.ShowAnswerLength)
				{
					// For example, the text "Feline" with a three-letter answer becomes "Feline
					// [7f][i](3)", with NGUI markup styling the length in italics.
					LbClue.text = _gameClue.Text + " [7f][i](" + _gameClue.Answer.Length + ")";
				}
				else
				{
					LbClue.text = _gameClue.Text;
				}
				
				LbNumber.text = _gameClue.Number.ToString();

				// The correct mark shows only when error display is enabled in the options.
				bool correct = _gameClue.IsCorrect && _gameOptions.ShowErrors;
				LbNumber.color = correct ? Appearance.NumberColorCorrect : Appearance.NumberColorDefault;
				NumberBackground.enabled = correct;
				// The number background and the border share the orientation colour; the
				// background is only drawn for a correct clue.
				NumberBackground.color = Border.color = GetBorderColor();
			}
		}

		private void HandleGameClueChanged(object sender, EventArgs e)
		{
			UpdateUIClue();
		}

		/// <summary>
		/// Reacts to <see cref="IGameOptions.Changed"/> event.
		/// </summary>
		private void HandleGameOptionsChanged(object sender, EventArgs e)
		{
			UpdateUIClue();
		}

		private void RegisterForGameClueEvents()
		{
			if (_gameClue != null)
			{
				_gameClue.Changed += HandleGameClueChanged;
			}
		}

		private void UnregisterForGameClueEvents()
		{
			if (_gameClue != null)
			{
				_gameClue.Changed -= HandleGameClueChanged;
			}
		}

		private void RegisterForGameOptionsEvents()
		{
			if (_gameOptions != null)
			{
				_gameOptions.Changed += HandleGameOptionsChanged;
			}
		}

		private void UnregisterForGameOptionsEvents()
		{
			if (_gameOptions != null)
			{
				_gameOptions.Changed -= HandleGameOptionsChanged;
			}
		}

		private void SetScaledDown(bool scaledDown)
		{
			// Only a change of state touches the scale; the flag starts as false, so the row is
			// assumed to begin at full scale.
			if (scaledDown != _scaledDown)
			{
				_scaledDown = scaledDown;

				if (scaledDown)
				{
					gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
				}
				else
				{
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}

		private Color GetBorderColor()
		{
			if (_gameClue != null)
			{
				return _gameClue.Orientation == EntryOrientation.Across ?
					Appearance.Across : Appearance.Down;
			}

			return Color.clear;
		}
	}
}
