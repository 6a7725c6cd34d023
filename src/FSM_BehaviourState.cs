/*
 * Base for one behaviour state in a finite state machine. It holds the owning GameObject and the
 * set of state IDs it may transition to. Subclasses provide reason and update and may override
 * onEnter and onExit.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class FSM_BehaviourState {
	/// <summary>
	/// The IDs this state may transition to, with no duplicates or NullStateID.
	/// </summary>
	protected List<BehaviourStateID> transitStateList = new List<BehaviourStateID>();
	protected GameObject gameObject;
	protected BehaviourStateID stateID;
	
	public FSM_BehaviourState(GameObject oj){
		gameObject = oj;
	}
	
	/// <summary>
	/// Called when the role switches to another BehaviourState
	/// </summary>
	public abstract	void reason();	
	
	/// <summary>
	/// Call per Frame
	/// </summary>
	public abstract void update();

    public BehaviourStateID ID
    {
        get { return stateID; }
    }

	/// <summary>
	/// Rejects NullStateID and IDs already in the list, logging an error instead of adding them.
	/// </summary>
	public void addTransition(BehaviourStateID otherStateID){

		if(otherStateID == BehaviourStateID.NullStateID){
			Debug.LogError("FSMBehaviourState ERROR: NullStateID is not allowed for a real ID");
			return;
		}
		
		for(int i = 0; i<transitStateList.Count;i++){
			if(transitStateList[i] == otherStateID){
				Debug.LogError("FSMBehaviourState ERROR: State " + stateID.ToString() +" already exist ");
				return;
			}
		}
		
		transitStateList.Add(otherStateID);
	}
	
	/// <summary>
	/// Linear search; true only if the ID was added through addTransition.
	/// </summary>
	public bool checkTransition(BehaviourStateID id){
		for(int i = 0; i < transitStateList.Count; i++){
			if (transitStateList[i] == id)
				return true;
		}
		return false;
	}
	
	public virtual void onEnter(){
		
	}
	
	public virtual void onExit(){
		
	}
}
