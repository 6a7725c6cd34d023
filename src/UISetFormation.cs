/*
 * Play-selection overlay with three labelled choices. During EXTRA_POINT the labels come from
 * patDescribeList and the tactics title is turned off; otherwise they come from
 * tacticsDescribeList and the other title is off. While shown, match background audio drops to
 * 0.3, and hide restores it to 1.0.
 */
using UnityEngine;

public class UISetFormation : MonoBehaviour , UIBase
{
	public MyButtonContainer btRun;
	public MyButtonContainer btPass;
	public MyButtonContainer btKick;
	
	public GameObject ojTitleTactics;
	public GameObject ojTitlePat;
	public MyText[] txtDescribeList;
	/// <summary>
	/// Both arrays hold three labels in run, pass, kick order. txtDescribeList cannot be longer
	/// than three, or the fill loop runs past them.
	/// </summary>
	private string[] tacticsDescribeList = { "Run Attack", "Pass Attack", "Field Goal"};
	private string[] patDescribeList = { "2 point\ncoversion Run", "2 point\ncoversion Pass", "Kick extra\npoint"};
	
	void Awake()
	{
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	public void show(){
		gameObject.SetActiveRecursively( true );
		if ( Stadium.getInstance().gameStep == GameStep.EXTRA_POINT ){
			ojTitleTactics.active = false;
			for( int i=0;i<txtDescribeList.Length;i++ ){
				txtDescribeList[i].setText( patDescribeList[i] );
			}
		}else {
			ojTitlePat.active = false;
			for( int i=0; i<txtDescribeList.Length; i++ ){
				txtDescribeList[i].setText( tacticsDescribeList[i] );
			}
		}
		MonoInstance<AudioController>.instance.audioMatchBack.volume = 0.3f;
	}
	
	public void hide(){
		gameObject.SetActiveRecursively( false );
		MonoInstance<AudioController>.instance.audioMatchBack.volume = 1.0f;
	}
	
	public bool isShowing()
	{
		return gameObject.active;
	}
	
	public BackgroundType getBackgroundType()
	{
		return BackgroundType.NULL;
	}
	
	public UIHeadType getHeadType()
	{
		return UIHeadType.VS_SCORE;
	}
	
	public HeadTitleType getHeadTitleType()
	{
		if ( GameController.gameMode == GameMode.QUICK_GAME ){
			return HeadTitleType.QUICK_FIRE;
		}else {
			return HeadTitleType.CHAMPIONSHIPS;
		}
	}
	
	public void enableButtons()
	{
	}

	public void disableButtons()
	{
	}
}
