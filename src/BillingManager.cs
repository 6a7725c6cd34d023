/*
 * Keeps one billing object that persists across scenes and turns purchase results into coins.
 * GOODS_ID, GOODS_PRICE and COINS_ADD are parallel arrays indexed by the same slot.
 * onPurcaseSuccess finds the slot whose id equals the returned sku, credits that many coins,
 * saves, and refreshes the coin display.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour {
	public static BillingManager instance;
	public static string [] GOODS_ID = { "product_1", "product_2", "product_3", "product_4", "product_5", "product_6" };
	public static float [] GOODS_PRICE = { 1.99f, 4.99f, 9.99f, 14.99f, 49.99f, 99.99f };
	public static int [] COINS_ADD = { 10000, 30000, 65000, 100000, 350000, 750000 };
	public const int GOODS_COUNT = 6;
	
	void Awake() {
		// These init calls run before the duplicate check, so every copy of the object triggers
		// them, including a copy that is destroyed right after.
		GameController.init();
		GameData.init();
		
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			gameObject.name = this.GetType().ToString();
			DontDestroyOnLoad(this);
			createBilling();
		}
	}
	
	void OnDestroy() {
		// clear the instance
		if (this == instance) {
			instance = null;
		}
	}
	
	public static void createBilling(){
		if (GameController.currentActivity != null) {
			GameController.currentActivity.Call("creatBilling");
		} 
	}
	
	public void closeBilling(){}
	
	public void callBilling(int id){
		if (id < 0 || id >= GOODS_ID.Length) {
			Debug.LogError("callBilling error: wrong id");
			return;
		}
		
		if (GameController.currentActivity != null) {
			GameController.currentActivity.Call("callBilling", id);
		} 
	}
	
	public void onPurcaseSuccess(string purchaseSku) {
		Debug.Log("unity: onPurcaseSuccess");
		for (int i = 0; i < GOODS_ID.Length; i++) {
			if (purchaseSku.Equals(GOODS_ID[i])) {
				_doAddCoins(i);
				return;
			}
		}
		
		Debug.LogError("onPurcaseSuccess, but goods id return error");
	}
	
	public void _doAddCoins(int index) {
		GameData.coins += COINS_ADD[index];
		GameData.saveCoins();
		GameData.saveData();
		
		if (UIHeadCoin.instance != null) {
			UIHeadCoin.instance.updateCoins();
		}
		
		// Every pack except slot 0 also turns on ad-free. For example, product_3 is slot 2, which
		// adds 65000 coins and sets ad-free.
		if (index != 0) {
			GameController.setAdFree();
		}
	}
	
	public void UnityPlayerdFinished() {
		// Adds a fixed 200 coins, independent of the goods arrays, then saves and refreshes the
		// display like a purchase.
		GameData.coins += 200;
		GameData.saveCoins();
		GameData.saveData();
		
		if (UIHeadCoin.instance != null) {
			UIHeadCoin.instance.updateCoins();
		}
	}
}
