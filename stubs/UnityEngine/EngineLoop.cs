// Stand-in for Unity's player loop, Time and coroutines. EngineLoop (stand-in only) advances one
// simulated frame of 1/60 s, so runs and tests are fast and repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Func<bool>> delayed = new List<Func<bool>>();
		// Plug-ins that run per frame (the tween engine) hook in here.
		public static event Action BeforeLateUpdate;

		public static void Step()
		{
			Time.Advance();
			foreach (Behaviour b in behaviours.ToArray())
				if (b.isActiveAndEnabled && !b.started) { b.started = true; b.Invoke("Start"); }
			Physics.Simulate();
			Call("FixedUpdate");
			Call("Update");
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour) foreach (Coroutine c in ((MonoBehaviour)b).coroutines.ToArray()) c.Tick();
			foreach (Func<bool> d in delayed.ToArray()) if (d()) delayed.Remove(d);
			if (BeforeLateUpdate != null) BeforeLateUpdate();
			Call("LateUpdate");
			foreach (Object o in toDestroy.ToArray()) Object.DestroyImmediate(o);
			toDestroy.Clear();
		}
		static void Call(string name)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.isActiveAndEnabled && b.started) b.Invoke(name);
		}
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}
		// Runs frames until the condition holds, at most the given seconds; tells whether it held.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = EngineLoop.FrameTime;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Unlike Unity, where this is wall-clock time, here it is the simulated unscaled time,
		/// which grows only by FrameTime per Step.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		internal static void Advance()
		{
			frameCount++;
			// Every frame is exactly FrameTime long here, while Unity's deltaTime follows the real
			// length of each frame.
			unscaledDeltaTime = EngineLoop.FrameTime;
			unscaledTime += unscaledDeltaTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// A routine that yields this resumes in the next Step's coroutine pass, not at the end of the
	/// current frame as in Unity.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		MonoBehaviour owner;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waiting;
		float until;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
		internal void Stop() { done = true; owner.coroutines.Remove(this); }
		internal void Tick()
		{
			if (done) return;
			if (waiting is WaitForSeconds && Time.time < until) return;
			if (waiting is Coroutine && !((Coroutine)waiting).done) return;
			if (waiting is WWW && !((WWW)waiting).isDone) return;
			MoveNext();
		}
		internal void MoveNext()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				waiting = y;
				if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is IEnumerator && !(y is WWW)) { stack.Push((IEnumerator)y); waiting = null; continue; }
				return;
			}
		}
	}
}
