/*
 * Lazily creates one shared zone-defense state whose per-frame update does nothing, so an owner in
 * it takes no action from this state.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class GlobalZoneDefenseState : State<ZoneDefenseRole> {
	private static GlobalZoneDefenseState instance;
	private GlobalZoneDefenseState()
	{	
	}
	public static GlobalZoneDefenseState getInstance()
	{
		if( instance == null )
		{
			instance = new GlobalZoneDefenseState();
		}
		return instance;
	}
	
	public override void update(ZoneDefenseRole owner,float deltaTime)
	{
	}
}
