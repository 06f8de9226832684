// Stand-in for UnityEngine's MonoBehaviour and coroutines: the player loop calls the script's message
// methods (Awake, Start, Update...) by reflection, private ones too; StartCoroutine steps an IEnumerator
// once per frame, waiting on what it yields (a number or null: one frame; WaitForSeconds: game time;
// WWW: until done; Coroutine: until it ends).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// The messages of the player loop, looked up once per script type.
		internal static readonly string[] loopMessages = { "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
		static readonly Dictionary<Type, MethodInfo[]> loops = new Dictionary<Type, MethodInfo[]>();
		MethodInfo[] loop;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
					{
						m = mi;
						break;
					}
			methods[(type, name)] = m;
			return m;
		}

		internal MethodInfo Loop(int message)
		{
			if (loop == null && !loops.TryGetValue(GetType(), out loop))
			{
				loop = Array.ConvertAll(loopMessages, name => Method(GetType(), name));
				loops[GetType()] = loop;
			}
			return loop[message];
		}

		// Calls the named message method if the script has one (a parameterless one ignores the value);
		// an IEnumerator it returns runs as a coroutine. Exceptions are reported, as the engine logs them.
		internal void Call(string name, object value)
		{
			MethodInfo m = Method(GetType(), name);
			if (m != null)
				Call(m, value);
		}

		internal void Call(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				object v = value;
				if (v == null && ps[0].ParameterType.IsValueType)
					v = Activator.CreateInstance(ps[0].ParameterType);
				args = new object[] { v };
			}
			try
			{
				IEnumerator e = m.Invoke(this, args) as IEnumerator;
				if (e != null)
					StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Player.Report(ex.InnerException ?? ex);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Method(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(this, routine, methodName);
			Player.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Player.coroutines)
				if (c.owner == this && c.methodName == methodName)
					c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Player.coroutines)
				if (c.owner == this)
					c.done = true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator routine;
		object wait;
		float until;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		internal bool Ready()
		{
			if (wait is WaitForSeconds)
				return Time.time >= until;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			return true;
		}

		internal void Step()
		{
			frame = Time.frameCount;
			try
			{
				if (done || !routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception ex)
			{
				done = true;
				Player.Report(ex);
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds)
				until = Time.time + ((WaitForSeconds)wait).seconds;
			else if (wait is IEnumerator)
				wait = owner.StartCoroutine((IEnumerator)wait);
		}
	}
}
