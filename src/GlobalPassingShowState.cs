/*
 * Gives PassingShowRole a single shared, lazily created state whose update performs no work at
 * all.
 */
using UnityEngine;

public class GlobalPassingShowState : State<PassingShowRole>
{
	static GlobalPassingShowState instance;
	
	GlobalPassingShowState ()
	{}
	
	public static GlobalPassingShowState getInstance ()
	{
		if (instance == null) {
			instance = new GlobalPassingShowState ();
		}
		
		return instance;
	}

    public override void update(PassingShowRole owner, float deltaTime)
    {
    }
    
}
