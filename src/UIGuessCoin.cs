using System;
using UnityEngine;


/// <summary>
/// Coin-toss screen: the player picks a side, the coin speeds up, spins at top speed for a random
/// time, then slows to land on a face and a result dialog appears.
/// </summary>
public class UIGuessCoin : MonoInstance<UIGuessCoin> , UIBase 
{

	public enum CoinState{STOP, ROTATING_NORMAL, ROTATING_SPEED_UP, ROTATING_SLOW_DOWN,ROTATING_HIGH_SPEED};
	public enum TwoSide {HELMET, FOOTBALL};
	
	private const float rotateNormalSpeed = 240f;
	private const float rotateHighSpeed = 1440f;
	private const float acceleration = 2400f;
	private const float deceleration = 576f;
		
	private const float rotateMinSpeed = 60;
	
	/// <summary>
	/// Spin state, angles, speed and the two picks are static so they survive this screen being
	/// hidden or destroyed and shown again.
	/// </summary>
	private static CoinState coinState;
	private float highSpeedTime;
	
	private static float totalRemainAngle;
	private static float remainAngleFlag;
	private static bool isSetRemainAngel = false;
	private static float currentSpeed;
	public Transform coin;
	
	public MyButton btHelmet;
	public MyButton btFootball;
	

	public GameObject ojDialog;
	public MyText txtGuessResult;

	public MyText txtGuessDescribe;


	public MyButton btNext;
	public MyButton btKick;
	public MyButton btReceive;

	string strGuessRight = "You won the toss!";
	string strGuessWrong = "You lost the toss.";
	string strDescribeOffensive = "Your opponent chose to kick. You will receive and attack.";
	string strDescribeDefensive = "Your opponent chose to receive. You will kick and defend.";
	private float probabilityOpponentSelectOffensive = 0.5f;


	void Start()
	{
		float scaleAll = 1;
		if(GlobalDefine.screenScale.x / GlobalDefine.screenScale.y < 1)
			scaleAll =  GlobalDefine.screenScale.x / GlobalDefine.screenScale.y;
		
		coin.localScale = new Vector3(scaleAll, scaleAll, scaleAll);
	}
		
	void Update ()
	{
		// Input and spinning are frozen while the UI controller is switching screens.
		if(MonoInstance<UIController>.instance.isChangingUI)
			return;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Adunion4Unity.Instance.ShowFullScreenAd("231");
			
			StartUIConfig.startType = StartUIType.TEAM_VS;
			MonoInstance<UIController>.instance.
				fadeToNextScene(UIController.SceneID.UI);
			
			// A finished toss is saved so a relaunch can show the same dialog; a toss still
			// spinning is not saved.
			if(GameController.gameMode != GameMode.QUICK_GAME 
				&& coinState == CoinState.STOP)
			{
				GameData.hasSavedProgress = true;
				GameData.isGuessCoinQuit = true;
				// Only "guessed right or wrong" is kept, not which faces came up; recoverState
				// rebuilds matching faces from it.
				GameData.guessCoinResult = (rotateResult == selectResult);
				GameData.isOpponentSelectOffensive = !Stadium.getInstance().guessResult;
			}
			
			return;
		}		
		
		
		switch(coinState)
		{
		case CoinState.ROTATING_NORMAL:
			coin.Rotate(Vector3.up, - currentSpeed * Time.deltaTime);
			break;
		case CoinState.ROTATING_SPEED_UP:
			// Acceleration stops one frame after passing 1440, so the speed is clamped back to it
			// here.
			if(currentSpeed > rotateHighSpeed)
			{
				currentSpeed = rotateHighSpeed;
				coinState = CoinState.ROTATING_HIGH_SPEED;
			}			
			else
				currentSpeed += acceleration * Time.deltaTime;
			coin.Rotate(Vector3.up, - currentSpeed * Time.deltaTime);
			break;
		case CoinState.ROTATING_HIGH_SPEED:
			highSpeedTime -= Time.deltaTime;
			if(highSpeedTime < 0)
			{
				coinState = CoinState.ROTATING_SLOW_DOWN;
			}						
			coin.Rotate(Vector3.up, - currentSpeed * Time.deltaTime);
			break;
		case CoinState.ROTATING_SLOW_DOWN:
			// Deceleration at 576/s continues until the speed drops below 240; only then does the
			// coin aim for a face.
			if(currentSpeed < rotateNormalSpeed)
			{
				if(!isSetRemainAngel)
				{
					isSetRemainAngel = true;
					// Degrees left until the next multiple of 180, with at least 45 so there is
					// room to slow down. E.g. y = 30 gives 30, raised to 210.
					totalRemainAngle = (360 + coin.eulerAngles.y) % 180;
					if(totalRemainAngle < 45)
								totalRemainAngle += 180;
					remainAngleFlag = totalRemainAngle;
				}
				
				// Speed falls in proportion to the angle still left, so the coin eases into the
				// stop; it is never allowed to rise and never drops below 60.
				float velocityFromAngle = remainAngleFlag / totalRemainAngle * rotateNormalSpeed;
				if(velocityFromAngle < currentSpeed)
				{
					currentSpeed = velocityFromAngle;
				}
				currentSpeed = currentSpeed < rotateMinSpeed ? rotateMinSpeed : currentSpeed;
				
				
				remainAngleFlag -= currentSpeed * Time.deltaTime;
				if(remainAngleFlag < 0)
				{
					// Speed for this last frame is cut back so the coin lands exactly on the face
					// instead of overshooting it.
					currentSpeed = (remainAngleFlag + currentSpeed * Time.deltaTime) / Time.deltaTime;
					coinState = CoinState.STOP;
					
					//计算出结果
					float rotateAngle = (coin.eulerAngles.y + 360) % 360;
					// A stopped angle strictly between 90 and 270 counts as the football side;
					// everything else is the helmet.
					if(rotateAngle > 90 && rotateAngle < 270)
						rotateResult = TwoSide.FOOTBALL;
					else
						rotateResult = TwoSide.HELMET;
					showDialog(true);
				}
			}
			else
			{
				currentSpeed -= deceleration * Time.deltaTime;
			}
			coin.Rotate(Vector3.up, - currentSpeed * Time.deltaTime);
			break;
		case CoinState.STOP:
			break;
		}
		
