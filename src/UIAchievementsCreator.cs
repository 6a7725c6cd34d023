/*
 * Builds the achievements screen lazily under this transform and forwards show and hide to it.
 * show creates the UI only when no UIAchievements instance exists. hide destroys it if willDestroy
 * is set, otherwise only hides it for reuse.
 */
using UnityEngine;

/// <summary>
/// 成就界面生成器
/// </summary>
public class UIAchievementsCreator : MonoInstance< UIAchievementsCreator>, UIBase {

	/// <summary>
	/// 界面生成器
	/// </summary>
	public UICreator creator = new UICreator();

    /// <summary>
    /// 显示成就界面
    /// </summary>
	public void show () {
		// Clearing the flag first means a later hide keeps the screen unless a back action sets it
		// again.
		this.creator.willDestroy = false;
		if (MonoInstance<UIAchievements>.instance == null) {
			this.creator.createUI(this.transform, "UIAchievements");
		}
		MonoInstance<UIAchievements>.instance.show();
	}

    /// <summary>
    /// 隐藏成就界面
    /// </summary>
	public void hide () {
		if (this.creator.willDestroy) {
			this.creator.desdroyUI();
		} else {
			MonoInstance<UIAchievements>.instance.hide();
		}
	}

	/// <summary>
	/// 判断自己是否可见
	/// </summary>
	public bool isShowing () {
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
}
