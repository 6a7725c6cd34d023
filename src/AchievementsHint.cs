/*
 * Credits achievement bonuses and shows earned achievements one popup at a time. The static
 * onObtainAchievement adds and saves the coins and appends the entry to a shared list, and Update
 * pops the oldest entry whenever the attached animation is idle, so popups never overlap.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsHint : MonoBehaviour {
    public MyText txtAchievementHintBonus;
    public MyText txtAchievementHintName;

    public static List<AchievementsSystem.AchievementsContent> obtainAchievements = new List<AchievementsSystem.AchievementsContent>();

    void Update() {
        if (!animation.isPlaying && obtainAchievements.Count != 0) {
            popAchievementHint(obtainAchievements[0]);
            obtainAchievements.RemoveAt(0);
        }
    }

    private void popAchievementHint(AchievementsSystem.AchievementsContent achievement) {
        animation.Play();
        txtAchievementHintName.setText(achievement.name);
        txtAchievementHintBonus.setText(achievement.bonus.ToString());
    }

    public static void onObtainAchievement(AchievementsType type) {
        AchievementsSystem.AchievementsContent achievement = AchievementsSystem.achievementsContents[(int)type];
        // An entry still waiting in the list is skipped, so its bonus is not credited a second
        // time while it waits.
        if (!obtainAchievements.Contains(achievement)) {
            GameData.coins += achievement.bonus;
            GameData.saveCoins();
            GameData.saveData();
            obtainAchievements.Add(achievement);
        }
    }
}
