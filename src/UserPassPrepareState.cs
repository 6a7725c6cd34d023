/*
 * Holds the user with the ball before a throw. Enter stops movement, aligns the move direction
 * with the current facing, refreshes the buttons and pauses camera smooth follow, which exit
 * restarts. Outside the tutorial, enter also shows one-time flick hints. Each update steers the
 * facing from averaged tilt, sends juke button presses to the juke states, and on an upward flick
 * moves to UserPassState.
 */
using UnityEngine;
using Random = UnityEngine.Random;


public class UserPassPrepareState : State<UserRole> { 
	
	
	private static UserPassPrepareState instance;
	private UserPassPrepareState()
	{	
	}
	public static UserPassPrepareState getInstance()
	{
		if( instance == null )
		{
			instance = new UserPassPrepareState();
		}
		return instance;
	}
	
	public override void enter(UserRole owner)
	
	{
		if(GameController.isDebugLog)
		{
			Debug.Log("UserPassPrepareState");
		}
		
		owner.speed = 0;
		owner.animationCtrl.blendIdle();
		owner.direction = MathHelper.vector3To2(owner.transform.forward).normalized;
		owner.uiPlaying.refreshButtonsState();
		MonoInstance<CameraController>.instance.endSmoothFollow();
		
		if(GameData.isInTutorial == false)
		{
			// isFirstPass is cleared and saved right away, so this hint is shown only while the
			// stored flag is still true.
			if(GameData.isFirstPass)
			{
				MonoInstance<OperationHint>.instance.playerHint(OperationHintType.FLICK);
				GameData.isFirstPass = false;
				GameData.saveIsFirstPass();
				GameData.saveData();
			}
			// hasShowFlickToStart is kept on the owner, so the flick-to-throw tip is queued once
			// per owner rather than on every prepare.
			if(owner.hasShowFlickToStart == false)
			{
				MonoInstance<ToolTips>.instance.setWillShowFlickToThrow();
				owner.hasShowFlickToStart = true;
			}
		}
	}
	
	public override void exit(UserRole owner)
	{
		MonoInstance<CameraController>.instance.startSmoothFollow();

	}
	
	public override void update(UserRole owner,float deltaTime)
	{	
		if(GameData.isInTutorial == false)
		{
			// For example, an averaged value of -0.3 gives a factor of 0.5, which turns half of
			// TURN_ANGLE_ONE_SECOND_PREPARE_PASS per second. Magnitudes of 0.6 or more saturate at
			// plus or minus 1. The turn uses Time.deltaTime, not the deltaTime parameter.
			float playerTurnFactor = -owner.gravityYQueue.avarageValue / 0.6f;
			playerTurnFactor = Mathf.Clamp(playerTurnFactor,-1,1);
				
			float turnAngle = playerTurnFactor * Time.deltaTime * owner.TURN_ANGLE_ONE_SECOND_PREPARE_PASS;
			owner.direction = MathHelper.rotateDirection(owner.direction,turnAngle);
			 
			// Vector3.Angle only returns 0 to 180 degrees, so directions with negative x are
			// mapped to 360 minus that value. For example, (-1, 0) gives 90, then 270. The z
			// rotation is kept.
			float angle = Vector3.Angle(Vector3.forward,MathHelper.vector2To3(owner.direction));
			if(Vector3.Dot(MathHelper.vector2To3(owner.direction),Vector3.right) < 0 )
			{
				angle = 360 - angle;
			}
			owner.transform.rotation = Quaternion.Euler(0,angle,owner.transform.eulerAngles.z);
		}
		
		if(GameData.isInTutorial)
		{
			// Tutorial clicks are cleared once read, so each click starts only one juke.
			if(MonoInstance<Tutorial>.instance.btJukeLeft.isClick)
			{
				MonoInstance<Tutorial>.instance.btJukeLeft.isClick = false;
				owner.stateMachine.changeState(UserIdleJukeLeftState.getInstance());
			}
			if(MonoInstance<Tutorial>.instance.btJukeRight.isClick)
			{
		        MonoInstance<Tutorial>.instance.btJukeRight.isClick = false;
				owner.stateMachine.changeState(UserIdleJukeRightState.getInstance());
			}
		}

		if(owner.uiPlaying.btJukeLeft.isPress)
		{
			// Press flags are reset as they are consumed, so each press triggers one juke.
			owner.uiPlaying.btJukeLeft.isPress = false;
			owner.stateMachine.changeState(UserIdleJukeLeftState.getInstance());
		}
		
		if(owner.uiPlaying.btJukeRight.isPress)
		{
			owner.uiPlaying.btJukeRight.isPress = false;
			owner.stateMachine.changeState(UserIdleJukeRightState.getInstance());
		}
		
		// The gesture must be updated before isType is queried in the same frame.
		owner.gesture.updateInput();
		if(owner.gesture.isType(GestureType.UP))
		{
			if(GameData.isInTutorial == false)
			{
				MonoInstance<ToolTips>.instance.hideTip(TipType.OP_FLICK_TO_THROW);
			}
			owner.stateMachine.changeState(UserPassState.getInstance());
		}
	}
}
