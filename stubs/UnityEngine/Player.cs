// The host's side of the Unity stand-in: what Unity's player does by itself and no script calls. It keeps the
// objects of the loaded scenes, sends the lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit), runs coroutines, advances the clock frame by frame, loads scenes through
// the SceneLoader hook and hands key presses to Input. The player program (stubs/Player) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Builds the objects of the named scene; set by the player program.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Set once Application.Quit has been called.</summary>
		public static bool QuitRequested { get; internal set; }

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Component> startQueue = new List<Component>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
		private static readonly List<GameObject> created = new List<GameObject>();
		private static readonly List<System.Threading.Tasks.Task> network = new List<System.Threading.Tasks.Task>();
		private static readonly List<(Component owner, float due, Action action)> timers = new List<(Component, float, Action)>();
		private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static int deferDepth;
		private static string dataPath;
		internal static bool creatingAsset;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, timeScale = 1f;
		private static bool paused, closed;
		internal static int frameCount;

		/// <summary>The device's storage: PlayerPrefs, persistentDataPath and temporaryCachePath live under it.</summary>
		public static string DataPath
		{
			get
			{
				if (dataPath == null)
				{
					string fromEnv = Environment.GetEnvironmentVariable("CROSSWORD_DATA_PATH");
					DataPath = string.IsNullOrEmpty(fromEnv)
						? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Crossword")
						: fromEnv;
				}
				return dataPath;
			}
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
				PlayerPrefs.Load();
			}
		}

		/// <summary>The live objects of the loaded scenes, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.FindAll(go => !go.destroyed); }
		}

		/// <summary>Makes a prefab: an object outside the scenes that gets no messages until it is instantiated.</summary>
		public static GameObject NewPrefab(string name, GameObject parent = null)
		{
			creatingAsset = true;
			try
			{
				var go = new GameObject(name);
				if (parent != null)
				{
					go.transform.SetParent(parent.transform, false);
				}
				return go;
			}
			finally
			{
				creatingAsset = false;
			}
		}

		/// <summary>Loads the first scene, as the player does at launch.</summary>
		public static void LoadFirstScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		/// <summary>Runs frames of the given length until the clock has advanced by the given seconds; while the app is
		/// in the background only the real-time clock advances, with no frames.</summary>
		public static void Run(float seconds, float frameSeconds = 1f / 30f)
		{
			if (paused)
			{
				unscaledTime += seconds;
				return;
			}
			for (float done = 0f; done < seconds - 1e-6f && !closed; done += frameSeconds)
			{
				Frame(Math.Min(frameSeconds, seconds - done));
			}
		}

		/// <summary>Network work the next frame waits for, so requests to this machine answer within a frame however
		/// fast the frames run.</summary>
		public static void WaitForBeforeNextFrame(System.Threading.Tasks.Task work)
		{
			lock (network)
			{
				network.Add(work);
			}
		}

		/// <summary>One frame: scene loads, Start, Update, coroutines, end-of-frame coroutines, destroys.</summary>
		public static void Frame(float seconds = 1f / 30f)
		{
			System.Threading.Tasks.Task[] pending;
			lock (network)
			{
				pending = network.ToArray();
				network.Clear();
			}
			System.Threading.Tasks.Task.WaitAll(pending, TimeSpan.FromSeconds(30));
			frameCount++;
			unscaledTime += seconds;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();

			ProcessSceneOps();
			foreach (Component c in startQueue.ToArray())
			{
				startQueue.Remove(c);
				if (!c.destroyed && !c.started && c.enableCalled)
				{
					c.started = true;
					Send(c, "Start", null);
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed && b.started && b.enableCalled)
				{
					Send(b, "Update", null);
				}
			}
			foreach (var timer in timers.ToArray())
			{
				if (time >= timer.due)
				{
					timers.Remove(timer);
					if (!timer.owner.destroyed && timer.owner.gameObject.activeInHierarchy)
					{
						Call(timer.action);
					}
				}
			}
			StepCoroutines(false);
			StepCoroutines(true);
			foreach (Object o in destroyQueue.ToArray())
			{
				DestroyNow(o);
			}
			destroyQueue.Clear();
			keysDown.Clear();
			if (QuitRequested)
			{
				// Application.Quit closes the app at the end of the frame.
				SendQuit();
			}
		}

		/// <summary>Sends OnApplicationPause to every script, as when the app goes to or leaves the background.</summary>
		public static void SetPaused(bool paused)
		{
			Player.paused = paused;
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>Closes the app: OnApplicationQuit to every script, then the objects disabled and destroyed.</summary>
		public static void SendQuit()
		{
			if (closed)
			{
				return;
			}
			QuitRequested = closed = true;
			Broadcast("OnApplicationQuit", null);
			DestroyAll();
		}

		/// <summary>Raised by Reset, so stand-ins of SDKs that keep state drop it as a new process would.</summary>
		public static event Action Restarted;

		/// <summary>Destroys every object and resets the clock, for a fresh launch in the same process.</summary>
		public static void Reset()
		{
			DestroyAll();
			objects.Clear();
			startQueue.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			sceneOps.Clear();
			timers.Clear();
			pendingKeys.Clear();
			time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
			QuitRequested = closed = false;
			paused = false;
			PlayerPrefs.Load();
			Restarted?.Invoke();
		}

		/// <summary>The newest objects go first: the scene's, then those kept across scenes, such as the game's context.</summary>
		private static void DestroyAll()
		{
			foreach (GameObject go in objects.ToArray().Reverse())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
		}

		private static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					Send(b, message, arg);
				}
			}
		}

		/// <summary>Runs the action once the scaled clock has advanced by the given seconds, while its owner lives.</summary>
		internal static void After(Component owner, float seconds, Action action)
		{
			timers.Add((owner, time + seconds, action));
		}

		private static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		#region Objects and messages

		internal static void Register(GameObject go)
		{
			if (go.isAsset)
			{
				return;
			}
			objects.Add(go);
			if (deferDepth > 0)
			{
				created.Add(go);
			}
		}

		internal static IDisposable Defer()
		{
			deferDepth++;
			return new Deferral();
		}

		private sealed class Deferral : IDisposable
		{
			public void Dispose()
			{
				if (--deferDepth > 0)
				{
					return;
				}
				GameObject[] batch = created.ToArray();
				created.Clear();
				foreach (GameObject go in batch)
				{
					if (go.InScene && go.activeInHierarchy)
					{
						Wake(go);
					}
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (deferDepth == 0 && c.gameObject.InScene && c.gameObject.activeInHierarchy)
			{
				WakeComponent(c);
			}
		}

		private static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy || go.destroyed)
				{
					return;
				}
				WakeComponent(c);
			}
		}

		private static void WakeComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour b)
				{
					behaviours.Add(b);
				}
				Send(c, "Awake", null);
			}
			Enable(c);
		}

		private static void Enable(Component c)
		{
			if (c is Behaviour b && b.enabledValue && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				Send(b, "OnEnable", null);
				if (!b.started && !startQueue.Contains(b))
				{
					startQueue.Add(b);
				}
			}
		}

		private static void Disable(Component c)
		{
			if (c is Behaviour b && b.enableCalled)
			{
				b.enableCalled = false;
				Send(b, "OnDisable", null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (deferDepth > 0 || !b.awoken)
			{
				return;
			}
			if (b.enabledValue)
			{
				Enable(b);
			}
			else
			{
				Disable(b);
			}
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			if (deferDepth > 0 || !go.InScene || wasActive == go.activeInHierarchy)
			{
				return;
			}
			if (go.activeInHierarchy)
			{
				WalkActive(go, Wake);
			}
			else
			{
				WalkActive(go, g =>
				{
					foreach (Component c in g.components.ToArray())
					{
						Disable(c);
					}
					coroutines.RemoveAll(co => co.owner.gameObject == g);
				});
			}
		}

		private static void WalkActive(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfValue)
				{
					WalkActive(child.gameObject, action);
				}
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (!destroyQueue.Contains(o))
			{
				destroyQueue.Add(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			if (o is GameObject go)
			{
				if (go.activeInHierarchy && go.InScene)
				{
					WalkActive(go, g =>
					{
						foreach (Component c in g.components.ToArray())
						{
							Disable(c);
						}
					});
				}
				go.transform.parentValue?.children.Remove(go.transform);
				go.transform.parentValue = null;
				DestroyTree(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				Disable(c);
				DestroyComponent(c);
				c.owner.components.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.awoken)
			{
				Send(c, "OnDestroy", null);
			}
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				coroutines.RemoveAll(co => co.owner == b);
			}
			startQueue.Remove(c);
		}

		internal static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					if (go is T self)
					{
						return self;
					}
					T found = go.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		internal static GameObject Find(string name)
		{
			return objects.Find(go => !go.destroyed && go.activeInHierarchy && go.name == name);
		}

		/// <summary>Calls a message by name on a component, as Unity does: any visibility, with the argument when the
		/// method takes one. An exception is logged and does not stop the caller. Returns false when there is no such
		/// method.</summary>
		public static bool Send(Component target, string methodName, object arg)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName, 1) ?? FindMethod(target.GetType(), methodName, 0);
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine && target is MonoBehaviour mb)
				{
					StartCoroutine(mb, routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == parameters)
						{
							found = m;
							break;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines.FindAll(match))
			{
				co.finished = true;
			}
			coroutines.RemoveAll(match);
		}

		private static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			while (true)
			{
				if (co.stack.Count == 0)
				{
					co.finished = true;
					coroutines.Remove(co);
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.stack.Clear();
					continue;
				}
				if (co.finished)
				{
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.wait = yielded;
				if (yielded is WaitForSeconds w)
				{
					co.resumeAt = time + w.seconds;
				}
				return;
			}
		}

		private static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.finished && coroutines.Contains(co) && IsReady(co, endOfFrame))
				{
					Step(co);
				}
			}
		}

		private static bool IsReady(Coroutine co, bool endOfFrame)
		{
			if (co.wait is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || co.lastFrame == frameCount)
			{
				return false;
			}
			switch (co.wait)
			{
				case WaitForSeconds _:
					return time >= co.resumeAt;
				case CustomYieldInstruction custom:
					return !custom.keepWaiting;
				case Coroutine other:
					return other.finished;
				case AsyncOperation op:
					return op.isDone;
				default:
					return true;
			}
		}

		#endregion

		#region Scenes

		internal static void AddSceneOp(AsyncOperation op)
		{
			sceneOps.Add(op);
		}

		private static void ProcessSceneOps()
		{
			if (sceneOps.Count == 0)
			{
				return;
			}
			AsyncOperation op = sceneOps[0];
			if (op.progress < 0.9f)
			{
				foreach (AsyncOperation pending in sceneOps)
				{
					pending.progress = 0.9f;
				}
				return;
			}
			if (!op.allowSceneActivation)
			{
				return;
			}
			sceneOps.RemoveAt(0);
			LoadScene(op.sceneName, op.mode);
			op.progress = 1f;
			op.isDone = true;
		}

		private static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
					{
						DestroyNow(go);
					}
				}
			}
			if (SceneLoader == null)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no scene loader is set.");
				return;
			}
			using (Defer())
			{
				SceneLoader(sceneName);
			}
		}

		#endregion
	}
}
