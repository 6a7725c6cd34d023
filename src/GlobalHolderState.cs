/*
 * Supplies one lazily created, shared state for HolderRole whose per-frame update does nothing.
 */
using UnityEngine;

public class GlobalHolderState: State<HolderRole>
{
	static GlobalHolderState instance ;

	GlobalHolderState ()
	{
	}
	
	public static GlobalHolderState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalHolderState ();
		}
		
		return instance;
	}
	
    
    public override void update (HolderRole owner, float deltaTime)
    {
    }
}
