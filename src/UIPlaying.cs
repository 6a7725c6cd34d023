/*
 * Runs the in-match control overlay. Each frame it plays a trumpet at random intervals, and in
 * demo mode it lets the pause button or Space restart the play. refreshOperation reads the
 * stadium's game step, attacking side and offensive type to choose an OperationType.
 * changeOperation turns that type into which action buttons are active and which are dimmed. show
 * resets every button to Normal and then reapplies the stored type, so the per-type dimming wins.
 * A focus change forces the stadium into its pause state.
 */
using UnityEngine;

public class UIPlaying : MonoInstance<UIPlaying> , UIBase
{
	/// <summary>
	/// Control sets: NULL hides the whole overlay, PASS allows only the jukes, RUN_OFFENSIVE allows
	/// the jukes, spins and speed-up, and RUN_DEFENSIVE allows only speed-up and tackle.
	/// </summary>
	public enum OperationType {
		NULL,
		RUN_OFFENSIVE,
		RUN_DEFENSIVE,
		PASS,
	}

	/// <summary>
	/// setButtonState draws enabled buttons at 0.5 alpha and disabled ones at 0.2, so a disabled
	/// button is faded but still visible.
	/// </summary>
	public const float ENABLE_ALPHA = 0.5f;
	public const float DISABLE_ALPHA = 0.2f;
	public MyButton btSlowMotion;
	public MyButton btPause;
	public MyButton btJukeLeft;
	public MyButton btJukeRight;
	public MyButton btSpinLeft;
	public MyButton btSpinRight;
	public MyButton btSpeedUp;
	public MyButton btTackle;
	/// <summary>
	/// Parent of the action buttons. changeOperation deactivates it, with all its children, for
	/// NULL and reactivates it for every other type.
	/// </summary>
	public GameObject ojOperation;
	
	public Vector3 posRunJukeLeft;
	public Vector3 posRunJukeRight;
	public Vector3 posPassJukeLeft;
	public Vector3 posPassJukeRight;
	/// <summary>
	/// Last type computed by refreshOperation. show reapplies this stored value instead of
	/// recomputing it.
	/// </summary>
	public OperationType operationType;

	/// <summary>
	/// The first period is 5, and the period is re-rolled after each trumpet.
	/// </summary>
	private Regulator timeRegulator = new Regulator( 5 );
	
	void Update() {
		// Raised again on every frame this overlay updates.
		UIGameOver.shouldShowAdss = true;

		if( timeRegulator.isReady(Time.deltaTime) ) {
			// The integer overload of Random.Range excludes its upper bound, so the next period is
			// 5 to 9.
			timeRegulator.setTimePeriod( Random.Range(5,10) );
			MonoInstance<AudioController>.instance.playSound( AudioName.TRUMPET );
		}
		
		// Demo restart: reset every player, clear the tackler count, close the end camera and
		// rebuild the red team's first wave.
		if ( GameController.isDemo ){
			if ( btPause.isClick || Input.GetKeyDown(KeyCode.Space) ){
				// The click flag is cleared by hand so that one click restarts only once.
				btPause.isClick = false;
				
				foreach( Player player in Stadium.getInstance().blueTeam.players ){
					player.reset_2();
				}
				
				foreach( Player player in Stadium.getInstance().redTeam.players ){
					player.reset_2();
				}
				
				TackleRole.tacklerCount = 0;
				MonoInstance<CameraController>.instance.closeEndCamera();
				
				// Every red player is switched off first, then only the indices in waveList[0] are
				// switched back on. For example, a first wave of {2, 5} leaves only players 2 and
				// 5 active.
				Team team = Stadium.getInstance().redTeam;
				team.waveIndex = 0;
				team.isCompleteWave = false;
				for( int i=0;i<team.players.Length;i++ ){
					team.players[i].isActive = false;
				}
				foreach( int index in team.waveList[team.waveIndex] ){
					team.players[index].isActive = true;
				}
			}
		}
		
	}
	
