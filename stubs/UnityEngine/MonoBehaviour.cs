// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started, startQueued;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { mb = this, name = methodName, due = Time.timeD + time, rate = repeatRate });
		}
		public void CancelInvoke() { CancelInvoke(null); }
		public void CancelInvoke(string methodName)
		{
			foreach (var i in Engine.invokes)
				if (ReferenceEquals(i.mb, this) && (methodName == null || i.name == methodName)) i.dead = true;
			Engine.invokes.RemoveAll(i => i.dead);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.Live) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
			var c = new Coroutine(this, routine);
			Engine.routines.Add(c);
			c.Run();
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int frame;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Ready
		{
			get
			{
				if (wait is AsyncOperation op) return op.isDone;
				if (wait is Coroutine c) return c.done;
				return Time.frameCount > frame && (!(wait is WaitForSeconds) || Time.timeD >= until);
			}
		}

		internal void Run()
		{
			while (!done && stack.Count > 0)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogException(e); break; }
				if (!more) { stack.Pop(); continue; }
				if (top.Current is IEnumerator sub) { stack.Push(sub); continue; }
				wait = top.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) until = Time.timeD + w.seconds;
				return;
			}
			done = true;
		}
	}
}
