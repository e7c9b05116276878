/*
 * Runs story mode as a state machine over GameState. The StateKitLite base calls methods named
 * after the current state with _Enter, _Tick and _Exit suffixes, and assigning currentState
 * switches state. Cutscenes advance through fades or typed text. The player then walks to a
 * crashed lander, repairs Curiosity, and reaches a second lander on foot or by rover. Finally the
 * player chooses between the menu and free roaming. Proximity checks in Tick methods, message box
 * callbacks and coroutines move the story on, and an off-screen indicator marks the current
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31.StateKitLite;
using DG.Tweening;
using Lean;

public class GameManager : StateKitLite<GameState> {
	/// <summary>
	/// Distances are in world units. Past DISTANCE_TO_REMOVE_LANDER the crashed lander is hidden,
	/// and within DISTANCE_TO_WALK a running player drops to walking. Each REACH value is how close
	/// counts as arriving at that target.
	/// </summary>
	private const float DISTANCE_TO_REMOVE_LANDER = 90.0f;
	private const float DISTANCE_TO_WALK = 10.0f;
	private const float REACH_LANDER = 10.0f;
	private const float REACH_CURIOSITY = 4.0f;
	private const float REACH_ROVER = 15.0f;
	private const float REACH_LANDER_02 = 20.0f;

	public GameState initState = GameState.WelcomeToMars;

	public PlayerControl player;
	public Transform crashedLander;
	public Transform curiosity;
	public Transform fixCuriosityAnim;
	public Transform fixCuriosityUI;
	public Transform lander02;
	public Transform roverStatic;
	public Transform rover;

	/// <summary>
	/// Latches that make each arrival trigger its dialog once rather than on every Tick. Entering a
	/// target state resets them.
	/// </summary>
	bool isReachTarget = false;
	bool isReachTarget2 = false;

	private static GameManager instance;
	Greyman.OffScreenIndicator indicator;

	/// <summary>
	/// The repair lasts this many seconds of FixCuriosity ticks, and fixTime accumulates toward it.
	/// </summary>
	const float MaxFixTime = 30.0f; // seconds
	float fixTime = 0.0f; // seconds

	public static GameManager Instance {
		get {
			if (instance == null){
				instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return instance;
		}
	}
	
	protected override void Awake() {
		base.Awake();
		// Needs a scene object named OffscreenIndicator that carries this component.
		indicator = GameObject.Find("OffscreenIndicator").GetComponent<Greyman.OffScreenIndicator>();
	}
	
	void Start() {
		// The inspector-chosen initState becomes the first state. It defaults to WelcomeToMars.
		initialState = initState;
		Setup ();
	}

	private void Setup() {
	}

	protected override void Update() {
		base.Update();
	}

	public void ChangeState(string state)
	{
		// Parses an exact enum member name, so passing "Free" reaches GameState.Free. An unknown
		// name throws ArgumentException.
		currentState =(GameState) System.Enum.Parse(typeof(GameState), state);
	}

	// LookToStart begin

	#region LookToStart_State

	void LookToStart_Enter()
	{
		player.HideMenu ();
		CutsceneManager.Instance.Open ("LookToStart");
	}

	void LookToStart_Exit()
	{
		CutsceneManager.Instance.Close ();
	}

	#endregion

	#region WelcomeToMars_State
	
	void WelcomeToMars_Enter()
	{
		player.HideMenu ();
		Cutscene cs = CutsceneManager.Instance.Show ("WelcomeToMars");
		CanvasFadeInOut canvasFade = cs.cutscene.transform.GetComponent<CanvasFadeInOut> ();
		// When the fade-out finishes, the callback advances to ReadyToStart, whose Enter shows the
		// next cutscene.
		canvasFade.FadeInOut(() => {
			currentState = GameState.ReadyToStart;
		});
	}
	
	void WelcomeToMars_Exit()
	{
		CutsceneManager.Instance.Close ();
	}
	
	#endregion

	#region HowToPlay_State
	
	void HowToPlay_Enter()
	{
		player.HideMenu ();
		Cutscene cs = CutsceneManager.Instance.Show ("HowToPlay");
		CanvasFadeOut fadeOut = cs.cutscene.transform.GetComponent<CanvasFadeOut> ();
		AutoTypePro auto = cs.cutscene.transform.GetComponent<AutoTypePro> ();
		auto.Play (LeanLocalization.GetTranslationText("how_to_play"));
		// Subscribing after Play still catches the end, because Play returns at the coroutine's
		// first yield and OnFinished fires only after the last letter. An empty text would finish
		// before this handler is added.
		auto.OnFinished += () => {
			fadeOut.FadeOut(() => {
				currentState = GameState.ReadyToStart;
			});
		};
	}
	
	void HowToPlay_Exit()
	{
		CutsceneManager.Instance.Close ();
	}
	
	#endregion

	#region ReadyToStart_State
	
	void ReadyToStart_Enter()
	{
		player.HideMenu ();
		Cutscene cs = CutsceneManager.Instance.Show ("ReadyToStart");
		CanvasFadeInOut canvasFade = cs.cutscene.transform.GetComponent<CanvasFadeInOut> ();

		canvasFade.FadeInOut(() => {
			currentState = GameState.Intro;
		});
	}
	
	void ReadyToStart_Exit()
	{
		CutsceneManager.Instance.Close ();
	}
	
	#endregion

	#region Intro_State
	
	void Intro_Enter()
	{
		player.HideMenu ();
		Cutscene cs = CutsceneManager.Instance.Show ("Intro");
		CanvasFadeOut fadeOut = cs.cutscene.transform.GetComponent<CanvasFadeOut> ();
		AutoTypePro auto = cs.cutscene.transform.GetComponent<AutoTypePro> ();
		UnityEngine.UI.Button btn = cs.cutscene.transform.Find ("MenuCanvas/Panel/Button").GetComponent<UnityEngine.UI.Button> ();
		// The click listener is attached first, and the button is activated only once typing
		// finishes. Clicking fades the cutscene out before moving to CheckCrashedLander.
		btn.onClick.AddListener (() => {
			fadeOut.FadeOut(() => {
				currentState = GameState.CheckCrashedLander;
			});
		});

		auto.Play (LeanLocalization.GetTranslationText("mission_intro"));
		auto.OnFinished += () => {
			btn.gameObject.SetActive(true);
		};
	}
	
	void Intro_Exit()
	{
		CutsceneManager.Instance.Close ();
	}
	
	#endregion

	#region CheckCrashedLander_State

	void CheckCrashedLander_Enter()
	{

		// Reset so the arrival dialog in Tick can fire for this target.
		isReachTarget = false;

		player.Walk ();
		player.ShowMenu ();
		indicator.AddIndicator (crashedLander, 0);
	}
	
	void CheckCrashedLander_Tick()
	{
		float distance = Vector3.Distance (player.transform.position, crashedLander.position);
		
		// Within 10 units the player stops and three chained message boxes open. Each callback
		// opens the next one, and the last moves to FindCuriosity.
		if (!isReachTarget && distance <= REACH_LANDER) {
			isReachTarget = true;
			print ("I am reached!");

			player.Stand();
			player.HideMenu();
			
			UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("crashed_lander_01"), LeanLocalization.GetTranslationText("next"), () => {
				UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("crashed_lander_02"), LeanLocalization.GetTranslationText("next"), () => {
					UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("crashed_lander_03"), LeanLocalization.GetTranslationText("ok"), () => {
						currentState = GameState.FindCuriosity;
					}, true);
				}, true);
			});
		}
	}
	
	#endregion

	#region FindCuriosity_State
	
	void FindCuriosity_Enter()
	{
		isReachTarget = false;

		player.Walk ();
		player.ShowMenu ();

		// The indicator moves from the crashed lander to Curiosity, which is activated with its
		// animations frozen until repaired.
		indicator.RemoveIndicator (crashedLander);
		curiosity.gameObject.SetActive (true);
		curiosity.GetComponent<CuriosityControl> ().Broken ();
		indicator.AddIndicator (curiosity, 0);
	}

	IEnumerator AddIndicatorTask()
	{
		yield return new WaitForSeconds (2.0f);
		indicator.RemoveIndicator (crashedLander);
		indicator.AddIndicator (curiosity, 0);

	}

	void FindCuriosity_Tick()
	{
		float distance = Vector3.Distance (player.transform.position, crashedLander.position);
		// Once the player is 90 or more units away, the crashed lander is deactivated.
		if (distance >= DISTANCE_TO_REMOVE_LANDER) {
			crashedLander.gameObject.SetActive(false);
		}

		float distance2 = Vector3.Distance (player.transform.position, curiosity.position);
		// Inside 10 units a running player is slowed to walking before reaching the 4 unit arrival
		// radius.
		if (distance2 <= DISTANCE_TO_WALK) {
			if (GazeFPSControl.Instance.GetState() == FPSState.Run) player.Walk();
		}

		if (!isReachTarget && distance2 <= REACH_CURIOSITY) {
			isReachTarget = true;
			player.Stand();
			player.HideMenu();

			UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("curiosity_01"), LeanLocalization.GetTranslationText("fix"), () => {
				currentState = GameState.FixCuriosity;
			});
		}
	}
	
	void FindCuriosity_Exit()
	{
	}
	
	#endregion

	#region FixCuriosity_State
	
	void FixCuriosity_Enter()
	{
		// Hides the player's body and menu, plays the repair animation and shows the progress
		// panel facing the camera.
		PlayWorkAnimation ();
		ShowFixProgress ();
	}

	void PlayWorkAnimation()
	{
		player.HideBody ();
		player.HideMenu ();
		fixCuriosityAnim.gameObject.SetActive (true);
	}

	void ShowFixProgress()
	{
		fixCuriosityUI.gameObject.SetActive (true);
		UIManager.Instance.AlignToCamera (fixCuriosityUI.gameObject);
	}

	void FixCuriosity_Tick()
	{
		// Example: after 12 seconds percent is 0.4, so the bar is 40% filled and reads 40%
		// COMPLETED. The int cast truncates, so 99.9% shows 99.
		if (fixTime < MaxFixTime) {
			fixTime += Time.deltaTime;
			UnityEngine.UI.Text progressText = fixCuriosityUI.Find("Canvas/Panel/ProgressText").GetComponent<UnityEngine.UI.Text> ();
			UnityEngine.UI.Image progress = fixCuriosityUI.Find("Canvas/Panel/Progress").GetComponent<UnityEngine.UI.Image> ();
			float percent = fixTime / MaxFixTime;
			progress.fillAmount = percent;
			progressText.text = ((int)(percent * 100)).ToString() + "% COMPLETED";
		} else {
			// Reached on the first tick after fixTime passes 30 seconds.
			currentState = GameState.CuriosityFixed;
		}
	}

	void FixCuriosity_Exit()
	{
		fixCuriosityUI.gameObject.SetActive (false);
	}
	
	#endregion

	#region CuriosityFixed_State

	void CuriosityFixed_Enter()
	{
		// Resumes Curiosity's animations and swaps the repair animation back for the player's
		// body.
		curiosity.GetComponent<CuriosityControl> ().Fixed ();

		player.HideMenu ();
		player.ShowBody ();
		fixCuriosityAnim.gameObject.SetActive (false);

		StartCoroutine (ShowCompleteTask());
	}

	IEnumerator ShowCompleteTask()
	{
		// After two seconds, three chained dialogs lead to FindLander02.
		yield return new WaitForSeconds(2.0f);

		UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("curiosity_02"), LeanLocalization.GetTranslationText("next"), () => {
			UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("curiosity_03"), LeanLocalization.GetTranslationText("next"), () => {
				UIManager.Instance.ShowMessageBox(LeanLocalization.GetTranslationText("curiosity_04"), LeanLocalization.GetTranslationText("ok"), () => {
					currentState = GameState.FindLander02;
				}, true);
			}, true);
		});
	}
	
	void CuriosityFixed_Exit()
	{
	}

	#endregion
	
	#region FindLander02_State
	
	void FindLander02_Enter()
	{
		isReachTarget = false;
		isReachTarget2 = false;

		player.ShowMenu ();
		player.Walk ();
		lander02.gameObject.SetActive (true);
		// The second lander and the parked rover both appear, and the indicator now points at the
		// lander.
		roverStatic.gameObject.SetActive (true);

		indicator.RemoveIndicator (curiosity);
		indicator.AddIndicator (lander02, 0);
	}
	
	void FindLander02_Tick()
	{
		float distance2 = Vector3.Distance (player.transform.position, roverStatic.position);
		if (distance2 <= DISTANCE_TO_WALK) {
			if (GazeFPSControl.Instance.GetState() == FPSState.Run) player.Walk();
		}
		
		// Within 15 units of the parked rover, a query offers driving. No resumes walking and Yes
		// switches to DriveRover.
		if (!isReachTarget && distance2 <= REACH_ROVER) {
			isReachTarget = true;
			player.Stand();
			player.HideMenu();

			UIManager.Instance.ShowQuery(LeanLocalization.GetTranslationText("rover_found"), LeanLocalization.GetTranslationText("no"), LeanLocalization.GetTranslationText("yes"), () => {
				player.ShowMenu();
				player.Walk();
			}, () => {
				currentState = GameState.DriveRover;
			});
		}

		// Clearing the latch once the player is back beyond 15 units lets the query appear again
		// on the next approach.
		if(isReachTarget && distance2 > REACH_ROVER)
		{
			isReachTarget = false;
		}

		float distance = Vector3.Distance (player.transform.position, lander02.position);
		print ("lander 02 = " + distance);

		// Reaching the lander on foot, within 20 units, skips the rover and goes straight to
		// GoHome.
		if (!isReachTarget2 && distance <= REACH_LANDER_02) {
			isReachTarget2 = true;
			currentState = GameState.GoHome;
		}
	}
	
	void FindLander02_Exit()
	{
	}
	
	#endregion

	#region DriveRover_State
	
	void DriveRover_Enter()
	{
		indicator.RemoveIndicator (lander02);
		indicator.AddIndicator (lander02, 0);
		isReachTarget = false;
		roverStatic.gameObject.SetActive (false);
		rover.gameObject.SetActive (true);
		// Parenting carries the player with the rover, placed two units above its origin, with
		// body, manual control and menu turned off.
		player.transform.parent = rover;
		player.transform.localPosition = new Vector3 (0, 2, 0);
		player.HideBody ();
		player.DisableControl ();
		player.HideMenu ();
	}
	
	void DriveRover_Tick()
	{
		float distance = Vector3.Distance (player.transform.position, lander02.position);
		print ("lander 02 = " + distance);
		
		// Below 150 units the latch is set, so the check starts the coroutine only once. The
		// player gets off five seconds later.
		if (!isReachTarget && distance < 150.0f) {
			isReachTarget = true;
			StartCoroutine(GetOffRover());
		}
	}

	IEnumerator GetOffRover()
	{
		yield return new WaitForSeconds (5.0f);

		// The offset is applied in rover-local space while still parented, so the player ends six
		// local units along the rover's forward axis before detaching.
		player.transform.localPosition += new Vector3 (0, 0, 6f);
		player.transform.parent = null;

		rover.gameObject.SetActive (false);
		// The parked rover takes the driven rover's final pose, so it appears where driving ended.
		roverStatic.transform.position = rover.transform.position;
		roverStatic.transform.rotation = rover.transform.rotation;
		roverStatic.gameObject.SetActive(true);

		player.ShowBody ();
		player.EnableControl ();
		player.ShowMenu ();
		player.Walk ();
		currentState = GameState.RoverFindLander02;		
	}
	
	void DriveRover_Exit()
	{
	}
	
	#endregion
	
	#region RoverFindLander02_State
	
	void RoverFindLander02_Enter()
	{
		isReachTarget = false;
	}
	
	void RoverFindLander02_Tick()
	{
		float distance = Vector3.Distance (player.transform.position, lander02.position);
		print ("lander 02 = " + distance);
		
		if (!isReachTarget && distance <= REACH_LANDER_02) {
			isReachTarget = true;
			currentState = GameState.GoHome;
		}
	}
	
	#endregion

	#region GoHome_State

	void GoHome_Enter()
	{
		player.Stand ();
		player.HideMenu ();

		// The first button loads the Menu scene, and the second keeps the player on Mars in the
		// Free state.
		UIManager.Instance.ShowQuery(LeanLocalization.GetTranslationText("mission_accomplished"), LeanLocalization.GetTranslationText("home"), LeanLocalization.GetTranslationText("mars"), () => {
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Menu");
		}, () => {
			currentState = GameState.Free;
		});
	}
	#endregion

	#region Free_State

	void Free_Enter()
	{
		// Clears all three target indicators for unguided roaming.
		indicator.RemoveIndicator (curiosity);
		indicator.RemoveIndicator (crashedLander);
		indicator.RemoveIndicator (lander02);
		player.Walk ();
		player.ShowBody ();
		player.ShowMenu ();
	}

	#endregion

	#region FreeMode_Enter

	void FreeMode_Enter() {
		player.Walk ();
		player.ShowBody ();
		player.ShowMenu ();
	}
	#endregion
}