	public void show(){
		gameObject.SetActiveRecursively( true );
		// The slow-motion button is hidden unless that item is both equipped and owned.
		if ( !GameItem.isItemEquiped(GameItem.Type.SLOW_MOTION) 
			||!GameItem.hasItem(GameItem.Type.SLOW_MOTION) ) {
				btSlowMotion.gameObject.active = false;
		}
		MonoInstance<AudioController>.instance.playSound( AudioName.MATCH_BACK );
		// enableButtons sets every button to Normal before changeOperation runs, so the per-type
		// disables applied next are not overwritten.
		enableButtons();
		changeOperation( operationType );
	}
	
	/// <summary>
	/// Maps game step, attacking side and offensive type to a control set. During a kick-off or an
	/// interception only the side matters; otherwise a team that can pass gets PASS, and a field
	/// goal hides the controls for either side.
	/// </summary>
	public void refreshOperation(){
		GameStep gameStep = Stadium.getInstance().gameStep;
		OffensiveType offensiveType = Stadium.getInstance().offensiveType;
		bool isBlueOffensive = Stadium.getInstance().blueTeam.isOffensive;
		if ( gameStep == GameStep.KICK_OFF 
			|| gameStep == GameStep.INTERCEPTION ){
			if ( isBlueOffensive ){
				operationType = OperationType.RUN_OFFENSIVE;
			}else {
				operationType = OperationType.RUN_DEFENSIVE;
			}
		}else {
			// canPass is tested before the field-goal check. A blue team that can pass therefore
			// gets PASS even when the offensive type is FIELD_GOAL.
			if ( isBlueOffensive ) {
				if ( Stadium.getInstance().currentCtrlTeam.canPass ){
					operationType = OperationType.PASS;
				}else {
					if ( offensiveType == OffensiveType.FIELD_GOAL ){
						operationType = OperationType.NULL;
					}else {
						operationType = OperationType.RUN_OFFENSIVE;
					}
				}
			}else {
				if( offensiveType == OffensiveType.FIELD_GOAL ){
					operationType = OperationType.NULL;
				}else {
					operationType = OperationType.RUN_DEFENSIVE;
				}
			}
		}
		changeOperation( operationType );
	}

	/// <summary>
	/// Pairs an alpha with a button state. The button stays visible in both cases and is only
	/// dimmed and switched to Disable.
	/// </summary>
	public static void setButtonState( MyButton button, bool isEnable ){
		if ( isEnable ){
			button.setAlpha( ENABLE_ALPHA );
			button.setState( ButtonState.Normal );
		}else {
			button.setAlpha( DISABLE_ALPHA );
			button.setState( ButtonState.Disable );
		}
	}
	
	private void changeOperation( OperationType operationType ){
		// NULL only hides the container and leaves the button states as they were. Every other
		// case sets all six action buttons, so none keeps a state from the previous type.
		switch( operationType ){
		case OperationType.NULL:
			ojOperation.SetActiveRecursively( false );
			break;
		case OperationType.PASS:{
				ojOperation.SetActiveRecursively( true );
				setButtonState( btJukeLeft, true );
				setButtonState( btJukeRight, true );
				setButtonState( btSpinLeft, false );
				setButtonState( btSpinRight, false );
				setButtonState( btSpeedUp, false );
				setButtonState( btTackle, false );
			}break;
		case OperationType.RUN_OFFENSIVE:{
				ojOperation.SetActiveRecursively( true );
				setButtonState( btJukeLeft, true );
				setButtonState( btJukeRight, true );
				setButtonState( btSpinLeft, true );
				setButtonState( btSpinRight, true );
				setButtonState( btSpeedUp, true );
				setButtonState( btTackle, false );
			}break;
		case OperationType.RUN_DEFENSIVE:{
				ojOperation.SetActiveRecursively( true );
				setButtonState( btJukeLeft, false );
				setButtonState( btJukeRight, false );
				setButtonState( btSpinLeft, false );
				setButtonState( btSpinRight, false );
				setButtonState( btSpeedUp, true );
				setButtonState( btTackle, true );
			}break;
		}
	}
	
