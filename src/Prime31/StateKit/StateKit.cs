using UnityEngine;
using System;
using System.Collections.Generic;


namespace Prime31.StateKit
{
	/// <summary>
	/// A state is tied to a Mecanim state by the hash of its name. The parameterless constructor
	/// leaves the hash at 0, which marks a manual state.
	/// </summary>
	public abstract class SKMecanimState<T> {
		
		internal int mecanimStateHash;

		// must be set by the state machine when the state is added
		protected SKMecanimStateMachine<T> _machine;
		protected T _context;

		public SKMecanimState()
		{}
		
		public SKMecanimState( string mecanimStateName ) : this( Animator.StringToHash( mecanimStateName ) )
		{}
		
		public SKMecanimState( int mecanimStateHash )
		{
			this.mecanimStateHash = mecanimStateHash;
		}
		
		// internal visibility since this is strongly connected to the SKMecanimStateMachine
		internal void setMachineAndContext( SKMecanimStateMachine<T> machine, T context )
		{
			_machine = machine;
			_context = context;
			// Runs after machine and context are set, so overrides can use both.
			onInitialized();

		}
		
		public virtual void onInitialized()
		{}


		/// <summary>
		/// Mecanim implementation. Basically the update step of a monobehavior.
		/// </summary>
		public abstract void update( float deltaTime, AnimatorStateInfo stateInfo );

		/// <summary>
		/// Called once, when this state is changed to.
		/// </summary>
		public virtual void begin()
		{
		}
		
		
		/// <summary>
		/// Called every frame. Allows the state to reason about whether a transition is required. If a
		/// transition is required just call changeState and the update method wont be called after
		/// that point.
		/// </summary>
		public virtual void reason()
		{}
		
		
		/// <summary>
		/// Called once, right before exiting the state.
		/// </summary>
		public virtual void end()
		{}
	}

	public sealed class SKMecanimStateMachine<T>
	{
		private T _context;
		private SKMecanimState<T> _currentState;
		private Dictionary<Type,SKMecanimState<T>> _states = new Dictionary<Type,SKMecanimState<T>>();
		public Animator animator;

		public SKMecanimStateMachine( Animator animator, T context, SKMecanimState<T> initialState )
		{
			this.animator = animator;
			_context = context;

			// set our initial state and manually start it.
			addState( initialState );
			// The initial state begins inside the constructor, so onStateChanged never fires for
			// it.
			_currentState = initialState;
			_currentState.begin();
		}


		public SKMecanimState<T> currentState
		{
			get
			{
				return _currentState;
			}
		}


		public event Action onStateChanged;


		#region State management

		/// <summary>
		/// Adds a state to the state machine.
		/// </summary>
		public void addState( SKMecanimState<T> state )
		{
			// give the state a reference to this machine
			state.setMachineAndContext( this, _context );
			// States are keyed by exact runtime type. Adding a second state of the same type
			// replaces the first.
			_states[state.GetType()] = state;
		}
		
	
		/// <summary>
		/// Calls update on the current state and executes the state change logic
		/// </summary>
		public void update( float deltaTime )
		{
			// make sure both states are the same
			var anim = animator.GetCurrentAnimatorStateInfo( 0 );

			// both the hashs must be the same if we are in sync with the mecanim
			// MANUAL STATES: lets them always update if they arent synced with an animation
			if (_currentState.mecanimStateHash == 0 || anim.nameHash == _currentState.mecanimStateHash) {
				var previousState = _currentState;
				_currentState.reason();		// see if we should change state via the logic for the current state
		
				// make sure we are still on the same state. if not skip the update for this frame.
				if( previousState == _currentState )
					_currentState.update( deltaTime, anim );
			}
		}
		
				
		/// <summary>
		/// Changes the current state to a new state of type R.
		/// </summary>
		public R changeState<R>() where R : SKMecanimState<T>
		{
			var newType = typeof( R );
			
			// Changing to the current type does nothing: end and begin are not called, and no
			// event fires.
			if( _currentState.GetType().Equals( newType ) )
				return _currentState as R;
			
			_currentState.end();	// stop the current state
			// R must have been added. Otherwise this throws KeyNotFoundException after end() has
			// already run.
			_currentState = _states[newType];	// find the new state in our state cache
			_currentState.begin();	// start up the new state
			
			// fire off the stateChanged event if we have one
			if( onStateChanged != null )
				onStateChanged();
			
			return _currentState as R;
		}
		
		#endregion
	}

}
