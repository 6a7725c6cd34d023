/*
 * Shows the pause overlay during a match: showing it plays an ad, turns the header timer red,
 * fills both teams' yardage, first-down counts and logos, and outside quick games removes Restart
 * and moves Resume and Menu to the championship positions. Hiding restores the white timer.
 */
using UnityEngine;

public class UIPause : MonoBehaviour, UIBase {

	public MyButton btResume;
	public MyButton btRestart;
	public MyButton btMenu;
	
	public UIHeadVS uiHeadVS;
	public MyText txtTotalYards_user;
	public MyText txtPassYards_user;
	public MyText txtRushYards_user;
	public MyText txt1stCount_user;
	public MyText txtTotalYards_opponent;
	public MyText txtPassYards_opponent;
	public MyText txtRushYards_opponent;
	public MyText txt1stCount_opponent;
	
	public GUITexture imgLogo_user;
	public GUITexture imgLogo_opponent;
	
	public Vector3 posResume_QuickGame;
	public Vector3 posMenu_QuickGame;
	
	public Vector3 posResume_Championships;
	public Vector3 posMenu_Championships;
	public void show()
	{
		Adunion4Unity.Instance.ShowFullScreenAd("28");
          Debug.Log("+++ UIPause.show()"); 
       
		gameObject.SetActiveRecursively(true);
		uiHeadVS.txtTime.setColor(Color.red);
		updateDatas();
		
		imgLogo_user.texture = MonoInstance<TeamLogo>.instance.getLogo(UserCenter.getTeamName());
		imgLogo_opponent.texture = MonoInstance<TeamLogo>.instance.getLogo(GameController.userOpponetTeam);
		// Restart is offered only in quick games; otherwise the remaining two buttons take the
		// championship layout.
		if(GameController.gameMode != GameMode.QUICK_GAME)
		{
			btRestart.gameObject.active = false;
			btResume.transform.position = posResume_Championships;
			btMenu.transform.position = posMenu_Championships;
		}
	}
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
		uiHeadVS.txtTime.setColor(Color.white);
	}
	public bool isShowing()
	{
		return gameObject.active;	
	}
	public BackgroundType getBackgroundType()
	{
		return BackgroundType.HALF_BLACK;	
	}
	public UIHeadType getHeadType()
	{
		return UIHeadType.VS_SCORE;	
	}
	public HeadTitleType getHeadTitleType()
	{
		// Title follows the mode: quick game, otherwise championships.
		if(GameController.gameMode == GameMode.QUICK_GAME)
			return HeadTitleType.QUICK_FIRE;
		return HeadTitleType.CHAMPIONSHIPS;
	}
	
	public void enableButtons()
	{
		
	}
	public void disableButtons()
	{
		
	}
	private void updateDatas()
	{
		// The blue team is shown as the user's side and the red team as the opponent.
		Team userTeam = Stadium.getInstance().blueTeam;
		txtPassYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(userTeam.passMeters )).ToString());
		txtRushYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(userTeam.runMeters)).ToString());
		// Total converts and rounds the summed meters once, so pass 10.4 and run 10.4 yards
		// display as 10, 10 and 21.
		txtTotalYards_user.setText(Mathf.RoundToInt(MathHelper.meter2yard(userTeam.runMeters + userTeam.passMeters )).ToString());
		txt1stCount_user.setText(Mathf.RoundToInt(userTeam.firstDownCount).ToString() );
		
		Team opponentTeam = Stadium.getInstance().redTeam;
		txtPassYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(opponentTeam.passMeters )).ToString());
		txtRushYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(opponentTeam.runMeters)) .ToString());
		txtTotalYards_opponent.setText(Mathf.RoundToInt(MathHelper.meter2yard(opponentTeam.runMeters + opponentTeam.passMeters)).ToString() );
		txt1stCount_opponent.setText(Mathf.RoundToInt(opponentTeam.firstDownCount).ToString() );
	}
	
	void OnApplicationPause(bool pause)
	{
		// Unity calls this when the application's pause state changes.
		MonoInstance<AudioController>.instance.pauseSounds();
	}
}
