// Stand-in for Unity's PlayerPrefs (kept in memory), Application, WWW, Debug and Gizmos, which print
// what they would open or draw. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public class WWW
	{
		/// <summary>Form-encodes the text: spaces become "+".</summary>
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { Debug.Log("Gizmos: sphere " + center + " r " + radius + " " + color); }
		public static void DrawWireSphere(Vector3 center, float radius) { Debug.Log("Gizmos: wire sphere " + center + " r " + radius + " " + color); }
		public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos: line " + from + " - " + to + " " + color); }
	}
}
