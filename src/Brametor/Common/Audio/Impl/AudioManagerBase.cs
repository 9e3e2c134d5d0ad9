/*
 * Base MonoBehaviour for UI and effect sounds with a persisted on/off switch. On Awake it requires
 * MainAudioSource, reads the disabled flag from PlayerPrefs, and applies it without writing it
 * back. Later SetAudioEnabled calls update the flag, persist it by default, and notify subclasses
 * through HandleAudioEnabled. Playback goes through PlayAudioClip, which either layers the clip on
 * the main source or plays it on an idle extra source, and plays nothing while audio is disabled.
 */
using System;
using Brametor.Common.Audio.API;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Audio.Impl
{
    public abstract class AudioManagerBase : MonoBehaviour, IAudioStatusManager, IGUIAudioPlayer, IAudioStatusProvider
    {
        /// <summary>
        /// This key holds the saved disabled flag. If it changes, earlier saved settings are no
        /// longer found and audio falls back to enabled.
        /// </summary>
        private const string PlayerPrefsKeyAudioDisabled = "com.lorvovan.common.audio.AudioDisabled";

        public AudioSource MainAudioSource;
        public AudioSource ExtraAudioSource1;
        public AudioSource ExtraAudioSource2;

        /// <summary>
        /// The flag is stored inverted, so its default of false counts as audio enabled until Init
        /// runs.
        /// </summary>
        private bool audioDisabled;

        public abstract void PlayButtonClick();

        protected AudioManagerBase()
        {
        }

        public void Play(AudioClip audioClip)
        {
            if (audioClip == null) throw new ArgumentNullException("audioClip");

            PlayAudioClip(audioClip);
        }

        protected virtual void Awake()
        {
            // Fails fast when the reference is not assigned, because PlayAudioClip uses
            // MainAudioSource without a null check.
            if (MainAudioSource == null) throw new ArgumentNullException("MainAudioSource");

            Init();
        }

        protected void PlayAudioClip(AudioClip audioClip, bool force = false)
        {
            if (AudioEnabled)
            {
                // Forced clips, and all clips when overlap is allowed, use PlayOneShot on the main
                // source, which mixes with whatever that source is already playing.
                if (MultipleAudioClipsAllowed || force)
                {
                    MainAudioSource.PlayOneShot(audioClip);
                }
                else
                {
                    // Otherwise the clip takes the first idle extra source, checking 1 before 2.
                    // If both are missing or busy, the clip is skipped without error; for example,
                    // a third rapid click while two clicks still play makes no sound.
                    AudioSource extraAudioSource = null;
                    if (ExtraAudioSource1 != null && !ExtraAudioSource1.isPlaying)
                    {
                        extraAudioSource = ExtraAudioSource1;
                    }
                    else if (ExtraAudioSource2 != null && !ExtraAudioSource2.isPlaying)
                    {
                        extraAudioSource = ExtraAudioSource2;
                    }

                    if (extraAudioSource != null)
                    {
                        extraAudioSource.clip = audioClip;
                        extraAudioSource.Play();
                    }
                }
            }
        }

        protected virtual bool MultipleAudioClipsAllowed
        {
            get { return false; }
        }

        public bool AudioEnabled
        {
            get { return !audioDisabled; }
        }

        public void SetAudioEnabled(bool audioEnabled, bool saveToDisk = true)
        {
            audioDisabled = !audioEnabled;
            if (saveToDisk)
            {
                SaveAudioDisabledToDisk(audioDisabled);
            }
            // The hook runs on every call, including the call from Init and calls that don't
            // change the value, so subclasses also see the initial state.
            HandleAudioEnabled(audioEnabled);
        }

        protected virtual void HandleAudioEnabled(bool enabled)
        {
        }

        private void Init()
        {
            bool audioDisabled = ReadAudioDisabledFromDisk();
            // Passing saveToDisk as false avoids rewriting the value that was just read.
            SetAudioEnabled(!audioDisabled, false);
        }

        private bool ReadAudioDisabledFromDisk()
        {
            // When the key is missing, audio counts as enabled.
            return PlayerPrefs.HasKey(PlayerPrefsKeyAudioDisabled) ? PlayerPrefsHelper.GetBool(PlayerPrefsKeyAudioDisabled) : false;
        }

        private void SaveAudioDisabledToDisk(bool value)
        {
            try
            {
                PlayerPrefsHelper.SetBool(PlayerPrefsKeyAudioDisabled, value);
            }
            catch (PlayerPrefsException e)
            {
                Debug.LogException(e);
            }
        }
    }
}
