/*
 * A clue bound to one game entry. Its text and answer are fixed at construction. It also carries a
 * GameClueState and a correctness flag, and both raise a shared Changed event only when their
 * value actually changes.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Controller.API.Clue;

namespace LorvoVan.CrosswordBase.Controller.Impl.Clues
{
    public class GameClue : IGameClue
    {
        public GameClue(GameEntry entry, string text, string answer)
        {
            Entry = entry;
            Text = text;
            Answer = answer;
            _state = GameClueState.Default;
        }

		public GameEntry Entry { get; private set; }

		/// <summary>
		/// Number and Orientation are read from the entry on each access, so a null entry makes
		/// them throw.
		/// </summary>
		public int Number { get { return Entry.Number; } }
		public string Text { get; private set; }
		public GameClueState State
		{
			get 
			{ 
				return this._state; 
			}
			set 
			{
				if(value != _state)
				{
					_state = value;
					// Changed carries EventArgs.Empty for both State and IsCorrect, so handlers
					// must re-read the properties to see what changed.
					OnChanged(EventArgs.Empty);
				}
			}
		}
		public bool IsCorrect 
		{
			get 
			{
				return this._isCorrect; 
			}
			set 
			{
				if(value != _isCorrect)
				{
					_isCorrect = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public EntryOrientation Orientation { get { return Entry.Orientation; } }
		public string Answer { get; private set; }

        private GameClueState _state;
        private bool _isCorrect;

		public event EventHandler Changed;
		protected virtual void OnChanged(EventArgs e)
		{
			EventHandler handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}
    }
}
