/*
 * Hands out one shared, lazily created PursueRole state whose per-frame update is empty.
 */
using UnityEngine;

public class GlobalPursueState : State<PursueRole>
{
	static GlobalPursueState instance ;
	
	GlobalPursueState ()
	{}
	
	public static GlobalPursueState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalPursueState ();
		}
		
		return instance;
	}

	public override void update (PursueRole owner, float deltaTime)
	{
	}
}
