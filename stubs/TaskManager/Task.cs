// Stand-in for the TaskManager coroutine snippet (a global Task class, not System.Threading.Tasks.Task): it runs
// an IEnumerator as a coroutine of a hidden runner object that is kept across scene loads.
using System.Collections;
using UnityEngine;

public class Task
{
	private readonly IEnumerator routine;
	private Coroutine coroutine;
	private bool stopped;

	public Task(IEnumerator c, bool autoStart = true)
	{
		routine = c;
		if (autoStart)
		{
			Start();
		}
	}

	public bool Running { get; private set; }

	public void Start()
	{
		Running = true;
		stopped = false;
		coroutine = TaskRunner.Instance.StartCoroutine(Run());
	}

	public void Stop()
	{
		stopped = true;
		Running = false;
		if (coroutine != null)
		{
			TaskRunner.Instance.StopCoroutine(coroutine);
		}
	}

	private IEnumerator Run()
	{
		yield return routine;
		if (!stopped)
		{
			Running = false;
		}
	}

	private class TaskRunner : MonoBehaviour
	{
		private static TaskRunner instance;

		public static TaskRunner Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("TaskManager");
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<TaskRunner>();
				}
				return instance;
			}
		}
	}
}
