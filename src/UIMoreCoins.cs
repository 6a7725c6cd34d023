/*
 * Shows coin offers: fills six offers' amount and price labels from billing tables, hides ad-free
 * badges once ads are removed, and starts a payment when an offer is clicked.
 */
using UnityEngine;

public class UIMoreCoins : MonoBehaviour, UIBase {

	public MyButton[] btBuyList;
	public MyText[] txtCoinAdd;
	public MyText[] txtPrice;
	public GUITexture[] imgAdFreeList;
	
	//-----------------------构造------------------------
	void Start () {
		
		// Fixed at six offers, so each array and both billing tables need at least six entries.
		for (int i = 0; i < 6; i++) {
			txtCoinAdd[i].setText(BillingManager.COINS_ADD[i]+"");	
			txtPrice[i].setText(BillingManager.GOODS_PRICE[i]+"");
		}
		if(GameController.getAdFree())
		{
			for (int i = 0; i < imgAdFreeList.Length; i++) {
				imgAdFreeList[i].enabled = false;
			}
		}
	}
	//--------------------------------------------------------
	void Update () {
		
		// Handles only the first clicked offer per frame, passing its index to the payment call
		// and registering the coin-granting callback.
		for (int i = 0; i < 6; i++) 
		{
			if(btBuyList[i].isClick)
			{
				btBuyList[i].isClick = false;
				Adunion4Unity.Instance.Pay(i);
				AdPayCallback.Instance.SetCallback(BillingManager.instance._doAddCoins);
				return;
			}
		}
	}
	//--------------------------------------------------------
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		
	}
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	// --------------------------------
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
	//set uibase end
	
	public void enableButtons()
	{
		for (int i = 0; i < btBuyList.Length; i++) {
			btBuyList[i].setState(ButtonState.Normal);
		}
	}
	public void disableButtons()
	{
		for (int i = 0; i < btBuyList.Length; i++) {
			btBuyList[i].setState(ButtonState.Disable);
		}
	}
	/// <summary>
	/// True while any buy button is in the Actived state.
	/// </summary>
	public bool isButtonActived()
	{
		for (int i = 0; i < btBuyList.Length; i++) {
			if(btBuyList[i].state == ButtonState.Actived)
				return true;
		}
		return false;
	}
}
