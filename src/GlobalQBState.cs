/*
 * Provides a single lazily created QBRole state, shared by all owners, with an empty update.
 */
using UnityEngine;

public class GlobalQBState : State<QBRole>
{
	static GlobalQBState instance ;
	
	GlobalQBState ()
	{}
	
	public static GlobalQBState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalQBState ();
		}
		
		return instance;
	}

	public override void update (QBRole owner, float deltaTime)
	{
	}
}
