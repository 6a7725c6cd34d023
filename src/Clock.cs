/*
 * Tracks a four-quarter game clock as the seconds left in the current quarter and pushes time and
 * quarter changes to UIHeadVS.instance, which must exist for update, startQuarter and reset.
 * update counts down. The caller checks isQuarterOver, then calls startQuarter to move on;
 * isGameOver and isHalfOver combine the quarter number with that check.
 */
using UnityEngine;

public class Clock {
	public float totalTime;
	public int totalQuarter;
	public int currenQuarter;
	/// <summary>
	/// Seconds remaining in the current quarter, not the whole game.
	/// </summary>
	public float timeStep;

	private int currentTimeStepInt;

	/// <summary>
	/// Takes minutes for the whole game; for example, 8 minutes gives 480 s total and 120 s per
	/// quarter.
	/// </summary>
	public Clock(float totalMinites){

		totalTime = totalMinites * 60;
		totalQuarter = 4;
		timeStep = totalTime/totalQuarter;
		currenQuarter = 1;
		currentTimeStepInt = Mathf.CeilToInt(timeStep);
	}

	/// <summary>
	/// The UI is refreshed only when the whole-second ceiling changes, so about once per second.
	/// </summary>
	public void update(float deltaTime){

		if(timeStep > 0){
			timeStep -= deltaTime;
		}

		if(Mathf.CeilToInt(timeStep) != currentTimeStepInt){
			currentTimeStepInt = Mathf.CeilToInt(timeStep);
			UIHeadVS.instance.updateTime(getLeftTime());
		}
	}

	/// <summary>
	/// Takes elapsed game seconds. For example, with 480 s total and time 250, the quarter is
	/// 250/120+1 = 3 and 120 − 250%120 = 110 s are left. Clamping to totalTime−1 keeps the quarter
	/// at 4 or below.
	/// </summary>
	public void setTime(int time){
		time = Mathf.Clamp(time,0,(int)totalTime-1);

		int timeOfPerQuarter = (int)totalTime/totalQuarter;
		this.currenQuarter = time/timeOfPerQuarter + 1;
		if(currenQuarter > totalQuarter)
			currenQuarter = totalQuarter;
		this.timeStep = timeOfPerQuarter - time%timeOfPerQuarter;
		currentTimeStepInt = Mathf.RoundToInt(this.timeStep);
	}

	/// <summary>
	/// Inverse of setTime: full quarters already played plus time spent in this quarter.
	/// </summary>
	public int getCurrentTime(){
		float timeOfPerQuarter = totalTime/totalQuarter;
		return Mathf.RoundToInt((currenQuarter-1)*timeOfPerQuarter + (timeOfPerQuarter - timeStep));
	}

	/// <summary>
	/// False only in quarter 1 with the full quarter still left (within 0.01 s).
	/// </summary>
	public bool hasStart(){
		return  !(Mathf.Abs(timeStep - totalTime/totalQuarter) < 0.01f && currenQuarter == 1);
	}

	public bool isGameOver(){
		return currenQuarter >= totalQuarter && isQuarterOver();
	}
	
	/// <summary>
	/// True once quarter 2 (totalQuarter/2) has run out.
	/// </summary>
	public bool isHalfOver(){
		return currenQuarter == totalQuarter/2 && isQuarterOver();
	}
	
	public bool isQuarterOver(){
		if(timeStep <= 0)
			return true;

		return false;
	}

	public void startQuarter(){
		timeStep = totalTime/totalQuarter;
		currenQuarter ++;
		currentTimeStepInt = Mathf.CeilToInt(timeStep);
		UIHeadVS.instance.updateTime(getLeftTime());
		UIHeadVS.instance.updateQuarter(this);
	}

	public void reset(){
		currenQuarter = 1;
		timeStep = totalTime/totalQuarter;
		currentTimeStepInt = Mathf.CeilToInt(timeStep);
		UIHeadVS.instance.updateTime(getLeftTime());
		UIHeadVS.instance.updateQuarter(this);
	}

	/// <summary>
	/// Returns only the ordinal suffix for quarters 1–4 and an empty string otherwise.
	/// </summary>
	public string getQuarterName(){
		switch(currenQuarter){
		case 1:
			return "ST";
		case 2:
			return "ND";
		case 3:
			return "RD";
		case 4:
			return "TH";
			default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Seconds are not zero-padded; for example, 125.2 s left gives "2:6".
	/// </summary>
	public string getLeftTime(){
		int minuteCount = (int)(timeStep/60);
		int secondsCeil = Mathf.CeilToInt(timeStep%60);
		
		return minuteCount + ":" + secondsCeil;
	}
}
