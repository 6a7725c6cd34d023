/*
 * Pre-match upgrade screen. Each upgrade button spends coins to raise that skill's level, then
 * redraws its bar, description and next price; a shortage of coins opens the coin store instead.
 * updateModeView fills every row from UserCenter when the screen is shown. A Play click only
 * raises isTouchContinue.
 */
using UnityEngine;

public class UIPrepare : MonoInstance<UIPrepare> , UIBase 
{
	public GameObject ojUpgrade;
	
	/// <summary>
	/// Reset to false by show and set to true by the Play button.
	/// </summary>
	public bool isTouchContinue = false;
	/// <summary>
	/// Screen rect in fractions (0 to 1 on each axis) that isInContinueRect treats as excluded.
	/// </summary>
	public Rect exclusiveTouchContinueRect;

	public MyButton btPlay;
	public MyButton[] btUpgradeList;
	public PropertyTextures[] propertyList;
	public MyText[] txtDescribeUpgradeList;
	public MyText[] txtCoinList;
	
	void Update()
	{
		// Clicks are ignored while a UI transition is running.
		if ( MonoInstance<UIController>.instance.isChangingUI ){
			return;
		}
		for( int i=0; i<btUpgradeList.Length; i++ ){
			if ( btUpgradeList[i].isClick ){
				btUpgradeList[i].isClick = false;
				
				// The button index is cast straight to SkillType, so btUpgradeList and the
				// parallel lists must follow the enum's order.
				SkillType skillType = (SkillType)i;
				if ( UserCenter.isSkillFullUpgrade(skillType) ){
					// A maxed skill consumes the click without charging anything.
					break;
				}
				int coins = UserCenter.getSkillUpgradeCoins(skillType);
				if ( GameData.coins >= coins ){
					// Coins are deducted before upgradeSkill runs. For example, 500 coins and a
					// price of 300 leave 200 coins and one higher level.
					GameData.coins -= coins;
					UpgradeLevel upgradeLevel = UserCenter.upgradeSkill(skillType);
					propertyList[i].setProperty( (int)upgradeLevel );
					MonoInstance<AudioController>.instance.playSound( AudioName.SKILL_UP );
					txtDescribeUpgradeList[i].setText( 
						UIUpgrade.nameList[i] + UIUpgrade.upgrageList[i][(int)upgradeLevel] );
					
					// The price is read again after the upgrade, so the label shows the cost of
					// the next level.
					txtCoinList[i].setText( UserCenter.getSkillUpgradeCoins((SkillType)i).ToString() );
					
					if ( UserCenter.isSkillFullUpgrade((SkillType)i) ){
						txtCoinList[i].setEnable( false );
					}
					UIHeadCoin.instance.updateCoins();
				}else {
					// More Coins
					UIStoreSwiper.storeType = StoreType.MORE_COINS;
					MonoInstance<UIController>.instance.changeUI(
						MonoInstance<UIStoreCreator>.instance, UIChangeType.FADE );
				}
				// At most one upgrade click is handled per frame.
				break;
			}
			
			if ( btPlay.isClick ){
				btPlay.isClick = false;
				isTouchContinue = true;
			}
		}
	}
	
	/// <summary>
	/// The loop length comes from propertyList, so the text arrays must be at least as long.
	/// </summary>
	public void updateModeView(){
		
		ojUpgrade.SetActiveRecursively( true );
		for( int i=0; i<propertyList.Length; i++ ){
			SkillType skillType = (SkillType)i;
			UpgradeLevel upgradeLevel = UserCenter.getSkillUpgradeLevel( skillType );
			propertyList[i].setProperty( (int)upgradeLevel );

			txtDescribeUpgradeList[i].setText( 
				UIUpgrade.nameList[i] + UIUpgrade.upgrageList[i][(int)upgradeLevel] );
			
			txtCoinList[i].setText( UserCenter.getSkillUpgradeCoins((SkillType)i).ToString() );
			
			if ( UserCenter.isSkillFullUpgrade((SkillType)i) ){
				txtCoinList[i].setEnable( false );
			}
		}
	}
	
	public void show(){
		GameController.showFeatureView( FeatureViewPosType.LEFT );
		gameObject.SetActiveRecursively( true );

		isTouchContinue = false;
		updateModeView();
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
	
	/// <summary>
	/// Converts pixels to screen fractions and returns true only outside
	/// exclusiveTouchContinueRect. For example, (640, 360) on a 1280x720 screen becomes (0.5, 0.5).
	/// </summary>
	private bool isInContinueRect( Vector2 touchPos ){
		Vector2 point = new Vector2( touchPos.x / Screen.width, 
									touchPos.y / Screen.height );
		return !MathHelper.isInRect( exclusiveTouchContinueRect, point );
	}
}
