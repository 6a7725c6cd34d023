/*
 * Runs the achievements screen. Awake registers it with the swiper for list events, and show fills
 * each item from its index. While no UI change runs, Update treats Escape and the back button
 * alike: show a full-screen ad, mark the creator's UI for destruction, fade to the main menu.
 */
using UnityEngine;

/// <summary>
/// 成就界面
/// </summary>
public class UIAchievements : MonoInstance<UIAchievements>, UIListEventBase, UIBase
{

	/// <summary>
	/// 返回按钮
	/// </summary>
	public MyButton btBack;

	/// <summary>
	/// 滑动界面
	/// </summary>
	public UIAchievementsSwiper swiper;

	/// <summary>
	/// 隔断图片
	/// </summary>
	public GUITexture[] imgFlags;

	/// <summary>
	/// 成就子项
	/// </summary>
	public UIAchievementsItem[] items;

	void Awake () {
		base.Awake();
		this.swiper.registerEventListener(this);
	}

	void Start () {
	
	}

	/// <summary>
	/// 更新状态
	/// </summary>
	void Update () {
		// Input is ignored while UIController reports that a UI change is in progress.
		if (MonoInstance<UIController>.instance.isChangingUI)
			return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("251");
            // Setting willDestroy makes UIAchievementsCreator.hide destroy this screen instead of
            // only hiding it.
            MonoInstance<UIAchievementsCreator>.instance.creator.willDestroy = true;
            MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu, UIChangeType.FADE);
            return;
        }

		if (this.btBack.isClick) {
            Adunion4Unity.Instance.ShowFullScreenAd("251");
			// The click flag is cleared so later frames do not handle the same click again.
			this.btBack.isClick = false;
			MonoInstance<UIAchievementsCreator>.instance.creator.willDestroy = true;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIMenuUIGetter>.instance.uiMainMenu,UIChangeType.FADE);
			return;
		}
	}

    /// <summary>
    /// 显示成就界面
    /// </summary>
	public void show () {
        Debug.Log("+++ UIAchievements.show()");
		//feature view
		GameController.showFeatureView(FeatureViewPosType.RIGHT);
        this.gameObject.SetActiveRecursively(true);

		//设置子项的状态
		//init items
		for (int i = 0 ; i < this.items.Length ; ++i) {
			// Item i shows achievement i, so there must not be more items than achievement
			// entries.
			items[i].setFace(i);
		}
    }

    /// <summary>
    /// 隐藏成就界面
    /// </summary>
	public void hide () {
        Debug.Log("+++ UIAchievements.hide()");
        this.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// 判断自己是否可见
	/// </summary>
	public bool isShowing () {
		// This reads the object's own active flag.
		return gameObject.active;
	}

	//通过接口来获取 ---由cameraContrans 调用 这个就是调用方法的固定格式
	public BackgroundType getBackgroundType () {
		return BackgroundType.STADIUM;
	}
	public UIHeadType getHeadType () {
		return UIHeadType.COIN;
	}
	public HeadTitleType getHeadTitleType () {
		return HeadTitleType.ACHIEVEMENTS;
	}
	public void enableButtons () {
	}
	public void disableButtons () {
	}

	/// <summary>
	/// 样式管理
	/// </summary>
	public void onListEndMove (int index) {
		// Only alpha changes and RGB is kept. For example, index 1 with three flags gives alphas
		// 0.25, 0.5, 0.25.
		for (int i = 0; i < imgFlags.Length; ++i) {
			if (i == index) {
				imgFlags[i].color = new Color( this.imgFlags[i].color.r, this.imgFlags[i].color.g, this.imgFlags[i].color.b, 0.5f);
			} else {
				imgFlags[i].color = new Color( this.imgFlags[i].color.r, this.imgFlags[i].color.g, this.imgFlags[i].color.b, 0.25f);
			}
		}
	}

	/// <summary>
	/// 开始移动
	/// </summary>
	public void onListStartMove (){
		
	}

	public void onListMoveChangeCenter(int preIndex, int curIndex){}
}
