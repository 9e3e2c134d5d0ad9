/*
 * Drives the notifications button and toggle through RegisterForNotificationsUseCase. The first
 * button press, when AskedUserToEnableNotifications is 0, dismisses the button and starts
 * registration, and the toggle appears only in that call's callback. Later presses show the toggle
 * at once with the current enabled state. Toggle changes register or unregister only when the new
 * value differs from the stored state.
 */
using System;
using Brametor.Common.UseCases.Base.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl;


namespace LorvoVan.CrosswordBase.UI.UseCases.ToggleNotifications.Impl
{

    public class ToggleNotificationsUseCase : UseCaseBase
    {
        private readonly RegisterForNotificationsUseCase registerForNotificationsUseCase;

        public ToggleNotificationsUseCase(RegisterForNotificationsUseCase registerForNotificationsUseCase)
        {
            this.registerForNotificationsUseCase = registerForNotificationsUseCase;
        }

        public void HandleNotificationsButtonClicked(IToggleNotificationsUseCaseOutputPort outputPort)
        {
            // The toggle is shown from the completion callback, so it reflects
            // UserEnabledNotifications after the registration attempt has finished.
            if (registerForNotificationsUseCase.AskedUserToEnableNotifications == 0)
            {
                outputPort.DismissNotificationsButton();
                registerForNotificationsUseCase.RegisterForNotifications(false, () => ShowNotificationsToggle(outputPort));
            }
            else{
                ShowNotificationsToggle(outputPort);
            }
        }

        public void HandleNotificationsToggleValueChanged(Boolean value)
        {
            
            // Equal values are ignored, so setting the toggle to the state already stored causes
            // no register or unregister call.
            if (value != registerForNotificationsUseCase.UserEnabledNotifications)
            {
                if (value)
                {
                    registerForNotificationsUseCase.RegisterForNotifications(true, null);
                }
                else
                {
                    registerForNotificationsUseCase.UnregisterForNotifications();
                }
            }
        }

        private void ShowNotificationsToggle(IToggleNotificationsUseCaseOutputPort outputPort)
        {
            outputPort.ShowNotificationsToggle(registerForNotificationsUseCase.UserEnabledNotifications);
        }
    }
}
