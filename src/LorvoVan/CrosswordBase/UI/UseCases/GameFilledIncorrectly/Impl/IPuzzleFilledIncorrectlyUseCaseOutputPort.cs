/*
 * Output port for a puzzle filled in wrongly: enable showing errors, present incorrect-cell
 * feedback, or ask first and answer through yesAction or noAction.
 */
namespace LorvoVan.CrosswordBase.UI.UseCases.GameFilledIncorrectly.Impl {

    public interface IPuzzleFilledIncorrectlyUseCaseOutputPort {

        void EnableShowErrorsOption();

        void PresentIncorrectCellsFeedback();
        void AskForIncorrectCellsFeedback(int incorrectCellCount, System.Action yesAction, System.Action noAction);

    }

}
