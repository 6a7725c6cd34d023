using UnityEngine;

/// <summary>
/// 成就界面子项
/// </summary>
public class UIAchievementsItem : MonoBehaviour {

	/// <summary>
	/// 成就名
	/// </summary>
	public MyText myName;

	/// <summary>
	/// 成就描述
	/// </summary>
	public MyText describe;

	/// <summary>
	/// 金币收益
	/// </summary>
	public MyText numBonus;

	/// <summary>
	/// 成就达成标志
	/// </summary>
	public GUITexture obtainFlag;
	
	/// <summary>
	/// 设置成就
	/// </summary>
	/// <param name="type">成就满足条件</param>
	/// <see cref="AchievementsSystem.achievementsContents"/>
	public void setFace (int type) {
		// type indexes both achievementsContents and GameData.achivements, so it must be valid in
		// both.
		AchievementsSystem.AchievementsContent item = AchievementsSystem.achievementsContents[type];
		this.myName.setText(item.name);
		this.describe.setText(item.describe);
		this.numBonus.setText(item.bonus.ToString());
		// The obtained mark is shown only for achievements already completed.
		if (GameData.achivements[type])//已完成
			this.obtainFlag.enabled = true;
		else//未完成
			this.obtainFlag.enabled = false;
	}
}
