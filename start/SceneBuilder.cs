// The host's part of Unity's scene files: the game's three scenes and the prefabs their screens load,
// built from blanks (Host.CreateBlank, Resources.Load) with only the data the jobs need and blanks
// cannot give. Sizes and names come from the code's own constants, enums and comments.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneBuilder
{
	static bool prefabsBuilt;
	static GameObject listItem;  // a carousel entry: a texture the list moves and hides off screen
	static int cell;             // own 16x16 GUI cells, counted down from the top of the screen

	/// <summary>Registers scene 0 (menu), 1 (match) and 2 (loading); the screen prefabs are built once.</summary>
	public static void Register()
	{
		if (!prefabsBuilt)
		{
			prefabsBuilt = true;
			Prefabs();
		}
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Match);
		Host.RegisterScene(2, () => Host.CreateBlank("Loading", typeof(Loading)));
	}

	// ---- scene 0: menu ----

	/// <summary>The main menu carousel, left to right; the code centres 2 (tutorial), 3 (quick game) or 4 (championships).</summary>
	public static readonly string[] MenuCarousel = { "btSetting", "btStatistics", "btTurtorial", "btQuickFire", "btChampionships", "btAchievements", "btStore" };

	static void Menu()
	{
		cell = 0;
		Logos(Make<TeamLogo>());
		Make<AudioController>();
		Make<BillingManager>();
		Host.CreateBlank("AchievementsHint", typeof(AchievementsHint), typeof(Animation));
		UIHeadCoin headCoin = Heads();
		UIWelcomeCreator welcome = Make<UIWelcomeCreator>();
		UISelectTeamCreator selectTeam = Make<UISelectTeamCreator>();
		Make<UISettingCreator>();
		Make<UIStoreCreator>();
		Make<UIStatisticsCreator>();
		UIChampionshipsCreator championships = Make<UIChampionshipsCreator>();
		Make<UIAchievementsCreator>();
		Controller();

		// Screens start hidden; UIController shows them.
		UIMainMenu menu = Make<UIMainMenu>();
		foreach (string f in new[] { "uiChampionsships", "uiSetting", "uiStore", "uiStoreSwiper", "uiStatistics", "uiUpgrade", "uiAchievements" })
			Set(menu, f, null); // built from prefabs by their creators
		UIAlignList list = (UIAlignList)Own(menu, "alignList");
		foreach (string name in MenuCarousel)
		{
			MyButton bt = (MyButton)Get(menu, name);
			UIAlignListItem item = bt.gameObject.AddComponent<UIAlignListItem>();
			item.type = UIAlignListItem.ListItemType.BUTTON;
			list.items.Add(item);
			bt.transform.parent = list.transform;
		}
		Many(menu, "imgFlags", MenuCarousel.Length);
		Many(menu, "imgLefRight", 2);
		menu.gameObject.SetActive(false);

		UITeamVS vs = Make<UITeamVS>();
		Set(vs, "uiMainMenu", menu);
		Set(menu, "uiTeamVS", vs);
		Own(vs, "alignList");
		Set(vs, "prefabItem", listItem);
		Many(vs, "imgUpDown", 2);
		Set(vs, "timeList", new[] { 8f }); // the match length of Clock's own example
		Many(vs, "textureTimeList", 1);
		vs.gameObject.SetActive(false);

		UIMenuUIGetter getter = Make<UIMenuUIGetter>();
		Set(getter, "uiMainMenu", menu);
		Set(getter, "uiTeamVS", vs);
		StartUIConfig config = Make<StartUIConfig>();
		Set(config, "uiMainMenu", menu);
		Set(config, "uiChampionshipsCreator", championships);
		Set(config, "uiWelcomeCreator", welcome);
		Set(config, "uiTeamVS", vs);
		Set(config, "uiSelectTeamCreator", selectTeam);
	}

	/// <summary>One texture slot and one resource name per team, in TeamName order.</summary>
	static void Logos(TeamLogo logo)
	{
		string[] names = Enum.GetNames(typeof(TeamName));
		foreach (string f in new[] { "logoList", "teamNameList", "smallLogoList" }) Many(logo, f, names.Length);
		foreach (string f in new[] { "largeLogoNameList", "smallLogoNameList", "nameLogoNameList" }) Set(logo, f, names.Clone());
	}

	static UIHeadCoin Heads()
	{
		UIHeadCoin coin = Make<UIHeadCoin>();
		Many(coin, "MovieTextures", 2); // ready, not ready
		UIHeadVS vs = Make<UIHeadVS>();
		Many(vs, "textureAddScoreNums", 4); // gains of 1, 2, 3 and 6
		return coin;
	}

	static UIController Controller()
	{
		UIController ui = Make<UIController>();
		Many(ui, "backgroudTextures", Enum.GetValues(typeof(BackgroundType)).Length - 1); // NULL is no texture
		Set(ui, "uiHeadCoin", UIHeadCoin.instance ?? Find<UIHeadCoin>());
		Set(ui, "uiHeadVS", Find<UIHeadVS>());
		return ui;
	}

	// ---- scene 1: match ----

	static void Match()
	{
		cell = 0;
		Logos(Make<TeamLogo>());
		Make<AudioController>();
		Heads();
		Controller();
	}

	// ---- prefabs (Resources) ----

	/// <summary>Built before any scene object exists, so their blank content links to nothing live.</summary>
	static void Prefabs()
	{
		listItem = (GameObject)Resources.Load("listItem");
		Comp(listItem, typeof(GUITexture), true);
		Comp(listItem, typeof(UIHideSwitcher), true);
		Comp(listItem, typeof(UIAlignListItem), true);

		foreach (string name in new[] { "UIWelcome", "UISetting" })
			Host.RegisterResource(name, Resources.Load(name));

		UISelectTeam select = Prefab<UISelectTeam>();
		Set(select, "ojItemTemplate", listItem);
		Set(select, "skinMatNames", Enum.GetNames(typeof(TeamName)));
		Under(select.ojDialog, select.ojWelcome, select.ojIsChangeTeam);
		Under(select.ojWelcome, select.btOk_Welcome, select.txtDialogDescribe_Welcome);
		Under(select.ojIsChangeTeam, select.btOK_ChangeTeam, select.btCancle_ChangeTeam, select.txtDialogDescribe_ChangeTeam);

		UIStoreSwiper store = Prefab<UIStoreSwiper>();
		Many(store, "titles", 3); // store, upgrades, more coins
		Many(store, "flags", 3);
		foreach (string f in new[] { "txtItemCountList", "btBuyList", "txtDescribeList", "txtCoinList", "btEquipList" })
			Many(store.uiStore, f, GameItem.ITEM_COUNT);
		foreach (string f in new[] { "btUpgradeList", "propertyList", "txtDescribeList", "txtCoinList" })
			Many(store.uiUpgrade, f, UIUpgrade.nameList.Length);
		foreach (PropertyTextures p in store.uiUpgrade.propertyList)
			Many(p, "guiTextures", Enum.GetValues(typeof(UpgradeLevel)).Length - 1);
		foreach (string f in new[] { "btBuyList", "txtCoinAdd", "txtPrice" })
			Many(store.uiMoreCoins, f, BillingManager.GOODS_COUNT);

		UIStatistics stats = Prefab<UIStatistics>();
		Many(stats, "txtDataStat", GameData.STATISTICS_TYPE_COUNT);
		GameObject row = (GameObject)Resources.Load(typeof(UIMatchStatItem).Name);
		row.name = "matchStatItem";
		Comp(row, typeof(UIHideSwitcher), true);
		Set(Comp(row, typeof(UIHideSwitcher), false), "mainChildTexture", row.GetComponent<UIMatchStatItem>().imgBack);
		Set(stats, "prefabMatchStatItem", row);

		UIChampionships champ = Prefab<UIChampionships>();
		Many(champ, "groupTeams", 16); // 4 groups of 4
		foreach (UIChampionshipsTeam t in champ.groupTeams) Many(t, "imgGroupMatchResultList", 3); // group matches 0 to 2
		Many(champ, "knockout8in4Teams", 8);
		Many(champ, "knockout4in2Teams", 4);
		Many(champ, "superbowTeams", 2);
		Many(champ, "textureMatchResultList", Enum.GetValues(typeof(MatchReulstType)).Length); // none, then win, lose, draw
		Many(champ.swiper, "swiperItems", 3); // left, middle, right

		UIAchievements achievements = Prefab<UIAchievements>();
		Many(achievements, "items", GameData.ACHIVEMENT_TYPE_COUNT);
	}

	static T Prefab<T>() where T : Component
	{
		GameObject go = (GameObject)Resources.Load(typeof(T).Name);
		Host.RegisterResource(typeof(T).Name, go);
		return go.GetComponent<T>();
	}

	// ---- helpers ----

	static T Make<T>() where T : Component
	{
		return Host.CreateBlank(typeof(T).Name, typeof(T)).GetComponent<T>();
	}

	static T Find<T>() where T : Component
	{
		foreach (GameObject go in Host.objects)
		{
			T c = go.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}

	static object Get(object target, string field)
	{
		return target.GetType().GetField(field).GetValue(target);
	}

	/// <summary>Sets a field; a blank child the field was given is dropped.</summary>
	public static void Set(object target, string field, object value)
	{
		FieldInfo f = target.GetType().GetField(field);
		object old = f.GetValue(target);
		GameObject g = old is Component ? ((Component)old).gameObject : old as GameObject;
		Component owner = target as Component;
		if (g != null && owner != null && !ReferenceEquals(old, value) && g.transform.parent == owner.transform && g.name == field)
		{
			g.SetActive(false);
			Object.Destroy(g);
		}
		f.SetValue(target, value);
	}

	/// <summary>A fresh blank child of the field's own type, not shared with another object.</summary>
	static object Own(Component owner, string field)
	{
		object v = Blank(owner, field, owner.GetType().GetField(field).FieldType);
		Set(owner, field, v);
		return v;
	}

	/// <summary>An array field of n elements; objects and components are blank children named field + index.</summary>
	static void Many(Component owner, string field, int n)
	{
		FieldInfo f = owner.GetType().GetField(field);
		Type e = f.FieldType.GetElementType();
		Array a = Array.CreateInstance(e, n);
		if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))
			for (int i = 0; i < n; i++) a.SetValue(Blank(owner, field + i, e), i);
		Set(owner, field, a);
	}

	/// <summary>A blank child: live under a scene object, a prefab part under a prefab.</summary>
	static object Blank(Component owner, string name, Type t)
	{
		bool script = typeof(MonoBehaviour).IsAssignableFrom(t);
		GameObject go;
		if (Array.IndexOf(Host.objects as GameObject[] ?? new GameObject[0], owner.gameObject) >= 0)
			go = Host.CreateBlank(name, script || t == typeof(GameObject) || t == typeof(Transform) ? new[] { t }.AsSpan(0, script ? 1 : 0).ToArray() : new[] { t });
		else
		{
			go = (GameObject)Resources.Load(script ? t.Name : name);
			go.name = name;
			if (!script && t != typeof(GameObject) && t != typeof(Transform)) Comp(go, t, true);
		}
		Gui(go);
		go.transform.parent = owner.transform;
		if (t == typeof(GameObject)) return go;
		return t == typeof(Transform) ? go.transform : Comp(go, t, false);
	}

	/// <summary>Buttons draw on a GUI texture with a screen cell of their own; texts on a GUI text.</summary>
	static void Gui(GameObject go)
	{
		if (go.GetComponent<MyText>() != null) Comp(go, typeof(GUIText), true);
		if (go.GetComponent<MyButton>() == null && go.GetComponent<GUITexture>() == null) return;
		GUITexture g = (GUITexture)Comp(go, typeof(GUITexture), true);
		if (g.pixelInset.width > 0f) return;
		int c = 40 * 60 - 1 - cell++ % (40 * 60);
		go.transform.localScale = Vector3.zero;
		g.pixelInset = new Rect(c % 60 * 16, c / 60 * 16, 16, 16);
	}

	static void Under(GameObject parent, params Object[] children)
	{
		foreach (Object o in children)
			(o is Component ? ((Component)o).transform : ((GameObject)o).transform).parent = parent.transform;
	}

	static Component Comp(GameObject go, Type t, bool add)
	{
		var c = (Component)typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
		if (c == null && add) c = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
		return c;
	}
}
