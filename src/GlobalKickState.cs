/*
 * Supplies a single shared, lazily built KickRole state whose update leaves the kicker untouched.
 */
using UnityEngine;

public class GlobalKickState : State<KickRole> {

	static GlobalKickState instance ;
	
	GlobalKickState ()
	{}
	
	public static GlobalKickState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalKickState ();
		}
		
		return instance;
	}
    public override void update(KickRole owner, float deltaTime)
    {
    }
    
}
