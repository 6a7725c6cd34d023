/*
 * Runs the QB with the ball. The owner's regulator periodically picks a wanted direction and
 * speed, and the QB eases toward them every frame. A tackle message may freeze steering or trigger
 * a juke left or right, with probabilities that depend on the tackler. A nearby user in front also
 * forces a juke after one second in the state. Outside tutorials, it broadcasts going out of
 * bounds and reaching the end zone, once each.
 */
using UnityEngine;

/// <summary>
/// QB默认的run状态
/// </summary>
public class QBRunState: State<QBRole>
{
	static QBRunState instance ;

	/// <summary>
	/// This regulator times the steering freeze. It, the wanted values and the freeze flag live on
	/// the single shared instance.
	/// </summary>
	Regulator timeRegulator = new Regulator (1);

	Vector2 wantedDirection;
	float wantedSpeed;

	bool isFrezzDirection;

	QBRunState ()
	{}
	
	public static QBRunState getInstance ()
	{
		if (instance == null) {
			instance = new QBRunState ();
		}
		
		return instance;
	}
	
	public override void enter (QBRole owner)
	{
		owner.animationCtrl.blendRun ();
		owner.regulator.forceReady ();
		owner.direction = MathHelper.vector3To2 (owner.transform.forward);

		isFrezzDirection = false;
	}

	public override void onMessage (QBRole owner, Telegram telegram)
	{
		if (telegram.message == MessageType.MSG_TACKLE_YOU) {
            // A HOLD dash always freezes steering and never allows a juke.
            if (telegram.sender.animationCtrl.dashType == DashType.HOLD)
            {
                isFrezzDirection = true;
                timeRegulator.reset();
                return;
            }
            
            

            bool isProbaJuke = false;
            if (telegram.sender.isUser())
            {
				if (MathHelper.isProbabilityTrue(owner.player.getParameter().o_run_QBProbabilityJuke_User))
                {
					isProbaJuke = true;
				} else {
					isFrezzDirection = true;
					timeRegulator.reset ();
				}
			} else if (telegram.sender.isLastOneTackle) {
				if (MathHelper.isProbabilityTrue(owner.player.getParameter().o_run_QBProbabilityJuke_Last))
                {
					isProbaJuke = true;
					owner.playerWillJuke = telegram.sender;
				}
			}
			else if (MathHelper.isProbabilityTrue(owner.player.getParameter().o_run_QBProbabilityJuke))
            {
				isProbaJuke = true;
				owner.playerWillJuke = telegram.sender;
			} 
			
			 if (isProbaJuke) {
                // The juke side follows which side of the tackler's facing the QB stands on.
                if (MathHelper.isDirectionAtDirecitonRight(owner.transform.position - telegram.sender.transform.position, telegram.sender.transform.forward))
				{
                    owner.stateMachine.changeState (QBJukeRightState.getInstance ());
                }
                else
                {
                    owner.stateMachine.changeState (QBJukeLeftState.getInstance ());
                }
				MessageDispatcher.sendMessage(owner.player, telegram.sender, MessageType.MSG_QB_WILL_JUKE);
			}
		}
	}

	public override void update (QBRole owner, float deltaTime)
	{
		if (isFrezzDirection) {
			if (timeRegulator.isReady (deltaTime)) {
				isFrezzDirection = false;
			}
			// While frozen, this return skips steering and all later checks.
			return;
		}

		if (owner.regulator.isReady (deltaTime)) {
			wantedDirection = owner.calculateRunDirection ();
			wantedSpeed = owner.calculateRunSpeed ();
		}


		// Speed closes deltaTime * 5 of its gap and direction closes deltaTime of its gap per
		// frame; for example, at 0.02 s that is 10% and 2%, so turning lags well behind speed.
		owner.speed = Mathf.Lerp(owner.speed ,wantedSpeed , deltaTime * 5);
		owner.direction = Vector2.Lerp (owner.direction, wantedDirection, deltaTime);
		owner.faceDirection (owner.direction);
		
        
		Transform userTrans = owner.player.getUser().transform;
        
		if (Vector3.Distance (userTrans.position, owner.transform.position) < 4 &&
            MathHelper.isTransfromAtTransformFront(owner.transform, userTrans) && 
            owner.stateMachine.timeInState > 1) {
            // A positive dot means the user is to the QB's right, so the QB jukes left, away from
            // them.
            if (Vector3.Dot (userTrans.position - owner.transform.position, owner.transform.right) > 0) {
                owner.stateMachine.changeState(QBJukeLeftState.getInstance());
            }else
            {
                owner.stateMachine.changeState(QBJukeRightState.getInstance());
            }
					return;
		}
		
		if (!GameData.isInTutorial)
		{		
			// The owner flags stop each broadcast from repeating on later frames.
			if (!owner.hasOutBoundry && 
				!Stadium.getInstance ().isInStadium (owner.transform.position) &&
				owner.player.isOffensive ()) {
				owner.hasOutBoundry = true;
				MessageDispatcher.broadcastMessage (owner.player, MessageSendTarget.ALL, MessageType.MSG_BALL_HOLDER_OUT_BOUNDRY);
			}
			
			if (!owner.hasInEndZone &&
				owner.isInEndZone (owner.player.ballTransform.position) &&
				owner.player.isOffensive ()) {
				owner.hasInEndZone = true;
				MessageDispatcher.broadcastMessage (owner.player, MessageSendTarget.ALL, MessageType.MSG_TOUCH_DOWN);
			}
		}
	}
}
