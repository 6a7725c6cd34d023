/*
 * Team picker. A scrolling list of 16 logos selects the team, its skin material and its name
 * image, and a horizontal drag inside relativeInputRect spins the player model. The first pick is
 * saved at once and leads to the main menu. Choosing a different team later opens a dialog whose
 * OK saves the team and restarts the championships. Every fourth selection schedules an unload of
 * unused assets on a later frame.
 */
using UnityEngine;

public class UISelectTeam : MonoInstance<UISelectTeam> 
	,UIListEventBase, UIBase 
{
	/// <summary>
	/// STOP waits for a press inside relativeInputRect; HAND_HOLD turns horizontal drag into
	/// rotation until release.
	/// </summary>
	public enum RotateState {
		STOP,
		HAND_HOLD,
	}
	public RotateState rotateState = RotateState.STOP;
	
	public MyButton btConfirm;
	public MyButton btBack;
	
	public Transform player;

	public Rect relativeInputRect;
	private Vector2 prePos;
	/// <summary>
	/// Degrees of yaw per full screen width of drag. For example, 360 turns a half-width drag into
	/// 180 degrees.
	/// </summary>
	public float rotateSpeed;
	
	public UIAlignList alignList;
	public Vector3 itemStandardPos;
	public GameObject ojItemTemplate;
	public GUITexture imgTeamName;
	public SkinnedMeshRenderer skinRender;
	/// <summary>
	/// Resource paths indexed by team index, loaded when the list settles on that team.
	/// </summary>
	public string[] skinMatNames;
	public TeamName choosedTeam;
	
	
	public GameObject ojDialog;
	public GameObject ojIsChangeTeam;
	public GameObject ojWelcome;
	
	public MyButton btOk_Welcome;
	public MyText txtDialogDescribe_Welcome;
	private string strDescribe_Welcome = "Pick your team now!\n\nOnce you pick a team you are stuck with it\n(unless you start a new career).";
	
	public MyButton btOK_ChangeTeam;
	public MyButton btCancle_ChangeTeam;
	public MyText txtDialogDescribe_ChangeTeam;
	private string strDescribe_ChangeTeam = "Change your team?\n\nPlease remember that you will lose all your progress in Career Mode.\n\nGood Luck!";
	
	public bool isShowDialog = false;
	
	/// <summary>
	/// addTeams runs from both Start and show; this flag keeps the 16 items from being added twice.
	/// </summary>
	private bool hasAddTeams = false;
	
	void Start()
	{
		addTeams();
	}
	
	private void addTeams()
	{
		if( hasAddTeams ) {
			return;
		}
		alignList.registerEventListener(this);
		// Indices 0 to 15 are cast to TeamName to fetch each logo. postAddItems is called only
		// after all items exist.
		for( int i=0; i<16; i++ ){
			GameObject ojItem = GameObject.Instantiate( ojItemTemplate ) as GameObject;
			ojItem.transform.position = itemStandardPos;
			ojItem.guiTexture.texture = MonoInstance<TeamLogo>.instance.getLogo( (TeamName)i );
			ojItem.GetComponent<UIHideSwitcher>().renderCamera = alignList.renderCamera;
			alignList.addItem( ojItem.GetComponent<UIAlignListItem>() );
		}
		alignList.postAddItems();
		hasAddTeams = true;
	}

	void Update ()
	{
		// Nothing runs until the fake loading wait ends. The first frame after that hides the
		// loading and feature screens and starts the menu music. It also shows the small
		// full-screen view once, guarded by a static flag.
		if ( !GameController.hasWaitFakeLoadingOver ){
			return;
		}
		if ( GameController.isShowingFakeLoading ){
			GameController.isShowingFakeLoading = false;
			GameController.disableFakeLoading();
			GameController.disableFeatureScreen();
			MonoInstance<AudioController>.instance.playSound( AudioName.MENU );
			
			if( !GameController.hasEnterShowFullScreenSmall ) {
				GameController.hasEnterShowFullScreenSmall = true;
				GameController.showFullScreenSmall();
			}
		}
		
		if ( MonoInstance<UIController>.instance.isChangingUI ){
			return;
		}
		
		// Escape while the small view is up shows a full-screen ad, closes the view and consumes
		// the key for this frame.
		if( Input.GetKeyDown( KeyCode.Escape) && GameController.isFullScreenSmallShowing() ) {
			Adunion4Unity.Instance.ShowFullScreenAd( "141" );
			GameController.hideFullScreenSmall();
			return;
		}
		
		// While a dialog is open, only its buttons are read, and the return skips confirm, back
		// and rotation.
		if( isShowDialog ) {
			if ( btOk_Welcome.isClick ){
				btOk_Welcome.isClick = false;
				hideDialog();
			}
			
			if ( btOK_ChangeTeam.isClick ){
				btOK_ChangeTeam.isClick = false;
				hideDialog();
				// Confirmed change: store and save the team, clear saved progress, start new
				// championships, mark the championship screen dirty if it exists, then return to
				// the previous UI.
				UserCenter.setTeamName( choosedTeam );
				GameData.saveUserTeam();
				GameData.saveData();
				GameData.hasSavedProgress = false;
				ChampionshipsController.startNewChampionships();
				if ( MonoInstance<UIChampionships>.instance != null ){
					MonoInstance<UIChampionships>.instance.isDataDirt = true;
				}
				MonoInstance<UIController>.instance.backToPreUI();
			}
			if ( btCancle_ChangeTeam.isClick ){
				btCancle_ChangeTeam.isClick = false;
				hideDialog();
			}
			return;
		}

		if( GameData.hasSelectTeam && Input.GetKeyDown( KeyCode.Escape) ) {
			Adunion4Unity.Instance.ShowFullScreenAd( "141" );
			// Marking the creator for destruction makes its hide tear this screen down during the
			// change.
			MonoInstance<UISelectTeamCreator>.instance.creator.willDestroy = true;
			// Back to Setting
			MonoInstance<UIController>.instance.changeUI( 
				MonoInstance<UISettingCreator>.instance, UIChangeType.FADE );
			return;
		}

		
		if ( btConfirm.isClick ){
			btConfirm.isClick = false;

			// First pick: save the team and the selected flag and go to the main menu. Later, only
			// a different team opens the change dialog; confirming the current team does nothing.
			if ( !GameData.hasSelectTeam ){
				GameData.hasSelectTeam = true;
				UserCenter.setTeamName( choosedTeam );
				MonoInstance<UISelectTeamCreator>.instance.creator.willDestroy = true;
				MonoInstance<UIController>.instance.changeUI( 
					MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE );
				GameData.saveUserTeam();
				GameData.saveHasSelectTeam();
				GameData.saveData();
			}else {
				if ( choosedTeam != UserCenter.getTeamName() ){
					showDialog( false );
				}
			}
		}
		
		if ( btBack.isClick ){
			Debug.Log( "+++ 141 UISelectTeam back to Setting" );
			Adunion4Unity.Instance.ShowFullScreenAd( "141" );
			btBack.isClick = false;
			MonoInstance<UISelectTeamCreator>.instance.creator.willDestroy = true;
			MonoInstance<UIController>.instance.changeUI( 
				MonoInstance<UISettingCreator>.instance, UIChangeType.FADE );
		}
		
		switch( rotateState ){
		case RotateState.STOP:
			// Android reads touch 0; other platforms read the left mouse button.
			if ( Application.platform == RuntimePlatform.Android ){
				if ( Input.touchCount > 0 ){
					if ( Input.GetTouch(0).phase == TouchPhase.Began ){
						Vector2 touch = Input.GetTouch(0).position;
						if ( isInInputRect( touch ) ){
							setState( RotateState.HAND_HOLD );
						}
					}
				}
			}else {
				if ( Input.GetMouseButtonDown(0) ){
					Vector2 touchPos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
					if ( isInInputRect( touchPos ) ){
						setState( RotateState.HAND_HOLD );
					}
				}
			}
			break;
		case RotateState.HAND_HOLD:
			if ( Application.platform == RuntimePlatform.Android ){
				if ( Input.touchCount > 0 ){
					if ( Input.GetTouch(0).phase == TouchPhase.Moved ){
						Vector2 pos = Input.GetTouch(0).position;
						Vector2 deltaPos = pos - prePos;
						prePos = pos;
						// The x delta as a fraction of screen width. For example, 96 px on a
						// 1920-wide screen gives 0.05, which is then scaled by rotateSpeed.
						float degree = deltaPos.x / Screen.width; 
						rotatePlayer( degree );
					}else if ( Input.GetTouch(0).phase == TouchPhase.Canceled
							|| Input.GetTouch(0).phase == TouchPhase.Ended ){
						setState( RotateState.STOP );
					}
				}
			}else {
				if ( Input.GetMouseButton(0) ){
					Vector2 pos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
					Vector2 deltaPos = pos - prePos;
					prePos = pos;
					float degree = deltaPos.x / Screen.width;
					rotatePlayer( degree );
				}else if ( Input.GetMouseButtonUp(0) ){
					setState( RotateState.STOP );
				}
			}
			break;
		}
		
		// Time.time is constant within a frame, so the unload waits until a frame after the one
		// that set willClear.
		if ( willClear && Mathf.Abs( time - Time.time ) > 0.001f ){
			willClear = false;
			Resources.UnloadUnusedAssets();
		}
	}
	
	private void setState( RotateState newState ){
		// Re-entering the current state is ignored, so prePos is reset only on a real transition.
		if ( rotateState == newState ){
			return;
		}
		
		rotateState = newState;
		
		onStateEnter( newState );
	}
	
	private void onStateEnter( RotateState newState ){
		switch( newState ){
		case RotateState.STOP:
			break;
		case RotateState.HAND_HOLD:
			// prePos is seeded at the press point so the first drag delta is measured from there,
			// not from an old position.
			if ( Application.platform == RuntimePlatform.Android ){
				if ( Input.touchCount > 0 ){
					prePos = Input.GetTouch(0).position;
				}
			}else {
				prePos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
			}
			break;
		}
	}
	
	private void rotatePlayer( float deltaPos ){
		// Only yaw changes, and the delta is subtracted, so a rightward drag lowers the y angle.
		player.eulerAngles = 
			new Vector3( 0, player.eulerAngles.y - deltaPos * rotateSpeed, 0 );
	}
	

	public void show(){
		GameController.hideFeatureView();

		gameObject.SetActiveRecursively( true );
		// Each show turns the model back to face 180 degrees.
		player.eulerAngles = new Vector3( 0, 180.0f, 0 );
		addTeams();
		if ( !GameData.hasSelectTeam ){
			btBack.gameObject.active = false;
			// With no team yet, Back is hidden and the list starts on a random team (the integer
			// Random.Range gives 0 to 15).
			alignList.setItemToCenter( Random.Range(0, 16) );
			showDialog( true );
		}else {
			alignList.setItemToCenter( (int)UserCenter.getTeamName() );
			hideDialog();
		}
	}
	
	public void showDialog( bool isWelcome ){
		// Each variant deactivates the other variant's panel. Input is then blocked on the list,
		// this screen's buttons and the coin header until hideDialog.
		ojDialog.SetActiveRecursively( true );
		if ( isWelcome ){
			ojIsChangeTeam.SetActiveRecursively( false );
			txtDialogDescribe_Welcome.setText( strDescribe_Welcome );
		}else {
			ojWelcome.SetActiveRecursively( false );
			txtDialogDescribe_ChangeTeam.setText( strDescribe_ChangeTeam );
		}
		isShowDialog = true;
		alignList.isIgnoreInput = true;
		ignoreInput();
		UIHeadCoin.instance.ignoreInput();
	}
	
	public void hideDialog(){
		// Reverses the input blocking done by showDialog.
		ojDialog.SetActiveRecursively( false );
		isShowDialog = false;
		alignList.isIgnoreInput = false;
		accepetInput();
		UIHeadCoin.instance.acceptInput();
	}
	
	public void hide(){
		gameObject.SetActiveRecursively( false );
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
		return HeadTitleType.SETTING;
	}
	
	public void enableButtons()
	{
	}

	public void disableButtons()
	{
	}
	
	public void ignoreInput(){
		btConfirm.isIgnoreInput = true;
		btBack.isIgnoreInput = true;
	}
	
	public void accepetInput(){
		btConfirm.isIgnoreInput = false;
		btBack.isIgnoreInput = false;
	}
	
	private bool isInInputRect( Vector2 touchPos ){
		Vector2 point = new Vector2( touchPos.x / Screen.width, 
									touchPos.y / Screen.height );
		return MathHelper.isInRect( relativeInputRect, point );
	}
	
	// UIListEventBase
	public void onListEndMove( int index )
	{
		// The list has settled on a team: set the name image and choosedTeam, restore the name's
		// alpha to 0.5 and load the team's skin material.
		imgTeamName.texture = MonoInstance<TeamLogo>.instance.getName( (TeamName)index );
		choosedTeam = (TeamName)index;
		imgTeamName.color = new Color( imgTeamName.color.r, 
										imgTeamName.color.g, 
										imgTeamName.color.b, 0.5f );
		
		Material material = 
			Resources.Load( skinMatNames[index] ) as Material;
		skinRender.material = material;
		
		// The counter passes 3 on the fourth switch, resets and arms the delayed unload with the
		// current time.
		countSwitchCloth++;
		if( countSwitchCloth > 3 ) {
			countSwitchCloth = 0;
			willClear = true;
			time = Time.time;
		}
	}
	
	private bool willClear = false;
	private float time = 0;
	private int countSwitchCloth = 0;
	public void onListStartMove()
	{
		// The name image is dimmed to 0.1 alpha while the list moves.
		imgTeamName.color = new Color( imgTeamName.color.r, 
										imgTeamName.color.g, 
										imgTeamName.color.b, 0.1f );
	}
	
	public void onListMoveChangeCenter( int preIndex, int curIndex )
	{
		
	}
}
