/*
 * Plays the Game scene end to end by waiting on the headset helper and clicking UI objects found
 * by hierarchy path. After each step it checks GameManager's state, the player's placement and the
 * UI. One test follows the main story from the welcome through fixing Curiosity and the rover ride
 * to the home query. The other takes the how-to-play branch, jumps to a later state and chooses to
 * stay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
	/// <summary>
	/// Button on the spawned message box, which needs a set number of clicks before the story moves
	/// on.
	/// </summary>
	const string Box = "MessageBox(Clone)/Canvas/Panel/Button";
	/// <summary>
	/// Prefix for the spawned query's buttons; the tests append Button01 or Button02 to pick an
	/// answer.
	/// </summary>
	const string Query = "Query(Clone)/Canvas/Panel/";

	/// <summary>
	/// These getters search the scene on every access, so they see the objects created after Load.
	/// </summary>
	static GameManager Manager { get { return Object.FindObjectOfType<GameManager>(); } }
	static Transform Player { get { return GameObject.Find("Player").transform; } }
	static Greyman.OffScreenIndicator Indicator { get { return Get<Greyman.OffScreenIndicator>("OffscreenIndicator"); } }

	static void ClickBoxes(int count)
	{
		for (int i = 0; i < count; i++) Click(Box);
	}

	[Fact]
	public void StoryFromWelcomeToRoverRideAndHome()
	{
		Load("Game");
		Assert.Equal(GameState.LookToStart, Manager.currentState);
		Click("CutsceneManager/LookToStart/MenuCanvas/Panel/WelcomeToMars");
		Assert.Equal(GameState.WelcomeToMars, Manager.currentState);
		Headset.Wait(3);
		Assert.Equal(GameState.ReadyToStart, Manager.currentState);
		Headset.Wait(3);
		Assert.Equal(GameState.Intro, Manager.currentState);
		Headset.Wait(5);
		// Five seconds into Intro the continue button is not there yet; it is clicked only after
		// eight more seconds.
		Assert.Null(GameObject.Find("CutsceneManager/Intro/MenuCanvas/Panel/Button"));
		Headset.Wait(8);
		Click("CutsceneManager/Intro/MenuCanvas/Panel/Button");
		Headset.Wait(2);
		Assert.Equal(GameState.CheckCrashedLander, Manager.currentState);
		Assert.Contains(GameObject.Find("CrashedLander").transform, Indicator.targets);

		Headset.Wait(6);
		Assert.InRange(Vector3.Distance(Player.position, GameObject.Find("CrashedLander").transform.position), 9.5f, 10);
		Assert.Equal(FPSState.Stand, GazeFPSControl.Instance.GetState());
		// Two clicks leave the state unchanged, and the third moves it on to FindCuriosity.
		ClickBoxes(2);
		Assert.Equal(GameState.CheckCrashedLander, Manager.currentState);
		ClickBoxes(1);
		Assert.Equal(GameState.FindCuriosity, Manager.currentState);
		Assert.False(Get<Animator>("Curiosity/Optic").enabled);

		Headset.Wait(14);
		Assert.InRange(Vector3.Distance(Player.position, GameObject.Find("Curiosity").transform.position), 3.5f, 4);
		Click(Box);
		Assert.Equal(GameState.FixCuriosity, Manager.currentState);
		Headset.Wait(11.9f);
		Assert.Equal("40% COMPLETED", Get<Text>("FixCuriosityUI/Canvas/Panel/ProgressText").text);
		// The fill amount is compared to two decimal places, so 0.4 matches the 40% text.
		Assert.Equal(0.4f, Get<Image>("FixCuriosityUI/Canvas/Panel/Progress").fillAmount, 2);
		Headset.Wait(18.2f);
		Assert.Equal(GameState.CuriosityFixed, Manager.currentState);
		Assert.True(Get<Animator>("Curiosity/Optic").enabled);
		Assert.Null(GameObject.Find("FixCuriosityUI"));
		Headset.Wait(2);
		ClickBoxes(3);
		Assert.Equal(GameState.FindLander02, Manager.currentState);

		Headset.Wait(8);
		Click(Query + "Button02");
		Assert.Equal(GameState.DriveRover, Manager.currentState);
		Assert.Equal(GameObject.Find("Rover").transform, Player.parent);
		// The ride lasts between 4.9 and 5.1 seconds: the state is still DriveRover at 4.9 and has
		// changed after another 0.2.
		Headset.Wait(4.9f);
		Assert.Equal(GameState.DriveRover, Manager.currentState);
		Headset.Wait(0.2f);
		Assert.Equal(GameState.RoverFindLander02, Manager.currentState);
		Assert.Null(Player.parent);
		// The player is detached from the rover and expected at z 96, rounded to whole units.
		Assert.Equal(96, Player.position.z, 0);
		Headset.Wait(29);
		Assert.Equal(GameState.GoHome, Manager.currentState);
		Click(Query + "Button01");
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void HowToPlayThenWalkPastRoverAndStayOnMars()
	{
		Load("Game");
		Click("CutsceneManager/LookToStart/MenuCanvas/Panel/HowToPlay");
		Assert.Equal(GameState.HowToPlay, Manager.currentState);
		string typed = Get<Text>("CutsceneManager/HowToPlay/MenuCanvas/Panel/Text").text;
		// The shown text may hold only part of the translation, so the test checks that it is a
		// prefix of it.
		Assert.StartsWith(typed, Lean.LeanLocalization.GetTranslationText("how_to_play"));
		Headset.Wait(15);
		Assert.Equal(GameState.ReadyToStart, Manager.currentState);

		Manager.ChangeState("FindLander02");
		// Skips the earlier story by setting the state directly and placing the player at z 76.
		Player.position = new Vector3(0, 0, 76);
		Headset.Wait(0.1f);
		Click(Query + "Button01");
		Assert.Equal(FPSState.Walk, GazeFPSControl.Instance.GetState());
		Assert.NotNull(GameObject.Find("Player/FirstPersonMenu"));
		Headset.Wait(36);
		Assert.Equal(GameState.GoHome, Manager.currentState);
		Click(Query + "Button02");
		Assert.Equal(GameState.Free, Manager.currentState);
		// Staying on Mars is expected to clear every off-screen indicator target.
		Assert.Empty(Indicator.targets);
	}
}
