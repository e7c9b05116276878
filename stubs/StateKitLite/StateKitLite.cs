// Stand-in for Prime31's StateKitLite, written from GameManager's use: for each enum value, the
// methods NAME_Enter, NAME_Tick and NAME_Exit are found by name. Not Prime31's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Prime31.StateKitLite
{
	public class StateKitLite<TEnum> : MonoBehaviour where TEnum : struct
	{
		readonly Dictionary<string, Action> handlers = new Dictionary<string, Action>();
		TEnum state;

		/// <summary>Finds the handlers of every state, whatever their visibility; a missing one is skipped.</summary>
		protected virtual void Awake()
		{
			foreach (string value in Enum.GetNames(typeof(TEnum)))
				foreach (string part in new[] { "_Enter", "_Tick", "_Exit" })
				{
					MethodInfo m = GetType().GetMethod(value + part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (m != null) handlers[value + part] = (Action)Delegate.CreateDelegate(typeof(Action), this, m);
				}
		}

		protected virtual void Update() { Run("_Tick"); }

		/// <summary>Enters the first state.</summary>
		protected TEnum initialState { set { state = value; Run("_Enter"); } }

		/// <summary>Setting it runs the old state's Exit, then the new one's Enter.</summary>
		public TEnum currentState
		{
			get { return state; }
			protected set
			{
				Run("_Exit");
				state = value;
				Run("_Enter");
			}
		}

		void Run(string part)
		{
			if (handlers.TryGetValue(state + part, out Action handler)) handler();
		}
	}
}
