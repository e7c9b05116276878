// Does Unity's part for the game's scripts: plays the scenes on the engine stand-in at a fixed step,
// taking the headset's part (head turn, gaze, back button) from standard input, one command a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Headset
{
	public const float Step = 0.05f;
	static string gazePath;

	/// <summary>Registers the scenes and loads "Menu".</summary>
	public static void Start()
	{
		Scenes.Register();
		Host.LoadScene("Menu");
	}

	/// <summary>Runs the game for that much game time, handing the gazed object on each frame.</summary>
	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step); i++)
		{
			GazeInputModule.gazeObject = gazePath == null ? null : GameObject.Find(gazePath);
			Host.Frame(Step);
		}
	}

	/// <summary>Turns the Player's Head; positive pitch looks down.</summary>
	public static void Look(float pitch, float yaw)
	{
		GameObject head = GameObject.Find("Player/Head");
		if (head == null) Console.WriteLine("No Player/Head in this scene");
		else head.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	public static void Gaze(string path)
	{
		gazePath = path;
		if (path != null && GameObject.Find(path) == null) Console.WriteLine("Nothing found at " + path);
	}

	/// <summary>Presses the back button ("Cancel") for one frame.</summary>
	public static void Back()
	{
		Host.SetButton("Cancel", true);
		Wait(Step);
		Host.SetButton("Cancel", false);
	}

	public static void Show()
	{
		foreach (var root in Host.Roots) Show(root.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		string line = indent + t.name + " " + t.position;
		var text = t.GetComponent<Text>();
		var image = t.GetComponent<Image>();
		var group = t.GetComponent<CanvasGroup>();
		if (text != null) line += " text \"" + text.text + "\"";
		if (image != null) line += image.enabled ? " image " + image.fillAmount.ToString("F2") + " " + image.color : " image off";
		if (group != null) line += " alpha " + group.alpha.ToString("F2");
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string rest = words.Length > 1 ? words[1].Trim() : null;
			float[] numbers = (rest ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
				.Select(w => float.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "look" && numbers.Length == 2 && !numbers.Contains(float.NaN)) Look(numbers[0], numbers[1]);
			else if (words[0] == "gaze") Gaze(rest);
			else if (words[0] == "wait" && numbers.Length == 1 && numbers[0] >= 0) Wait(numbers[0]);
			else if (words[0] == "back" && rest == null) Back();
			else if (words[0] == "show" && rest == null) Show();
			else Console.WriteLine("Unknown command: " + line.Trim());
		}
	}

	public static void Main()
	{
		Start();
		Run(Console.In);
	}
}
