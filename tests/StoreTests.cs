// The menu scene's settings, store, upgrade and more-coins jobs, driven as the start drives them.
using System;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>First launch, a team picked, then the carousel turned to the named button: 200 px right = 3 slots to btSetting, -200 = btStore.</summary>
	static GameRun Menu(int coins, string flick)
	{
		GameRun run = GameRun.Launch();
		run.Run("tap btOk_Welcome", "flick -60 0", "tap btConfirm", "wait 2", flick, "wait 3");
		GameData.coins = coins; // the player's coins, as matches would have earned them
		GameData.saveCoins();
		return run;
	}

	[Fact]
	public void SettingsTurnSoundOffAndChangeTeamStartsANewChampionship()
	{
		GameRun run = Menu(0, "flick 200 0");
		GameData.completedMatchCount = 2; // as after two championship matches
		TeamName first = GameData.userTeam;
		int season = GameData.championshipsSeason;
		Assert.Contains("[screen] UISettingCreator", run.Run("tap btSetting", "wait 2"));
		run.Run("tap btMusic", "tap btEffect");
		Assert.False(GameData.isMusicOn || GameData.isSoundEffectOn);
		Assert.False(AudioController.instance.audioMenu.isPlaying);

		run.Run("tap btChangeTeam", "wait 2", "flick -60 0", "wait 2", "tap btConfirm");
		Assert.Equal(first, GameData.userTeam); // not before the player confirms
		Assert.Contains("[screen] UISettingCreator", run.Run("tap btOK_ChangeTeam", "wait 2"));
		Assert.NotEqual(first, GameData.userTeam);
		Assert.Equal(season + 1, GameData.championshipsSeason);
		Assert.Equal(0, GameData.completedMatchCount);
		run.Run("tap btBack", "wait 2");

		TeamName chosen = GameData.userTeam;
		GameRun.Launch(run.SaveFolder);
		Assert.Equal(chosen, GameData.userTeam);
		Assert.False(GameData.isMusicOn || GameData.isSoundEffectOn);
		Assert.False(AudioController.instance.audioMenu.isPlaying);
	}

	[Fact]
	public void StoreBuysAndEquipsAnItemAndSendsAShortPlayerToMoreCoins()
	{
		GameRun run = Menu(5000, "flick -200 0");
		run.Run("tap btStore", "wait 2", "flick 300 0", "wait 2"); // opens on upgrades; the items are left of it
		UIStoreSwiper store = UIStoreSwiper.instance;
		Assert.Equal(UIStoreSwiper.ShowPosType.LEFT, store.currentPosType);
		run.Run("tap btBuyList0", "tap btEquipList0");
		Assert.Equal(1000, GameData.coins);
		Assert.Equal(3, GameItem.getItemAmounts(GameItem.Type.MORE_FANS));
		Assert.True(GameItem.isItemEquiped(GameItem.Type.MORE_FANS));
		run.Run("tap btBuyList0", "wait 2");
		Assert.Equal(1000, GameData.coins);
		Assert.Equal(UIStoreSwiper.ShowPosType.RIGHT, store.currentPosType);
		run.Run("tap btBack", "wait 2");

		GameRun.Launch(run.SaveFolder);
		Assert.Equal(1000, GameData.coins);
		Assert.Equal(3, GameItem.getItemAmounts(GameItem.Type.MORE_FANS));
		Assert.True(GameItem.isItemEquiped(GameItem.Type.MORE_FANS));
	}

	[Fact]
	public void UpgradeStopsAtTheTopLevelAndShortCoinsGoToMoreCoins()
	{
		GameRun run = Menu(4 * (1000 + 2500 + 5000 + 10000 + 25000), "flick -200 0"); // SPIN from level 0 to 5
		run.Run("tap btStore", "wait 2");
		for (int i = 0; i < 5; i++) run.Run("tap btUpgradeList0");
		Assert.Equal(UpgradeLevel.LEVEL_5, UserCenter.getSkillUpgradeLevel(SkillType.SPIN));
		Assert.Equal(0, GameData.coins);
		run.Run("tap btUpgradeList0", "wait 2"); // at the top: nothing to pay
		Assert.Equal(UpgradeLevel.LEVEL_5, UserCenter.getSkillUpgradeLevel(SkillType.SPIN));
		Assert.Equal(UIStoreSwiper.ShowPosType.MIDDLE, UIStoreSwiper.instance.currentPosType);
		run.Run("tap btUpgradeList1", "wait 2");
		Assert.Equal(UpgradeLevel.LEVEL_0, UserCenter.getSkillUpgradeLevel(SkillType.JUKE));
		Assert.Equal(UIStoreSwiper.ShowPosType.RIGHT, UIStoreSwiper.instance.currentPosType);
	}

	[Fact]
	public void MoreCoinsPayIsUnpaidUntilThePaymentAndVideoCallbacksCome()
	{
		GameRun run = Menu(0, "wait 0");
		Assert.Contains("[screen] UIStoreCreator", run.Run("tap btMoreCoins", "wait 2"));
		Assert.Equal(UIStoreSwiper.ShowPosType.RIGHT, UIStoreSwiper.instance.currentPosType);
		// The store's item panel holds buttons of the same field name, so the tap names the panel.
		Assert.Contains("[ads] pay 1 requested: unpaid", run.Run("tap uiMoreCoins/btBuyList1", "wait 1"));
		Assert.Equal(0, GameData.coins);
		Assert.False(GameController.getAdFree());

		AdPayCallback.Instance.callback(0); // the SDK's answer after a real payment
		Assert.Equal(BillingManager.COINS_ADD[0], GameData.coins);
		Assert.False(GameController.getAdFree());
		AdPayCallback.Instance.callback(1);
		Assert.Equal(BillingManager.COINS_ADD[0] + BillingManager.COINS_ADD[1], GameData.coins);
		Assert.True(GameController.getAdFree());

		run.Run("tap btBack", "wait 2");
		Assert.Contains("[ads] video ad 46 requested", run.Run("key Escape"));
		AdVedioCallBack.Instance.callback(); // the SDK's answer after a watched video
		GameRun.Launch(run.SaveFolder);
		Assert.Equal(BillingManager.COINS_ADD[0] + BillingManager.COINS_ADD[1] + 200, GameData.coins);
	}
}
