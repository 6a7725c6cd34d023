/*
 * Generic state machine owned by one object. It holds the current, previous and global states,
 * forwards per-frame updates and telegrams to them, and counts time since the last change.
 * Transitions call exit on the old state before enter on the new one.
 */
using UnityEngine;

/// <summary>
/// 状态机
/// </summary>
public class StateMachine<T>
{
		T owner;
		State<T> currentState;
		/// <summary>
		/// Set to the outgoing state by changeState and exitState, and cleared by initState.
		/// </summary>
		State<T> preState;
		State<T> globalState;
		public float timeInState;

		public StateMachine (T _owner)
		{
				this.owner = _owner;
				this.currentState = null;
				this.preState = null;
				this.globalState = null;
		}

		//设置当前状态
		public void setCurrentState (State<T> s)
		{
				currentState = s;
		}

		//设置全局状态
		public void setGlobalState (State<T> s)
		{
				globalState = s;
		}

		public void setPreState (State<T> s)
		{
				preState = s;
		}

		/// <summary>
		/// The current state updates before the global one, while handleMessage asks the global
		/// state first.
		/// </summary>
		public void update (float deltaTime)
		{
				if (currentState != null) {
						currentState.update (owner, deltaTime);
				}

				if (globalState != null) {
						globalState.update (owner, deltaTime);
				}

				timeInState += deltaTime;
		}

		public void handleMessage (Telegram telegram)
		{
				if (globalState != null) {
						globalState.onMessage (owner, telegram);
				}

				if (currentState != null) {
						currentState.onMessage (owner, telegram);

				}
		}

		/// <summary>
		/// Unlike changeState, it calls no exit on the old state and clears preState.
		/// </summary>
		public void initState (State<T> newState)
		{
				if (newState == null) {
						if (GameController.isDebugLog) {
								Debug.LogError ("null state");
						}
						return;
				}

				currentState = newState;
				currentState.enter (owner);
				preState = null;

				timeInState = 0.0f;
		}

		/// <summary>
		/// Leaves no current state, so update and messages reach only the global state until the
		/// next change.
		/// </summary>
		public void exitState ()
		{
				preState = currentState;

				if (currentState != null) {
						currentState.exit (owner);
				}

				currentState = null;
		}

		/// <summary>
		///  改变状态
		/// </summary>
		public void changeState (State<T> newState)
		{
				// Null is rejected, so revertToPreState does nothing when there is no previous
				// state.
				if (newState == null) {
						if (GameController.isDebugLog) {
								Debug.LogError ("null state");
						}
						return;
				}
				// Recording the old state first lets revertToPreState swap back; repeated reverts
				// alternate between the same two states.
				preState = currentState;
				
				if (currentState != null) {
						currentState.exit (owner);
				}

				currentState = newState;

				if (currentState != null) {
						currentState.enter (owner);
				}
				
				timeInState = 0.0f;
		}

		public void revertToPreState ()
		{
				changeState (preState);
		}

		public bool isInState (State<T> state)
		{
				if (state == currentState) {
						return true;
				}

				return false;
		}

		public bool isPreState (State<T> state)
		{
				if (preState == state) {
						return true;
				}

				return false;
		}
}
