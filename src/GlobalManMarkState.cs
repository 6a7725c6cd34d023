/*
 * Provides one lazily created ManMarkRole state, shared by every owner, whose update does nothing.
 */
using UnityEngine;

public class GlobalManMarkState : State<ManMarkRole>
{
	static GlobalManMarkState instance ;
	
	GlobalManMarkState ()
	{
	}
	
	public static GlobalManMarkState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalManMarkState ();
		}
		
		return instance;
	}

	public override void update (ManMarkRole owner, float deltaTime)
	{
	}
}
