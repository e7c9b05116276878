/*
 * Drives single game components through whole scenes. Each test loads a scene with the GameTest
 * helpers and acts through gaze clicks, SendMessage or direct calls. It then advances time with
 * Headset.Wait and checks fields, active flags or the console text that Printed captures. The
 * GameTest constructor turns music and sound back on before every test, so a choice a test stores
 * holds only inside that test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// Finds the Rover again on every call, so each assertion reads the wheels of the Rover that is
	/// loaded at that moment.
	/// </summary>
	static WheelCollider Wheel(int i) { return Get<CarController>("Rover").wheelColliders[i].GetComponent<WheelCollider>(); }

	[Fact]
	public void RoverSteersBrakesAndDrives()
	{
		Load("Rover");
		var car = Get<CarController>("Rover");
		// Asking for 40 degrees either way gives 25 and -25, so the steer value is capped at 25 in
		// both directions.
		car.Steer(40);
		Assert.Equal(25, car.steer);
		car.Steer(-40);
		Assert.Equal(-25, car.steer);
		// The gaze click on SteerRight must put wheel 1's steer angle at that same 25-degree cap.
		Click("Controls/SteerRight");
		Assert.Equal(25, Wheel(1).steerAngle);

		// After Throttle and then Brake, all four wheels brake at 500 while only wheels 2 and 3
		// get the 1000 motor torque, so braking does not clear the drive.
		Click("Controls/Throttle");
		Click("Controls/Brake");
		for (int i = 0; i < 4; i++) Assert.Equal(500, Wheel(i).brakeTorque);
		Assert.Equal(new float[] { 0, 0, 1000, 1000 }, new[] { Wheel(0).motorTorque, Wheel(1).motorTorque, Wheel(2).motorTorque, Wheel(3).motorTorque });

		// After NoBrake and a second Throttle click, every wheel must show zero brake and 1000
		// motor torque, wheels 0 and 1 included.
		Click("Controls/NoBrake");
		Click("Controls/Throttle");
		for (int i = 0; i < 4; i++) Assert.Equal(new[] { 0f, 1000 }, new[] { Wheel(i).brakeTorque, Wheel(i).motorTorque });

		// Moves collider 2 and runs one frame; the matching wheelTransforms entry must then sit at
		// the collider's world position. Assert.Equal goes through Vector3.Equals, which accepts a
		// squared distance under 1e-10.
		Wheel(2).transform.localPosition = new Vector3(-1, 0.2f, -1.4f);
		Headset.Wait(Headset.Step);
		Assert.Equal(Wheel(2).transform.position, car.wheelTransforms[2].position);
	}

	[Fact]
	public void EngineStartsThenLoopsAndIsMutedWithSoundOff()
	{
		// The start sound must be reported while the scene loads.
		string printed = Printed(() => Load("Rover"));
		Assert.Contains("Rover plays engine_start", printed);
		var audio = Get<AudioSource>("Rover");
		// Nothing is playing at 3.9 seconds, and by 4.1 seconds the loop plays at volume 0.2, so
		// the loop starts in that window.
		Headset.Wait(3.9f);
		Assert.False(audio.isPlaying);
		printed = Printed(() => Headset.Wait(0.2f));
		Assert.Contains("Rover plays engine_loop (loop)", printed);
		Assert.Equal(0.2f, audio.volume);

		// With sound stored off before a fresh load, no engine line may print and the newly loaded
		// Rover's source must be muted.
		PlayerPrefsX.SetBool(Constants.PREF_SOUND, false);
		Assert.DoesNotContain("engine", Printed(() => Load("Rover")));
		Assert.True(Get<AudioSource>("Rover").mute);
	}

	[Fact]
	public void AutoTypeTypesLettersThenFinishesOrStopsWhenDisabled()
	{
		Load("Game");
		// Show returns an entry whose cutscene object carries the AutoTypePro under test.
		var auto = CutsceneManager.Instance.Show("Intro").cutscene.GetComponent<AutoTypePro>();
		// finishShow starts inactive so the test can see typing switch it on at the end.
		auto.finishShow = new GameObject("Done");
		auto.finishShow.SetActive(false);
		bool finished = false;
		auto.OnFinished += () => finished = true;
		// Traced: one letter shows at once on Play, three by 0.25 seconds, and all five by 0.55
		// seconds. OnFinished fires and finishShow is switched on only at the end.
		auto.Play("Hello");
		Assert.Equal("H", auto.text.text);
		Headset.Wait(0.25f);
		Assert.Equal("Hel", auto.text.text);
		Assert.False(finished);
		Headset.Wait(0.3f);
		Assert.Equal("Hello", auto.text.text);
		Assert.True(finished);
		Assert.True(auto.finishShow.activeSelf);

		// Turning the object off and on in the middle of typing must stop it for good. A second
		// later only the first letter shows and finishShow stays off.
		auto.finishShow.SetActive(false);
		auto.Play("Hello");
		auto.gameObject.SetActive(false);
		auto.gameObject.SetActive(true);
		Headset.Wait(1);
		Assert.Equal("H", auto.text.text);
		Assert.False(auto.finishShow.activeSelf);
	}

	[Fact]
	public void CutscenesShowOneAtATime()
	{
		Load("Game");
		var cutscenes = CutsceneManager.Instance;
		GameObject look = cutscenes.GetCutscene("LookToStart").cutscene;
		var text = Get<Text>("CutsceneManager/LookToStart/MenuCanvas/Panel/Text");
		// On load LookToStart is already typing. After six seconds of frames with no exception
		// printed, the full sentence must show.
		Assert.Equal("L", text.text);
		Assert.DoesNotContain("Exception", Printed(() => Headset.Wait(6)));
		Assert.Equal("Look at a button and hold your gaze to press it.", text.text);
		// Show hides the open cutscene and returns the named one. Open brings LookToStart back
		// with its text restarted at one letter, and hides WelcomeToMars.
		Assert.Equal("WelcomeToMars", cutscenes.Show("WelcomeToMars").name);
		Assert.False(look.activeSelf);
		cutscenes.Open("LookToStart");
		Assert.True(look.activeSelf);
		Assert.Equal("L", text.text);
		Assert.False(cutscenes.GetCutscene("WelcomeToMars").cutscene.activeSelf);
		// An unknown name gives null yet still hides the current cutscene.
		Assert.Null(cutscenes.Show("Nowhere"));
		Assert.False(look.activeSelf);
		// Close must hide the cutscene that Show opened last.
		cutscenes.Show("Intro");
		cutscenes.Close();
		Assert.False(cutscenes.GetCutscene("Intro").cutscene.activeSelf);
	}

	[Fact]
	public void FadesCallBackWhenDone()
	{
		Load("Game");
		GameObject welcome = CutsceneManager.Instance.Show("WelcomeToMars").cutscene;
		var group = welcome.GetComponent<CanvasGroup>();
		bool done = false;
		welcome.GetComponent<CanvasFadeInOut>().FadeInOut(() => done = true);
		// FadeInOut traced: alpha is about 0.5 at 0.5 seconds (checked to one decimal) and 1 at
		// 1.5 seconds. The callback has not run at 2.9 seconds but has by 3.1 seconds, when alpha
		// is back at 0.
		Headset.Wait(0.5f);
		Assert.Equal(0.5f, group.alpha, 1);
		Headset.Wait(1);
		Assert.Equal(1, group.alpha);
		Headset.Wait(1.4f);
		Assert.False(done);
		Headset.Wait(0.2f);
		Assert.True(done);
		Assert.Equal(0, group.alpha);

		GameObject howToPlay = CutsceneManager.Instance.Show("HowToPlay").cutscene;
		done = false;
		howToPlay.GetComponent<CanvasFadeOut>().FadeOut(() => done = true);
		// FadeOut keeps alpha at 1 for the first second, and its callback comes between 1.9 and
		// 2.1 seconds.
		Headset.Wait(1);
		Assert.Equal(1, howToPlay.GetComponent<CanvasGroup>().alpha);
		Headset.Wait(0.9f);
		Assert.False(done);
		Headset.Wait(0.2f);
		Assert.True(done);
	}

	[Fact]
	public void SoundFollowsStoredChoices()
	{
		// Music is stored off before the menu loads, so BGM stays silent while SFX, following the
		// sound choice left on, plays.
		PlayerPrefsX.SetBool(Constants.PREF_MUSIC, false);
		Load("Menu");
		Assert.False(Get<CardboardAudioSource>("SoundManager/BGM").isPlaying);
		Assert.True(Get<CardboardAudioSource>("SoundManager/SFX").isPlaying);

		// The Footstep gets one clip and a frame to start before the trigger message. Once sound
		// is stored off, the same trigger prints nothing, so the choice is read on each trigger.
		var step = new GameObject("Foot").AddComponent<Footstep>();
		step.footsteps = new[] { new AudioClip("step") };
		Headset.Wait(Headset.Step);
		Assert.Contains("Foot plays step", Printed(() => step.SendMessage("OnTriggerEnter", new Collider())));
		PlayerPrefsX.SetBool(Constants.PREF_SOUND, false);
		Assert.Equal("", Printed(() => step.SendMessage("OnTriggerEnter", new Collider())));
	}

	[Fact]
	public void SmallComponentsDoTheirPart()
	{
		Load("Menu");
		var spin = new GameObject("Spin").AddComponent<RotateContinuously>();
		spin.RotationPerSecond = new Vector3(0, 90, 0);
		var starter = new GameObject("Starter").AddComponent<Starter>();
		starter.go1 = new GameObject("One");
		starter.go2 = new GameObject("Two");
		starter.go1.SetActive(false);
		starter.go2.SetActive(false);
		// Half a second at 90 degrees per second about y gives 45, compared to zero decimals. By
		// then Starter must have switched both of its targets on.
		Headset.Wait(0.5f);
		Assert.Equal(45, spin.transform.rotation.eulerAngles.y, 0);
		Assert.True(starter.go1.activeSelf && starter.go2.activeSelf);

		var input = new GameObject("Input").AddComponent<FPSInputController>();
		// The CharacterMotor must already be on the object that FPSInputController was added to.
		var motor = input.GetComponent<CharacterMotor>();
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", 1);
		Headset.Wait(Headset.Step);
		// Full diagonal input gives (0.7071, 0, 0.7071), a direction of length 1.
		Assert.Equal(new Vector3(0.7071f, 0, 0.7071f), motor.inputMoveDirection);
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Vertical", 0.5f);
		Headset.Wait(Headset.Step);
		// Vertical goes back to 0 without a frame passing, so the check still sees the frame run
		// with 0.5. That half-forward input must come out as 0.25.
		Host.SetAxis("Vertical", 0);
		Assert.Equal(new Vector3(0, 0, 0.25f), motor.inputMoveDirection);

		var path = new GameObject("Path").AddComponent<WaypointsContainer>();
		for (int i = 0; i < 3; i++) path.waypoints.Add(new GameObject("W" + i).transform);
		// W0 stays at the origin, so the three waypoints are (0,0,0), (10,0,0) and (10,0,10). The
		// drawing must close the loop from the last waypoint back to the first.
		path.waypoints[1].position = new Vector3(10, 0, 0);
		path.waypoints[2].position = new Vector3(10, 0, 10);
		string closing = "line (10.00, 0.00, 10.00) - (0.00, 0.00, 0.00)";
		Assert.Contains(closing, Printed(() => path.SendMessage("OnDrawGizmos")));
		// With only two waypoints left, exactly one line may be drawn, with no closing line back.
		path.waypoints.RemoveAt(0);
		string drawn = Printed(() => path.SendMessage("OnDrawGizmos"));
		Assert.Contains("line (10.00, 0.00, 0.00) - (10.00, 0.00, 10.00)", drawn);
		Assert.Single(drawn.Split('\n'), l => l.StartsWith("Gizmos: line"));
		// A null entry must be skipped without an exception while the remaining waypoints are
		// still drawn as wire spheres.
		path.waypoints.Add(null);
		drawn = Printed(() => path.SendMessage("OnDrawGizmos"));
		Assert.DoesNotContain("Exception", drawn);
		Assert.Contains("wire sphere (10.00, 0.00, 10.00)", drawn);
	}

	[Fact]
	public void TargetFindsEyeCameras()
	{
		Load("Game");
		// Switching to FindLander02 and running 0.1 seconds of frames must print no exception.
		Object.FindObjectOfType<GameManager>().ChangeState("FindLander02");
		string printed = Printed(() => Headset.Wait(0.1f));
		Assert.DoesNotContain("Exception", printed);
	}
}
