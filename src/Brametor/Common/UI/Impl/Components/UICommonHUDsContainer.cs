/*
 * Holds the prefab references for the shared HUD variants: one single-button, five two-button,
 * three spinner and one empty. Awake fails as soon as any of the ten is unassigned, so a
 * misconfigured container is caught when it loads rather than when a HUD is first spawned. The
 * prefabs are meant to be handed to HUDHelper's spawn methods.
 */
using System;
using UnityEngine;

namespace Brametor.Common.UI.Impl.Components
{
    public class UICommonHUDsContainer : MonoBehaviour
    {
        #region Data members

        #pragma warning disable 649
        /// <summary>
        /// Warning 649 (field never assigned) is suppressed because these fields are filled from
        /// serialized data, not by code.
        /// </summary>
        public GameObject SingleButtonHUDMessagePrefab;
        public GameObject TwoButtonHUDMessageHorizontalPrefab;
        public GameObject TwoButtonHUDMessageVerticalPrefab;
        public GameObject TwoButtonHUDMessageIncentivizedPrefab;
        public GameObject TwoButtonHUDTitleMessageIncentivizedPrefab;
        public GameObject TwoButtonHUDTitleMessageIncentivizedRedPrefab;
        public GameObject SpinnerHUDPrefab;
        public GameObject SpinnerHUDMessagePrefab;
        public GameObject SpinnerHUDTitleMessagePrefab;
        public GameObject EmptyHUDPrefab;
        #pragma warning restore 649

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// Checks run in declaration order and throw at the first missing prefab, so each run
        /// reports only one name. ArgumentNullException carries the field name as its parameter
        /// name.
        /// </summary>
        private void Awake()
        {
            if (SingleButtonHUDMessagePrefab == null)
            {
                throw new ArgumentNullException("SingleButtonHUDMessagePrefab");
            }
            if (TwoButtonHUDMessageHorizontalPrefab == null)
            {
                throw new ArgumentNullException("TwoButtonHUDMessageHorizontalPrefab");
            }
            if (TwoButtonHUDMessageVerticalPrefab == null)
            {
                throw new ArgumentNullException("TwoButtonHUDMessageVerticalPrefab");
            }
            if (TwoButtonHUDMessageIncentivizedPrefab == null)
            {
                throw new ArgumentNullException("TwoButtonHUDMessageIncentivizedPrefab");
            }
            if (TwoButtonHUDTitleMessageIncentivizedPrefab == null)
            {
                throw new ArgumentNullException("TwoButtonHUDTitleMessageIncentivizedPrefab");
            }
            if (TwoButtonHUDTitleMessageIncentivizedRedPrefab == null)
            {
                throw new ArgumentNullException("TwoButtonHUDTitleMessageIncentivizedRedPrefab");
            }
            if (SpinnerHUDPrefab == null)
            {
                throw new ArgumentNullException("SpinnerHUDPrefab");
            }
            if (SpinnerHUDMessagePrefab == null)
            {
                throw new ArgumentNullException("SpinnerHUDMessagePrefab");
            }
            if (SpinnerHUDTitleMessagePrefab == null)
            {
                throw new ArgumentNullException("SpinnerHUDTitleMessagePrefab");
            }
            if (EmptyHUDPrefab == null)
            {
                throw new ArgumentNullException("EmptyHUDPrefab");
            }
        }

        #endregion
    }
}
