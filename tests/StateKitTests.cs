/*
 * Drives a mecanim-aware state machine through a short animator sequence. A string log serves as
 * the machine's context, so the test can check which begin, update and end hooks ran and how often
 * onStateChanged fired.
 */
using System.Collections.Generic;
using Prime31.StateKit;
using UnityEngine;
using Xunit;

public class StateKitTests
{
	class Walking : SKMecanimState<List<string>>
	{
		/// <summary>
		/// The name given to the base ties this state to the animator's Walk state, and the
		/// expected log shows its update runs only while that state plays.
		/// </summary>
		public Walking() : base("Walk") { }
		public override void begin() { _context.Add("walk begin"); }
		public override void update(float deltaTime, AnimatorStateInfo stateInfo) { _context.Add("walk update"); }
		public override void end() { _context.Add("walk end"); }
	}

	/// <summary>
	/// Manual gives no animator state name, yet the test expects its update to run while the
	/// animator plays Idle.
	/// </summary>
	class Manual : SKMecanimState<List<string>>
	{
		public override void begin() { _context.Add("manual begin"); }
		public override void update(float deltaTime, AnimatorStateInfo stateInfo) { _context.Add("manual update"); }
	}

	[Fact]
	public void UpdatesInItsMecanimStateAndChangesStates()
	{
		var log = new List<string>();
		var animator = new GameObject("Animated").AddComponent<Animator>();
		var machine = new SKMecanimStateMachine<List<string>>(animator, log, new Walking());
		machine.addState(new Manual());
		int changes = 0;
		machine.onStateChanged += () => changes++;

		animator.Play("Idle");
		// With the animator on Idle this update adds nothing, since the expected log holds no walk
		// update before Walk plays.
		machine.update(0.1f);
		animator.Play("Walk");
		machine.update(0.1f);
		machine.changeState<Manual>();
		animator.Play("Idle");
		machine.update(0.1f);
		// Asking for the state that is already current is expected to log nothing and leave
		// changes at 1.
		machine.changeState<Manual>();

		Assert.Equal(new[] { "walk begin", "walk update", "walk end", "manual begin", "manual update" }, log);
		Assert.Equal(1, changes);
		Assert.IsType<Manual>(machine.currentState);
	}
}
