using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as the example does: frames, head and gaze.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefsX.SetBool(Constants.PREF_MUSIC, true);
		PlayerPrefsX.SetBool(Constants.PREF_SOUND, true);
		Headset.Gaze(null);
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Host.LoadScene(scene);
		Headset.Wait(Headset.Step);
	}

	/// <summary>Rests the gaze on the object past the auto-click time, then looks away.</summary>
	protected static void Click(string path)
	{
		Assert.NotNull(GameObject.Find(path));
		Headset.Gaze(path);
		Headset.Wait(1.1f);
		Headset.Gaze(null);
		Headset.Wait(Headset.Step);
	}

	protected static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>What the action prints, to standard output and error.</summary>
	protected static string Printed(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error;
		var printed = new StringWriter();
		Console.SetOut(printed);
		Console.SetError(printed);
		try { action(); }
		finally { Console.SetOut(output); Console.SetError(error); }
		return printed.ToString();
	}
}
