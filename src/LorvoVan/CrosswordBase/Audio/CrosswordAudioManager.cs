/*
 * A scene audio manager that holds the crossword's sound clips, checks in Awake that they are
 * assigned, and exposes one play method per game sound. Every play method goes through the base
 * class's PlayAudioClip. It publishes itself through the static Instance field once validation
 * passes. It also mirrors the audio on/off setting into NGUI's global sound volume, so UI sounds
 * follow the same switch.
 */
using UnityEngine;
using System;
using Brametor.Common.Audio.Impl;

namespace LorvoVan.CrosswordBase.Audio
{
    public class CrosswordAudioManager : AudioManagerBase
    {
        public AudioClip Click;
        public AudioClip Congratulations;
        public AudioClip Error;
        public AudioClip Help;
        public AudioClip WordMatch;

		public AudioClip KeyboardType;
		public AudioClip KeyboardNavigate;
		public AudioClip LetterSetDenied;

        /// <summary>
        /// Set at the end of Awake, so it stays unassigned if any required clip check throws.
        /// </summary>
        public static CrosswordAudioManager Instance;

        protected override void Awake()
        {
            // Base setup runs first; the null checks below then abort Awake with an
            // ArgumentNullException naming the first missing clip.
            base.Awake();

            if (Click == null)
            {
                throw new ArgumentNullException("Click");
            }

            if (Congratulations == null)
            {
                throw new ArgumentNullException("Congratulations");
            }

            if (Error == null)
            {
                throw new ArgumentNullException("Error");
            }

            if (Help == null)
            {
                throw new ArgumentNullException("Help");
            }

            if (WordMatch == null)
            {
                throw new ArgumentNullException("WordMatch");
            }

			if (KeyboardType == null)
			{
				throw new ArgumentNullException("KeyboardType");
			}

			if (KeyboardNavigate == null)
			{
				throw new ArgumentNullException("KeyboardNavigate");
			}

            Instance = this;
        }

		// AudioManagerBase implementation 
		public override void PlayButtonClick()
		{
			PlayAudioClip(Click);
		}

        protected override void HandleAudioEnabled (bool enabled)
        {
            base.HandleAudioEnabled (enabled);
            if (enabled)
            {
                // NGUITools.soundVolume is NGUI's global volume; it is forced to 1 or 0 to match
                // the audio switch.
                NGUITools.soundVolume = 1.0f;
            }
            else
            {
                NGUITools.soundVolume = 0.0f;
            }
            
        }

        public void PlayCongratulations(bool force = false)
        {
            PlayAudioClip(Congratulations, force);
        }

        public void PlayError()
        {
            PlayAudioClip(Error);
        }

        public void PlayHelp(bool force = false)
        {
            PlayAudioClip(Help, force);
        }

        public void PlayWordMatch()
        {
            PlayAudioClip(WordMatch);
        }

		public void PlayKeyboardType()
		{
			// Keyboard sounds pass force as true, while the click, error and word-match sounds
			// call the one-argument overload.
			PlayAudioClip(KeyboardType, true);
		}

		public void PlayKeyboardNavigate()
		{
			PlayAudioClip(KeyboardNavigate, true);
		}

		public void PlayLetterSetDenied()
		{
			PlayAudioClip(LetterSetDenied, true);
		}
    }
}
