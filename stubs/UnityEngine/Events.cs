// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();
		/// <summary>
		/// This stub has no persistent listeners set in the Inspector, so every call is cleared;
		/// Unity keeps persistent ones.
		/// </summary>
		public void RemoveAllListeners() { calls.Clear(); }
		internal UnityEventBase Clone(Func<Delegate, Delegate> remap)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			e.calls = calls.ConvertAll(d => remap(d));
			return e;
		}
		protected void Fire(params object[] args)
		{
			foreach (var d in calls.ToArray())
				try { d.DynamicInvoke(args); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { Fire(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void Invoke(T0 arg0) { Fire(arg0); }
	}
}
