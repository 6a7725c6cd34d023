/*
 * Runs the center's snap. Entry plays the snap animation, clears hasThrowOut and stamps
 * snapStartTime. Update waits until more than snapDelay seconds have passed, then swaps the ball
 * out once and tells the team's snap receiver it is out. A start-game message later changes the
 * player's role based on the stadium's offensive type. For example, a snap stamped at 5.0 throws
 * on the first frame after Time.time passes about 5.167.
 */
using UnityEngine;

public class CenterSnapState : State<CenterRole>
{
	const float snapDelay = 0.16666667f;

	static CenterSnapState instance;
	
	CenterSnapState ()
	{}
	
	/// <summary>
	/// Every CenterRole shares this one lazily created instance, so per-snap data is kept on the
	/// owner rather than here.
	/// </summary>
	public static CenterSnapState getInstance ()
	{
		if (instance == null) {
			instance = new CenterSnapState ();
		}
		
		return instance;
	}

	public override void enter (CenterRole owner)
	{
		Debug.Log ("CenterSnapState enter");
		owner.animationCtrl.snap ();
		// Clearing the flag on each entry lets a fresh snap throw again; update sets it so the
		// throw happens only once per entry.
		owner.hasThrowOut = false; 
		owner.snapStartTime = Time.time;
	}

	public override void exit (CenterRole owner)
	{
	}

	public override void onMessage (CenterRole owner, Telegram telegram)
	{
		if (telegram.message == MessageType.MSG_START_GAME) {
			// change to current team real offensive type;
			if (Stadium.getInstance ().offensiveType == OffensiveType.PASS)
				owner.player.changeRole (RoleType.RUN_POSITION);
			else
				owner.player.changeRole (RoleType.RESIST);
		}
	}

	public override void update (CenterRole owner, float deltaTime)
	{
		if (!owner.hasThrowOut && (Time.time - owner.snapStartTime > snapDelay)) {
			owner.hasThrowOut = true;
			owner.swapBallWhenThrow ();
			MessageDispatcher.sendMessage (owner.player, owner.player.team.snapReceiver, MessageType.MSG_HAS_SNAP_OUT);
			Debug.Log ("center MSG_HAS_SNAP_OUT");
			Debug.Log ("owner.player.team.snapReceiver role:" + owner.player.team.snapReceiver.currentRole.type);
		}

	}
}
