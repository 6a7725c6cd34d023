/*
 * Pass state for the behaviour state machine; its enter, exit, reason and update hooks are empty.
 */
using UnityEngine;

public class BehaviourState_Pass : FSM_BehaviourState {
	
	public BehaviourState_Pass(GameObject oj):base(oj){
	}
	public override void onEnter ()
	{
	}
	
	public override void onExit ()
	{
	}
	
	public override void reason ()
	{
	}
	
	public override void update ()
	{
	}
}
