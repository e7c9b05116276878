/*
 * Plays the main menu by gaze. Mode buttons must unload the menu and load their scene, and
 * Settings must store each choice, mark it and fade. Rate and About must open their addresses, and
 * Back must return to the menu from each play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Theory]
	[InlineData("Story", "Game")]
	[InlineData("Free", "Free")]
	[InlineData("Rover", "Rover")]
	public void ModeButtonLoadsItsScene(string button, string scene)
	{
		Load("Menu");
		Click("Menu/" + button);
		Assert.Null(GameObject.Find("Menu"));
		var gm = Object.FindObjectOfType<GameManager>();
		// Tells the scenes apart: no GameManager but a Rover object means Rover; otherwise
		// initState FreeMode means Free and anything else means Game.
		string loaded = gm == null ? (GameObject.Find("Rover") != null ? "Rover" : null) : gm.initState == GameState.FreeMode ? "Free" : "Game";
		Assert.Equal(scene, loaded);
	}

	[Fact]
	public void SettingsStoreTheChoiceShowItsImageAndFade()
	{
		Load("Menu");
		Click("Menu/ShowSettings");
		var group = Get<CanvasGroup>("Menu/Settings");
		// Just after the click the panel is still fading in, so alpha lies between 0.01 and 0.5.
		Assert.InRange(group.alpha, 0.01f, 0.5f);
		Click("Menu/Settings/SoundOff");
		Assert.Equal(1, group.alpha);
		Assert.False(PlayerPrefsX.GetBool(Constants.PREF_SOUND, true));
		Assert.True(Get<Image>("Menu/Settings/SoundOff").enabled);
		Assert.False(Get<Image>("Menu/Settings/SoundOn").enabled);
		Click("Menu/Settings/MusicOff");
		Click("Menu/Settings/MusicOn");
		Assert.True(PlayerPrefsX.GetBool(Constants.PREF_MUSIC, false));
		Assert.True(Get<Image>("Menu/Settings/MusicOn").enabled);
		Assert.False(Get<Image>("Menu/Settings/MusicOff").enabled);

		Click("Menu/Settings/HideSettings");
		// HideSettings starts a fade out; a second later Find no longer sees the panel, since Find
		// skips inactive objects.
		Assert.InRange(group.alpha, 0.5f, 0.99f);
		Headset.Wait(1);
		Assert.Null(GameObject.Find("Menu/Settings"));
	}

	[Fact]
	public void RateAndAboutOpenTheirAddresses()
	{
		Load("Menu");
		string printed = Printed(() => { Click("Menu/Rate"); Click("Menu/About"); });
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID", printed);
		Assert.Contains("OpenURL mailto:app@studio.example?subject=Suggestions%20on%20VR%20Mars&body=", printed);
	}

	[Theory]
	[InlineData("Game")]
	[InlineData("Free")]
	[InlineData("Rover")]
	public void BackButtonReturnsToMenu(string scene)
	{
		Load(scene);
		// One frame after Back, the menu must be loaded again.
		Headset.Back();
		Headset.Wait(Headset.Step);
		Assert.NotNull(GameObject.Find("Menu"));
	}
}
