/*
 * Wanders at mid speed. It turns the heading by a random amount each time the regulator fires; the
 * regulator's period is set to a random 0.8 to 1.5 s on entry.
 */
using UnityEngine;

public class PassingShowFreeRunState : State<PassingShowRole>
{
	static PassingShowFreeRunState instance ;

	PassingShowFreeRunState ()
	{}

	public static PassingShowFreeRunState getInstance ()
	{
		if (instance == null) {
			instance = new PassingShowFreeRunState ();
		}
		
		return instance;
	}
	
	public override void enter (PassingShowRole owner)
	{
		owner.speed = owner.player.midSpeed;
		owner.timeRegulator.setTimePeriod (Random.Range (0.8f, 1.5f));
		owner.timeRegulator.reset ();
	}
	
	public override void onMessage (PassingShowRole owner, Telegram telegram)
	{
	}
	
	public override void update (PassingShowRole owner, float deltaTime)
	{
		if (owner.timeRegulator.isReady (deltaTime)) {
			// Integer arguments select the int overload, so the value is 0 to 44 and 45 is never
			// returned.
			float deltaAngle = Random.Range (0, 45);
			owner.direction = MathHelper.rotateDirection (owner.direction, deltaAngle);
		}
		
		owner.smoothFaceCurrentDirection (deltaTime * 10);
	}

}
