/*
 * Runs the item store. Each frame it checks the buy buttons, spending coins for one item or
 * swiping the store to its right page when coins are short, and the equip buttons, which toggle an
 * item's equipped state. Button and text arrays are indexed by GameItem.Type, so element i must
 * match enum value i. show fills amounts, descriptions and costs. A full-screen ad is shown on
 * show and again whenever the object is disabled.
 */
using UnityEngine;

/// <summary>
/// 商品详情
/// </summary>
public class UIStore : MonoBehaviour, UIBase
{
    public MyText[] txtItemCountList;
    public MyButton[] btBuyList;
    public MyText[] txtDescribeList;
    public MyText[] txtCoinList;
    public Texture imgEquip;
    public Texture imgEquiped;
    public MyButton[] btEquipList;

    private void Start()
    {
    }

    private void Update()
    {
        for (int i = 0; i < btBuyList.Length; i++)
        {
            if (btBuyList[i].isClick)
            {
                btBuyList[i].isClick = false;
                // The array index doubles as the item type, so button order must follow the enum.
                GameItem.Type itemType = (GameItem.Type)i;
                int cost = GameItem.getItemCost(itemType);
                // Buys only if coins cover the cost; with 100 coins and a cost of 30, 70 remain.
                if (GameData.coins >= cost)
                {
                    GameData.coins -= cost;
                    // buyItem returns the new amount, which is shown as is.
                    int amount = GameItem.buyItem(itemType, 1);
                    txtItemCountList[i].setText(amount.ToString());
                    UIHeadCoin.instance.updateCoins();
                }
                else
                {
                    // With too few coins, the store page is moved to RIGHT instead.
                    MonoInstance<UIStoreSwiper>.instance.moveTo(UIStoreSwiper.ShowPosType.RIGHT);
                }
                // Only one purchase is handled per frame, even if several buttons report a click.
                break;
            }
        }
        for (int i = 0; i < btEquipList.Length; i++)
        {
            if (btEquipList[i].isClick)
            {
                btEquipList[i].isClick = false;
                GameItem.Type itemType = (GameItem.Type)i;
                // The button texture is set to show the new state: the equip image after
                // unequipping, the equipped image after equipping.
                if (GameItem.isItemEquiped(itemType))
                {
                    GameItem.unequipItem(itemType);
                    btEquipList[i].changeMainTexture(imgEquip);
                }
                else
                {
                    GameItem.equipItem(itemType);
                    btEquipList[i].changeMainTexture(imgEquiped);
                }
            }
        }
    }

    public void show()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("15");
        Debug.Log("+++ 15 UIStore.show()");
        gameObject.SetActiveRecursively(true);
        // The count array sets the loop length, so the describe and coin arrays need at least as
        // many entries.
        for (int i = 0; i < txtItemCountList.Length; i++)
        {
            GameItem.Type itemType = (GameItem.Type)i;
            txtItemCountList[i].setText(GameItem.getItemAmounts(itemType).ToString());
            txtDescribeList[i].setText(GameItem.getItemDescribe(itemType).ToString());
            txtCoinList[i].setText(GameItem.getItemCost(itemType).ToString());
        }
        for (int i = 0; i < btEquipList.Length; i++)
        {
            if (GameItem.isItemEquiped((GameItem.Type)i))
            {
                btEquipList[i].changeMainTexture(imgEquiped);
            }
            else
            {
                btEquipList[i].changeMainTexture(imgEquip);
            }
        }
    }

    public void hide()
    {
        Debug.Log("+++ UIStore.hide()");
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

    /// <summary>
    /// Only buy buttons change state here; equip buttons are left as they are.
    /// </summary>
    public void enableButtons()
    {
        for (int i = 0; i < btBuyList.Length; i++)
        {
            btBuyList[i].setState(ButtonState.Normal);
        }
    }

    public void disableButtons()
    {
        for (int i = 0; i < btBuyList.Length; i++)
        {
            btBuyList[i].setState(ButtonState.Disable);
        }
    }

    /// <summary>
    /// True if any buy button is in the Actived state.
    /// </summary>
    public bool isButtonActived()
    {
        for (int i = 0; i < btBuyList.Length; i++)
        {
            if (btBuyList[i].state == ButtonState.Actived)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs on every deactivation, including the one in hide, so closing the store shows this ad.
    /// </summary>
    private void OnDisable()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("151");
        Debug.Log("+++ 151 UIStore.OnDisable()");
    }
}
