/*
 * Lets the user choose a play before the snap. Enter puts the camera at the formation view, sets
 * its state to NULL and shows the middle feature view, which exit hides again. Escape pauses
 * sounds and moves to the pause state. Otherwise a click on run, pass or kick sets the offensive
 * type, shows both teams again and moves to the snap state with the snap UI.
 */
using UnityEngine;

public class StadiumSetFormationState : State<Stadium>
{
	private static StadiumSetFormationState instance;
	
	public static StadiumSetFormationState getInstance()
	{
		if(instance == null)
		{
			instance = new StadiumSetFormationState();
		}
		
		return instance;
	}

	public override void enter (Stadium owner)
	{
		owner.currentStateText.text = "State: Set Formation";
		
		MonoInstance<CameraController>.instance.setCameraAtFormationView();
		MonoInstance<CameraController>.instance.setState(CameraState.NULL);
		
		GameController.showFeatureView(FeatureViewPosType.MIDDLE);
	}
	
	public override void exit (Stadium owner)
	{
		GameController.hideFeatureView();
	}
	
	public override void onMessage (Stadium owner, Telegram telegram)
	{
		// A half change hides both teams' players; they are shown again when a play is picked.
		if(telegram.message == MessageType.MSG_UI_CHANGE_HALF)
		{
			owner.redTeam.hidePlayers();
			owner.blueTeam.hidePlayers();
		}
	}
	
	public override void update (Stadium owner, float deltaTime)
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			owner.stateMachine.changeState(StadiumPauseState.getInstance());
			MonoInstance<AudioController>.instance.pauseSounds();
			MonoInstance<UIController>.instance.changeUI(owner.uiPause, UIChangeType.NULL);
		}
		else
		{
			if(owner.uiSetFormation.btRun.isClick)
			{
				// Each button's click flag is cleared as soon as it is seen, so one click causes
				// only one change.
				owner.uiSetFormation.btRun.isClick = false;
				owner.offensiveType = OffensiveType.RUN;
				// Resetting hasOnceDone makes the snap state's enter lay out the formations again
				// rather than return early.
				StadiumSnapState.hasOnceDone = false;
				
				owner.redTeam.showPlayers();
				owner.blueTeam.showPlayers();
				MonoInstance<UIController>.instance.changeUI(owner.uiSnap, UIChangeType.NULL);
				owner.stateMachine.changeState(StadiumSnapState.getInstance());
				
			}
			
			if(owner.uiSetFormation.btPass.isClick)
			{
				owner.uiSetFormation.btPass.isClick = false;
				owner.offensiveType = OffensiveType.PASS;
				StadiumSnapState.hasOnceDone = false;
				
				owner.redTeam.showPlayers();
				owner.blueTeam.showPlayers();
				MonoInstance<UIController>.instance.changeUI(owner.uiSnap, UIChangeType.NULL);
				owner.stateMachine.changeState(StadiumSnapState.getInstance());
			}
			
			if(owner.uiSetFormation.btKick.isClick)
			{
				owner.uiSetFormation.btKick.isClick = false;
				owner.offensiveType = OffensiveType.FIELD_GOAL;
				StadiumSnapState.hasOnceDone = false;
				
				owner.redTeam.showPlayers();
				owner.blueTeam.showPlayers();
				MonoInstance<UIController>.instance.changeUI(owner.uiSnap, UIChangeType.NULL);
				owner.stateMachine.changeState(StadiumSnapState.getInstance());
			}
		}
	}
}
