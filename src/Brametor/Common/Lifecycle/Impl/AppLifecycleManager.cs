/*
 * Turns Unity's application callbacks into started, resumed, paused and quit events and stamps the
 * session start time in UTC. Make creates one persistent GameObject carrying this component and
 * returns that same instance on later calls. Pause and quit callbacks are ignored until Start has
 * run. Each resume resets the session start time before AppResumed fires, so handlers see the new
 * time.
 */
using System;
using UnityEngine;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Install.API;
using Brametor.Common.Install.Impl;

namespace Brametor.Common.Lifecycle.Impl
{
	public class AppLifecycleManager : MonoBehaviour, IAppLifecycleManager
	{
		private bool started;
		private static AppLifecycleManager instance;
		private readonly AppSession _appSession = new AppSession ();

		#region Monobehaviour lifecycle

		private void Awake ()
		{		
			// Keeps the component alive across scene loads, so its events keep firing after a
			// scene change.
			DontDestroyOnLoad (gameObject);
		}
		
		private void Start ()
		{
			started = true;

			HandleSessionStarted ();
			OnAppStarted (EventArgs.Empty);
		}
		
		private void OnApplicationPause (bool applicationPaused)
		{
			if (!started) {
				return;
			}

			if (applicationPaused) {
				OnAppPaused (EventArgs.Empty);		
			} else {
				HandleSessionStarted ();
				OnAppResumed (EventArgs.Empty);
			}
		}
		
		private void OnApplicationQuit ()
		{
			if (!started) {
				return;
			}
			
			OnAppQuit (EventArgs.Empty);
		}
		#endregion
		
		#region Events
		
		public event EventHandler AppStarted;
		public event EventHandler AppResumed;
		public event EventHandler AppPaused;
		
		public event EventHandler AppQuit;
		
		protected virtual void OnAppStarted (EventArgs e)
		{
			if (AppStarted != null)
				AppStarted (this, e);
		}
		
		protected virtual void OnAppResumed (EventArgs e)
		{
			if (AppResumed != null)
				AppResumed (this, e);
		}
		
		protected virtual void OnAppPaused (EventArgs e)
		{
			if (AppPaused != null)
				AppPaused (this, e);
		}
		
		protected virtual void OnAppQuit (EventArgs e)
		{
			if (AppQuit != null)
				AppQuit (this, e);
		}
		
		#endregion

		#region Session
		
		public IAppSession Session {
			get {
				return _appSession;
			}
		}
		
		#endregion

		#region private

		private void HandleSessionStarted ()
		{
			_appSession.StartTime = DateTime.UtcNow;
		}
		#endregion

		#region Factory
		public static AppLifecycleManager Make () {
			// Unity's overloaded == treats a destroyed component as null, so a destroyed instance
			// is replaced with a new GameObject.
			if (instance == null) {
				GameObject lifecycleGO = new GameObject("AppLifecycleManager");
										
				instance = lifecycleGO.AddComponent<AppLifecycleManager> ();
			}
			return instance;
		}
		#endregion
	}
}
