using UnityEngine;

/// <summary>
/// Match header with team logos, score, quarter, down and distance, clock and ball possession.
/// </summary>
public class UIHeadVS : UIHeadBase {
	
	
	public UIHeadType type = UIHeadType.VS_SCORE;
	
	public MyText txtTime;
		
	public GUITexture imgUserLogo;
	public GUITexture imgOpponentLogo;
	public GUITexture imgUserAttack;
	public GUITexture imgOpponentAttack;

	public MyText txtUserScore;
	public MyText txtOpponentScore;
	public MyText txtQuarter;
	public MyText txtQuarterPostfix;
	public MyText txtDown;
	public MyText txtUserAddScore;
	public MyText txtOpponentAddScore;

	public GUITexture imgUserAddScore;
	public GUITexture imgOpponentAddScore;
	public Texture[] textureAddScoreNums;

	public static UIHeadVS instance;

	//==============================================
	void Awake()
	{
		if(instance != null && GameController.isDebugLog)
		{
			Debug.LogError("UIHeadVS should be singleton!");
		}
		instance = this;
	}
	
	public void OnDestroy()
	{
		instance = null;
	}

	//==============================================	
	void configLargeScreen()
	{
		txtQuarter.guiText.anchor = TextAnchor.MiddleRight;
		txtQuarterPostfix.guiText.anchor = TextAnchor.MiddleLeft;		
		
		txtQuarter.transform.position = MathHelper.setY(txtQuarter.transform.position, 0.94f);
		txtQuarterPostfix.transform.position = MathHelper.setY(txtQuarterPostfix.transform.position, 0.94f);
	}
	
	void Start () 
	{
		// Replaces the base heights; moveHeight must be worked out again because base.Start is not
		// called.
		normalHeight =  0f;
		outHeight = 0.12f;
		moveHeight = outHeight - normalHeight;
		
		imgUserLogo.texture = MonoInstance<TeamLogo>.instance.getSmallLogo(UserCenter.getTeamName());
		imgOpponentLogo.texture = MonoInstance<TeamLogo>.instance.getSmallLogo(GameController.userOpponetTeam);
		
		// On tall screens the quarter and its suffix are moved onto one line.
		if(Screen.height > 1100)
			configLargeScreen();
	}
	
	// Update is called once per frame
	void Update () 
	{
		base.Update();
	}
	
	//==============================================
	private void onAddScoreAnimOver(int isUser)
	{
		if(isUser == 1)
		{
	    	txtUserScore.setText(Stadium.getInstance().blueTeam.score.ToString());
			imgUserAddScore.enabled = false;
		}
		else
		{
	    	txtOpponentScore.setText(Stadium.getInstance().redTeam.score.ToString());
			imgOpponentAddScore.enabled = false;
		}
		
		if(GameController.isDebugLog)
			print("onAddScoreAnimOver");
	}
	
	public void updateScore(bool isUser, int scoreAdd)
	{
		// A non-zero gain plays the pop-up animation and leaves the number to onAddScoreAnimOver;
		// zero writes the score at once.
		if(scoreAdd != 0)
		{
			if( isUser)
			{
				imgUserAddScore.enabled = true;
				imgUserAddScore.texture = getAddScoreTexture(scoreAdd);
				animation.Play("ui_headvs_user_add_score2");
			}
			else
			{
				imgOpponentAddScore.enabled = true;
				imgOpponentAddScore.texture = getAddScoreTexture(scoreAdd);
				animation.Play("ui_headvs_opponent_add_score2");
			}
		}
		else
		{
			if(isUser)
	    		txtUserScore.setText(Stadium.getInstance().blueTeam.score.ToString());
			else
	    		txtOpponentScore.setText(Stadium.getInstance().redTeam.score.ToString());
		}
	}
	
	public void updateQuarter(Clock clock)
	{
		txtQuarter.setText(clock.currenQuarter.ToString());
		txtQuarterPostfix.setText(clock.getQuarterName());
    }
	
	public void updateTime(string time)
	{
		txtTime.setText(time);
	}
	
	public void updateDown(int down, int needYard)
	{
		string downString = string.Empty;
		// Downs outside 1–4 give an empty string.
		switch (down) 
		{
		case 1:
			downString = "1st&" + needYard;
			break;
		case 2:
			downString = "2nd&" + needYard;
			break;
		case 3:
			downString = "3rd&" + needYard;
			break;
		case 4:
			downString = "4th&" + needYard;
			break;
		}
    	txtDown.setText(downString);
	}
	
	public void updateAttack(bool isUser)
	{
		if(isUser)
		{
			imgUserAttack.enabled = true;
			imgOpponentAttack.enabled = false;
		}
		else
		{
    		imgUserAttack.enabled = false;
			imgOpponentAttack.enabled = true;
		}
	}

	
	/// <summary>
	/// Only gains of 1, 2, 3 and 6 have their own image; any other value uses the first one.
	/// </summary>
	private Texture getAddScoreTexture(int scoreAdd)
	{
		int index = 0;
		switch (scoreAdd) 
		{
		case 1:
			index = 0;
			break;
		case 2:
			index = 1;
			break;
		case 3:
			index = 2;
			break;
		case 6:
			index = 3;
			break;
		}

		return textureAddScoreNums[index];
	}
}
