/*
 * Provides the single shared global state for snap-receive roles; its per-frame update does
 * nothing, so it adds no behaviour of its own.
 */
using UnityEngine;

public class GlobalSnapReceiveState : State<SnapReceiveRole>
{
	private static GlobalSnapReceiveState instance;
	
	private GlobalSnapReceiveState()
	{
		
	}
	
	public static GlobalSnapReceiveState getInstance()
	{
		if(instance == null)
		{
			instance = new GlobalSnapReceiveState();
		}
		
		return instance;
	}
	
	public override void update (SnapReceiveRole owner, float deltaTime)
	{
		
	}
}
