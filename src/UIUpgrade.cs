/*
 * Runs the skill upgrade page of the store: six rows, each with a button, a level bar, a
 * description and a price, indexed by SkillType. A click buys the next level when the coins allow,
 * then refreshes that row and the coin header. When coins are short, the click glides the store to
 * the more-coins page instead. The swiper calls enableButtons, disableButtons and isButtonActived
 * to keep drags and button presses apart.
 */
using UnityEngine;

public class UIUpgrade : MonoBehaviour, UIBase
{
    public MyButton[] btUpgradeList;
    public PropertyTextures[] propertyList;
    public MyText[] txtDescribeList;
    public MyText[] txtCoinList;
    /// <summary>
    /// Row labels by skill index, each put in front of the level text from upgrageList.
    /// </summary>
    public static string[] nameList = new string[] {"SPIN ", "JUKE ", "SPEED ", "PASS ", "PASS ", "SHOOT "};
    /// <summary>
    /// Level texts by skill, picked by the upgrade level as int. Each row has six entries, so
    /// levels must be 0 to 5.
    /// </summary>
    public static string[][] upgrageList = new string[][]{
        new string[] {"+5% ability","+10% ability","+15% ability","+20% ability","+30% ability", "Max" },
        new string[] {"+5% ability","+10% ability","+15% ability","+20% ability","+30% ability", "Max" },
        new string[] {"+5% ability","+10% ability","+15% ability","+20% ability","+30% ability", "Max" },
        new string[] {"+5% accuracy","+10% accuracy","+15% accuracy","+20% accuracy","+30% accuracy", "Max" },
        new string[] {"+5-yds distance","+10-yds distance","+15-yds distance","+20-yds distance","+25-yds distance", "Max" },
        new string[] {"+3-yds distance","+6-yds distance","+9-yds distance","+12-yds distance","+15-yds distance", "Max" }};

    // Use this for initialization
    void Start()
    {
        // Only logs, under the debug flag, when the button and bar counts are not both six.
        if (btUpgradeList.Length != propertyList.Length || btUpgradeList.Length != 6)
        {
            if (GameController.isDebugLog)
            {
                Debug.LogError("skill count should be equal with UserCenter.SKILL_TYPE_COUNT");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < btUpgradeList.Length; i++)
        {
            // Only the first clicked button is handled per frame, through the break below.
            if (btUpgradeList[i].isClick)
            {
                btUpgradeList[i].isClick = false;
                SkillType skillType = (SkillType)i;
                if(!UserCenter.isSkillFullUpgrade(skillType))
                {
                    int costCoins = UserCenter.getSkillUpgradeCoins(skillType);
                    if (GameData.coins >= costCoins)
                    {                
                        // Coins are taken before the level changes; they are written to storage
                        // only when the store hides.
                        GameData.coins -= costCoins;

                        // The new level returned here drives both the level bar and the
                        // description text.
                        UpgradeLevel level = UserCenter.upgradeSkill(skillType);
                        propertyList[i].setProperty((int)level);

                        MonoInstance<AudioController>.instance.playSound(AudioName.SKILL_UP);

                        txtDescribeList[i].setText(nameList[i] + upgrageList[i][(int)level]);
                        txtCoinList[i].setText(UserCenter.getSkillUpgradeCoins((SkillType)i).ToString());
                        if (UserCenter.isSkillFullUpgrade((SkillType)i))
						{
							txtCoinList[i].setEnable(false);
						}

                        UIHeadCoin.instance.updateCoins();
                    }
                    else
                    {                        
                        // Too few coins glides the store to the more-coins page.
                        MonoInstance<UIStoreSwiper>.instance.moveTo(UIStoreSwiper.ShowPosType.RIGHT);
                    }
                }
                break;
            }
        }
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
        // Every row is refreshed from UserCenter each time the page is shown.
        for (int i = 0; i < propertyList.Length; i++)
        {
            SkillType skillType = (SkillType)i;
            UpgradeLevel level = UserCenter.getSkillUpgradeLevel(skillType);
			propertyList[i].setProperty((int)level);
            txtDescribeList[i].setText(nameList[i] + upgrageList[i][(int)level]);
            txtCoinList[i].setText(UserCenter.getSkillUpgradeCoins((SkillType)i).ToString());
            if (UserCenter.isSkillFullUpgrade((SkillType)i))
			{
				txtCoinList[i].setEnable(false);
			}
        }
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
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
        return HeadTitleType.STORE;
    }
	
	public void enableButtons()
    {
        for(int i = 0; i < btUpgradeList.Length; i++)
        {
			btUpgradeList[i].setState(ButtonState.Normal);
        }
    }
	
	public void disableButtons()
    {
        for (int i = 0; i < btUpgradeList.Length; i++)
        {
			btUpgradeList[i].setState(ButtonState.Disable);
        }
    }

    /// <summary>
    /// True while any upgrade button is being pressed; the swiper then does not start a drag.
    /// </summary>
    public bool isButtonActived()
    {
        for (int i = 0; i < btUpgradeList.Length; i++)
        {
            if (btUpgradeList[i].state == ButtonState.Actived)
            {
                return true;
            }
        }
        return false;
    }
}
