/*
 * Checks the first-person player in the Free and Game scenes. It covers the walk speed and heading
 * taken from the head, the gaze-clicked state buttons and the stop when looking down. It also
 * covers body and menu yaw following the head, the gaze loading ring, frozen buttons and dialogs
 * placed ahead of the head. Walked gives the straight-line distance moved over a wait, so walking
 * reads about 3 per second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	const string FpsMenu = "Player/FirstPersonMenu/";

	static Transform Player { get { return GameObject.Find("Player").transform; } }

	/// <summary>
	/// Measures start to end only, so a path that turns back reads short.
	/// </summary>
	static float Walked(float seconds)
	{
		Vector3 from = Player.position;
		Headset.Wait(seconds);
		return Vector3.Distance(from, Player.position);
	}

	[Fact]
	public void FreeModeStartsWalkingWithBodyAndMenu()
	{
		Load("Free");
		Assert.Equal(GameState.FreeMode, Object.FindObjectOfType<GameManager>().currentState);
		Assert.Equal(FPSState.Walk, GazeFPSControl.Instance.GetState());
		Assert.NotNull(GameObject.Find("Player/Body"));
		Assert.NotNull(GameObject.Find("Player/FirstPersonMenu"));
		Assert.Equal(3, Walked(1), 1);
	}

	[Fact]
	public void MenuButtonsSetStateAnimationAndHighlight()
	{
		Load("Free");
		Click(FpsMenu + "Stand");
		Assert.Equal(FPSState.Stand, GazeFPSControl.Instance.GetState());
		Assert.Equal(new[] { "idle" }, Player.Find("Body").ActiveChildNames());
		Assert.Equal(Color.green, Get<Image>(FpsMenu + "Stand").color);
		Assert.Equal(Color.white, Get<Image>(FpsMenu + "Walk").color);
		// Standing must not move at all, to two decimals.
		Assert.Equal(0, Walked(1), 2);

		Click(FpsMenu + "Walk");
		Assert.Equal(new[] { "walk" }, Player.Find("Body").ActiveChildNames());
		float walk = Walked(1);
		Click(FpsMenu + "Run");
		Assert.Equal(Color.green, Get<Image>(FpsMenu + "Run").color);
		Assert.Equal(Color.white, Get<Image>(FpsMenu + "Stand").color);
		// Running must cover twice the walking distance, to one decimal.
		Assert.Equal(2 * walk, Walked(1), 1);
	}

	[Fact]
	public void MovesAlongHeadHeadingAndJumps()
	{
		Load("Free");
		// Heading 90 moves along +x: more than 2.8 in a second, with under 0.2 of z drift and no
		// height change.
		Headset.Look(20, 90);
		Vector3 from = Player.position;
		Headset.Wait(1);
		Vector3 moved = Player.position - from;
		Assert.True(moved.x > 2.8f && System.Math.Abs(moved.z) < 0.2f && moved.y == 0, moved.ToString());

		Headset.Look(0, 0);
		// The jump rises above 0.5 within 0.3 seconds and is back at exactly 0 by 1.8 seconds.
		GazeFPSControl.Instance.Jump();
		Headset.Wait(0.3f);
		Assert.True(Player.position.y > 0.5f);
		Headset.Wait(1.5f);
		Assert.Equal(0, Player.position.y);
	}

	[Fact]
	public void LookingDownStopsPlayerAndMenuTurning()
	{
		Load("Free");
		Headset.Look(60, 90);
		Headset.Wait(0.1f);
		Assert.True(GazeFPSControl.Instance.AutoStopped);
		Quaternion menu = GameObject.Find("Player/FirstPersonMenu").transform.rotation;
		Assert.Equal(0, Walked(1), 2);
		Assert.Equal(menu, GameObject.Find("Player/FirstPersonMenu").transform.rotation);

		// Looking level again resumes full walking speed within the second.
		Headset.Look(0, 90);
		Assert.InRange(Walked(1), 2.8f, 3);
		Assert.False(GazeFPSControl.Instance.AutoStopped);
	}

	[Fact]
	public void BodyAndMenuTurnTowardsHeadYaw()
	{
		Load("Free");
		// From yaw 0, after 0.3 seconds the body and menu lie between 271 and 359. That means they
		// turn the short way, through 360, towards 270, and they reach 270 after 3 more seconds.
		Headset.Look(20, 270);
		Headset.Wait(0.3f);
		foreach (string part in new[] { "Player/Body", "Player/FirstPersonMenu" })
			Assert.InRange(GameObject.Find(part).transform.rotation.eulerAngles.y, 271, 359);
		Headset.Wait(3);
		foreach (string part in new[] { "Player/Body", "Player/FirstPersonMenu" })
			Assert.Equal(270, GameObject.Find(part).transform.rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void GazeFillsLoadingImageAndClicksOnceOrRepeatedly()
	{
		Load("Menu");
		var loading = Get<Image>("Player/Head/Loading");
		// Half a second of gaze fills about half the ring and clicks nothing. Three more seconds
		// give exactly one OpenURL line, since by default a gaze clicks once.
		Headset.Gaze("Menu/Rate");
		string printed = Printed(() => Headset.Wait(0.5f));
		Assert.Equal(0.5f, loading.fillAmount, 1);
		Assert.Equal("", printed);
		printed = Printed(() => Headset.Wait(3));
		Assert.Single(printed.Split('\n'), l => l.StartsWith("OpenURL"));

		// With repeat clicking, 2.1 seconds of gaze give two clicks, one per second.
		Get<GazePointer>("Player/Head").isAutoClickOnce = false;
		Headset.Gaze(null);
		Headset.Wait(Headset.Step);
		Headset.Gaze("Menu/Rate");
		printed = Printed(() => Headset.Wait(2.1f));
		Assert.Equal(2, printed.Split('\n').Count(l => l.StartsWith("OpenURL")));

		// Gazing at the Menu root must leave the ring empty.
		Headset.Gaze("Menu");
		Headset.Wait(0.5f);
		Assert.Equal(0, loading.fillAmount);
	}

	[Fact]
	public void FrozenButtonIsNotClickedUntilUnfrozen()
	{
		Load("Free");
		var menu = Get<GazeFPSMenu>("Player/FirstPersonMenu");
		// While frozen, the Run click leaves the state at Walk; after Unfreeze the same click
		// works.
		menu.Freeze();
		Click(FpsMenu + "Run");
		Assert.Equal(FPSState.Walk, GazeFPSControl.Instance.GetState());
		menu.Unfreeze();
		Click(FpsMenu + "Run");
		Assert.Equal(FPSState.Run, GazeFPSControl.Instance.GetState());
	}

	[Fact]
	public void DialogsArePlacedAheadOfHeadAndCloseAfterCallback()
	{
		Load("Game");
		// From (1,0,1), facing yaw 90, the box lands 2 ahead and 0.3 below, at (3,-0.3,1), turned
		// to yaw 90.
		Player.position = new Vector3(1, 0, 1);
		Headset.Look(45, 90);
		bool called = false;
		UIManager.Instance.ShowMessageBox("Hello", "OK", () => called = true);
		Transform box = GameObject.Find("MessageBox(Clone)").transform;
		Assert.Equal(new Vector3(3, -0.3f, 1), box.position);
		Assert.Equal(new Vector3(0, 90, 0), box.rotation.eulerAngles);

		// Facing yaw 180, the query lands at (1,-0.3,-1). The next box, shown with true as its
		// fourth argument after turning to yaw 0, must still land at that same spot.
		Headset.Look(0, 180);
		UIManager.Instance.ShowQuery("Go?", "NO", "YES", null, null);
		Assert.Equal(new Vector3(1, -0.3f, -1), GameObject.Find("Query(Clone)").transform.position);
		Headset.Look(0, 0);
		UIManager.Instance.ShowMessageBox("Again", "OK", null, true);
		Assert.Equal(new Vector3(1, -0.3f, -1), Host.Roots.Last().transform.position);

		// Clicking the first box's button runs its callback and destroys the box, which then
		// compares equal to null, while the query stays.
		Click("MessageBox(Clone)/Canvas/Panel/Button");
		Assert.True(called);
		Assert.True(box == null);
		Assert.NotNull(GameObject.Find("Query(Clone)"));
	}
}

/// <summary>
/// Lists, in child order, the names of children whose own activeSelf is set, whatever their
/// parents' state.
/// </summary>
static class Names
{
	/// <summary>The names of the active children.</summary>
	public static string[] ActiveChildNames(this Transform t)
	{
		return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
	}
}
