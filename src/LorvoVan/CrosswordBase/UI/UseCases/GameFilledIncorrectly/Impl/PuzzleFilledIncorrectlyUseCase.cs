using System;
using Brametor.Common.UseCases.Base.Impl;
using Brametor.Common.Utils;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameFilledIncorrectly.Impl
{
	/// <summary>
	/// Reacts to an incorrectly filled puzzle at most once per instance.
	/// </summary>
	public class PuzzleFilledIncorrectlyUseCase : UseCaseBase
	{
		private readonly Controller.API.IGameOptions gameOptions;
		private readonly IPuzzleFilledIncorrectlyUseCaseOutputPort outputPort;
		private bool executedForCurrentPuzzle;

		public PuzzleFilledIncorrectlyUseCase(Controller.API.IGameOptions gameOptions, IPuzzleFilledIncorrectlyUseCaseOutputPort outputPort)
		{
			this.gameOptions = gameOptions;
			this.outputPort = outputPort;
		}

		/// <summary>
		/// Notifies the use case about a new state on an incorrectly filled puzzle.
		/// </summary>
		/// <param name="State">State.</param>
		public void NotifyPuzzleFilledIncorrectly(Controller.API.PuzzleFilledIncorrectlyState State)
		{
			if (!executedForCurrentPuzzle)
			{
				// Set before any output, so later notifications do nothing; nothing shown here
				// ever clears the flag.
				executedForCurrentPuzzle = true;

				if (gameOptions.ShowErrors)
				{
					outputPort.PresentIncorrectCellsFeedback();
				}
				else
				{
					// When errors are hidden, the user is asked first, and choosing to show them
					// turns error display on before the wrong cells are marked.
					Action onShowErrors = () => 
						{
							outputPort.EnableShowErrorsOption();
							outputPort.PresentIncorrectCellsFeedback();
						};

					Action onContinue = ()=> 
						{
							//do nothing
						};

					outputPort.AskForIncorrectCellsFeedback(State.IncorrectCellCount, onShowErrors, onContinue);
				}
			}
		}
	}
}