	public void hide(){
		MonoInstance<OperationHint>.instance.stopHint( OperationHintType.TACKLE );
		MonoInstance<OperationHint>.instance.stopHint( OperationHintType.JUKE );
		MonoInstance<OperationHint>.instance.stopHint( OperationHintType.SPIN );
		// Besides deactivating the object, the action buttons are collapsed to zero scale.
		btTackle.transform.localScale = Vector3.zero;
		btJukeLeft.transform.localScale = Vector3.zero;
		btJukeRight.transform.localScale = Vector3.zero;
		btSpinLeft.transform.localScale = Vector3.zero;
		btSpinRight.transform.localScale = Vector3.zero;
		MonoInstance<OperationHint>.instance.stopHint( OperationHintType.STEER );
		
		gameObject.SetActiveRecursively( false );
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
	
	/// <summary>
	/// Quick game gets the QUICK_FIRE title; every other mode gets CHAMPIONSHIPS.
	/// </summary>
	public HeadTitleType getHeadTitleType()
	{
		if ( GameController.gameMode == GameMode.QUICK_GAME ){
			return HeadTitleType.QUICK_FIRE;
		}else {
			return HeadTitleType.CHAMPIONSHIPS;
		}
	}
	
	/// <summary>
	/// Changes only the state and leaves alpha untouched. This includes pause and slow motion,
	/// which changeOperation never sets.
	/// </summary>
	public void enableButtons()
	{
		btPause.setState( ButtonState.Normal );
		btSlowMotion.setState( ButtonState.Normal );
		btJukeLeft.setState( ButtonState.Normal );
		btJukeRight.setState( ButtonState.Normal );
		btSpinLeft.setState( ButtonState.Normal );
		btSpinRight.setState( ButtonState.Normal );
		btSpeedUp.setState( ButtonState.Normal );
		btTackle.setState( ButtonState.Normal );		
	}

	/// <summary>
	/// Mirror of enableButtons: every button goes to Disable and alpha is unchanged.
	/// </summary>
	public void disableButtons()
	{
		btPause.setState( ButtonState.Disable );
		btSlowMotion.setState( ButtonState.Disable );
		btJukeLeft.setState( ButtonState.Disable );
		btJukeRight.setState( ButtonState.Disable );
		btSpinLeft.setState( ButtonState.Disable );
		btSpinRight.setState( ButtonState.Disable );
		btSpeedUp.setState( ButtonState.Disable );
		btTackle.setState( ButtonState.Disable );		
	}
	
	/// <summary>
	/// Clears the held flag on the jukes, spins and tackle; speed-up keeps its flag.
	/// </summary>
	public void refreshButtonsState(){
		btJukeLeft.isPress = false;
		btJukeRight.isPress = false;
		btSpinLeft.isPress = false;
		btSpinRight.isPress = false;
		btTackle.isPress = false;
	}
	
	public bool hasAppPauseFirstBack = false;
	/// <summary>
	/// The focus argument is not checked, so this runs on both gain and loss. If the stadium is not
	/// already paused, it enters the pause state, switches to uiPause with UIChangeType.NULL and
	/// pauses audio.
	/// </summary>
	void OnApplicationFocus(bool focus){
		if ( !Stadium.getInstance().stateMachine.isInState(StadiumPauseState.getInstance()) ){
			Stadium.getInstance().stateMachine.changeState( StadiumPauseState.getInstance() );
			MonoInstance<UIController>.instance.changeUI( Stadium.getInstance().uiPause, UIChangeType.NULL );
			MonoInstance<AudioController>.instance.pauseSounds();
		}
	}
	

}