		// Stored every frame so show() can restore the same angle after hide or recreation.
		coinRotateAngle = coin.eulerAngles.y;
		
		if(btHelmet.isClick)
		{
			btHelmet.isClick = false;
			startGuess(TwoSide.HELMET);
		}
		if(btFootball.isClick)
		{
			btFootball.isClick = false;	
			startGuess(TwoSide.FOOTBALL);
		}
		
		
		if(btNext.isClick)
		{
			btNext.isClick = false;			
			Stadium.getInstance().isGuessOver = true;
		}
		if(btKick.isClick)
		{
			btKick.isClick = false;
			
			Stadium.getInstance().guessResult = false;
			Stadium.getInstance().isGuessOver = true;
		}
		if(btReceive.isClick)
		{
			btReceive.isClick = false;	
			
			Stadium.getInstance().guessResult = true;
			Stadium.getInstance().isGuessOver = true;
		}
	}
	
	private void startGuess(TwoSide _select)
	{
		selectResult = _select;

		coinState = CoinState.ROTATING_SPEED_UP;
		// Random time at full speed, so the stopping angle, and so the result, cannot be predicted
		// from the press.
		highSpeedTime = UnityEngine.Random.Range(0.5f, 1.25f);
		isSetRemainAngel = false;

		btHelmet.gameObject.active = false;	
		btFootball.gameObject.active = false;			
	}
	
	public void show()
	{
		Debug.Log("+++ UIGuessCoin.show()");
		gameObject.SetActiveRecursively(true);
		
		// Restores the last angle; reset() picks a random one for a new game.
		coin.eulerAngles = MathHelper.setY(coin.eulerAngles, coinRotateAngle);
		
		// Recovery after a quit: the dialog is rebuilt from the saved result instead of spinning
		// again.
		if(GameData.hasSavedProgress && GameData.isGuessCoinQuit)
		{
			coinState = CoinState.STOP;
			recoverState();
			GameData.hasSavedProgress = false;
		}
		else
		{
			// Normal spin waits for a pick; stopped shows the result without a new opponent roll;
			// any other state is mid-toss with the buttons hidden.
			if(coinState == CoinState.ROTATING_NORMAL)
				ojDialog.SetActiveRecursively(false);
			else if (coinState == CoinState.STOP)
			{
				showDialog(false);			
				btHelmet.gameObject.active = false;	
				btFootball.gameObject.active = false;
			}
			else
			{
				ojDialog.SetActiveRecursively(false);						
				btHelmet.gameObject.active = false;	
				btFootball.gameObject.active = false;
			}
		}
	}
	
	private void recoverState()
	{
		btHelmet.gameObject.active = false;
		btFootball.gameObject.active = false;
		ojDialog.SetActiveRecursively(true);
		if(GameData.guessCoinResult)
		{
			btNext.gameObject.active = false;
			txtGuessDescribe.gameObject.SetActiveRecursively(false);
			txtGuessResult.setText(strGuessRight);
			// Both picks are set to the same value (index 1) so later equality checks read the
			// guess as right.
			int tempInt = 1;
			selectResult = (TwoSide)tempInt;
			rotateResult = (TwoSide)tempInt;
		}
		else
		{
			// Unequal picks mark a wrong guess; the saved opponent choice decides kick or receive.
			rotateResult = TwoSide.FOOTBALL;
			selectResult = TwoSide.HELMET;
			btKick.gameObject.active = false;
			btReceive.gameObject.active = false;
			txtGuessResult.setText(strGuessWrong);
			if(GameData.isOpponentSelectOffensive)
			{
				txtGuessDescribe.setText(strDescribeDefensive);
				Stadium.getInstance().guessResult = false;
			}
			else
			{
				txtGuessDescribe.setText(strDescribeOffensive);
				Stadium.getInstance().guessResult = true;
			}
		}
	}
	
	/// <summary>
	/// Right guess: the player gets kick and receive. Wrong guess: only Next, and the opponent's
	/// choice is rolled only when willSelectResult is true, so restoring the dialog keeps the
	/// earlier outcome.
	/// </summary>
	private void showDialog(bool willSelectResult)
	{
		ojDialog.SetActiveRecursively(true);		

		if(rotateResult == selectResult)
		{
			btNext.gameObject.active = false;
			txtGuessDescribe.gameObject.SetActiveRecursively(false);
			txtGuessResult.setText(strGuessRight);
		}
		else
		{
			btKick.gameObject.active = false;
			btReceive.gameObject.active = false;
			txtGuessResult.setText(strGuessWrong);
			if(willSelectResult)
			{
			// The opponent takes offence with probabilityOpponentSelectOffensive, leaving defence
			// to the player.
			if(MathHelper.isProbabilityTrue(probabilityOpponentSelectOffensive))
			{
				txtGuessDescribe.setText(strDescribeDefensive);
				Stadium.getInstance().guessResult = false;
			}
			else
			{
				txtGuessDescribe.setText(strDescribeOffensive);
				Stadium.getInstance().guessResult = true;
			}
			}
		}
	}
	
	void OnDestroy()
	{
		base.OnDestroy();
	}
	
	
	private static TwoSide selectResult;				//用户选择正反
	private static TwoSide rotateResult;				//硬币旋转结果
	private static float coinRotateAngle = 0;

	/// <summary>
	/// Puts the coin back into its idle slow spin at 240 deg/s for a new toss, starting from a
	/// random angle.
	/// </summary>
	public static void reset()
	{
		coinState = CoinState.ROTATING_NORMAL;
		currentSpeed = 240;
		coinRotateAngle = UnityEngine.Random.Range(0, 360);		
	}
	
	public void hide()
	{
		this.gameObject.SetActiveRecursively(false);
		coinRotateAngle = coin.eulerAngles.y;
	}
	
	public bool isShowing()
	{
		return gameObject.active;
	}
	
	public BackgroundType getBackgroundType()
	{
		return BackgroundType.STADIUM;
	}
	
	public UIHeadType getHeadType()
	{
		return UIHeadType.COIN;
	}
	public HeadTitleType getHeadTitleType()
	{
		if(GameController.gameMode == GameMode.QUICK_GAME)
			return HeadTitleType.QUICK_FIRE;
		else 
			return HeadTitleType.CHAMPIONSHIPS;
	}
	
	public void enableButtons()
	{
		btHelmet.setState(ButtonState.Normal);
		btFootball.setState(ButtonState.Normal);	
	}

	public void disableButtons()
	{
		btHelmet.setState(ButtonState.Disable);
		btFootball.setState(ButtonState.Disable);
	}
}
