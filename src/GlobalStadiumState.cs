/*
 * Shared global state for the stadium, created lazily on first request; its update leaves the
 * stadium untouched every frame.
 */
using UnityEngine;

public class GlobalStadiumState : State<Stadium>
{
	private static GlobalStadiumState instance;
	
	public static GlobalStadiumState getInstance()
	{
		if(instance == null)
		{
			instance = new GlobalStadiumState();
		}
		
		return instance;
	}
	
	public override void update(Stadium owner, float deltaTime)
	{
		
	}
}
