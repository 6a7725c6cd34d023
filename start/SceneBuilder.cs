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
	static int cell;             // own 16x16 GUI cells, counted down from the top of the screen (the host counts up)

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
		Logos(Make<TeamLogo>());
		Make<AudioController>().audioMenu.loop = true; // the menu music plays on: the music loop list that settings turn off and on
		Make<BillingManager>();
		NoShadows(Host.CreateBlank("AchievementsHint", typeof(AchievementsHint), typeof(Animation)));
		UIHeadVS headVS;
		UIHeadCoin headCoin = Heads(out headVS);
		UIWelcomeCreator welcome = Make<UIWelcomeCreator>();
		UISelectTeamCreator selectTeam = Make<UISelectTeamCreator>();
		Make<UISettingCreator>();
		Make<UIStoreCreator>();
		Make<UIStatisticsCreator>();
		UIChampionshipsCreator championships = Make<UIChampionshipsCreator>();
		Make<UIAchievementsCreator>();
		Controller(headCoin, headVS);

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
		((UIAlignList)Own(vs, "alignList")).moveType = UIAlignList.MoveType.VERTICAL; // opponents turn up and down (imgUpDown)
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

	static UIHeadCoin Heads(out UIHeadVS vs)
	{
		UIHeadCoin coin = Make<UIHeadCoin>();
		Many(coin, "MovieTextures", 2); // ready, not ready
		vs = Make<UIHeadVS>();
		Animation popUps = vs.gameObject.AddComponent<Animation>(); // the score pop-ups write the new score as they end
		foreach (string side in new[] { "opponent", "user" })
		{
			AnimationClip clip = popUps.GetClip("ui_headvs_" + side + "_add_score2");
			clip.AddEvent(new AnimationEvent { functionName = "onAddScoreAnimOver", time = clip.length, intParameter = side == "user" ? 1 : 0 });
		}
		Many(vs, "textureAddScoreNums", 4); // gains of 1, 2, 3 and 6
		vs.txtQuarter.guiText.text = "1"; // the prefab's own texts: the game writes them from the second quarter on
		vs.txtQuarterPostfix.guiText.text = "ST";
		return coin;
	}

	static UIController Controller(UIHeadCoin coin, UIHeadVS vs)
	{
		UIController ui = Make<UIController>();
		Many(ui, "backgroudTextures", Enum.GetValues(typeof(BackgroundType)).Length - 1); // NULL is no texture
		Set(ui, "uiHeadCoin", coin);
		Set(ui, "uiHeadVS", vs);
		return ui;
	}

	// ---- scene 1: match ----

	static GameObject playerPrefab;

	static void Match()
	{
		Logos(Make<TeamLogo>());
		Make<AudioController>();
		UIHeadVS headVS;
		UIHeadCoin headCoin = Heads(out headVS);
		Controller(headCoin, headVS);
		Make<UIGameOverCreator>();
		Make<UIStoreCreator>();

		Stadium stadium = Make<Stadium>();
		foreach (string f in new[] { "redTeam", "blueTeam", "currentCtrlTeam" }) Set(stadium, f, null); // made by createTeams
		foreach (string f in new[] { "uiGuessCoinCreator", "uiPrepareCreator" })
			Set(stadium, f, Host.CreateBlank(f, stadium.GetType().GetField(f).FieldType).GetComponent<MonoBehaviour>());
		UIPause pause = null;
		foreach (string f in new[] { "uiPause", "uiSnap", "uiPlaying", "uiQuarter", "uiHalftime", "uiEndDown", "uiSetFormation" })
		{
			Component screen = NoShadows(Host.CreateBlank(f, stadium.GetType().GetField(f).FieldType)).GetComponent<MonoBehaviour>();
			Set(stadium, f, screen);
			if (screen is UIPause) pause = (UIPause)screen;
			else if (screen.GetType().GetField("uiPause") != null) Set(screen, "uiPause", pause);
			screen.gameObject.SetActive(false); // shown by UIController
		}
		Set(pause, "uiHeadVS", headVS);
		// Half time shows the pause screen without its title and buttons (UIHalftime): they are the pause screen's.
		Under(pause.gameObject, stadium.uiHalftime.imgPauseTitle, stadium.uiHalftime.ojPauseButtons);
		Under(stadium.uiHalftime.ojPauseButtons, pause.btResume, pause.btRestart, pause.btMenu);
		Many(stadium.uiSetFormation, "txtDescribeList", 3); // run, pass, kick
		Animated(stadium.uiPlaying, "btTackle", "btJukeLeft", "btJukeRight", "btSpinLeft", "btSpinRight");
		Animated(stadium.uiSnap, "btChangeLeft", "btChangeRight");
		// Taps on the formation arrows don't snap (UISnap.isInputRect): their rectangles as screen fractions.
		stadium.uiSnap.excludeRectForTouchContinue_left = ScreenFraction(stadium.uiSnap.btChangeLeft);
		stadium.uiSnap.excludeRectForTouchContinue_right = ScreenFraction(stadium.uiSnap.btChangeRight);

		// The field: Player's in/out rectangles lie one unit either side of the boundary lines;
		// the goal lines are 50 yards from midfield (TOTAL_YARD_DOWN), the end zones reach the end lines.
		Rect o = Player.outSideRect, i = Player.inSideRect;
		Rect field = new Rect((o.x + i.x) / 2f, (o.y + i.y) / 2f, (o.width + i.width) / 2f, (o.height + i.height) / 2f);
		float goal = MathHelper.yard2meter(Stadium.TOTAL_YARD_DOWN);
		stadium.boundry = field;
		stadium.endZoneForward = new Rect(field.x, goal, field.width, field.yMax - goal);
		stadium.endZoneBack = new Rect(field.x, field.yMin, field.width, field.yMax - goal);
		Set(stadium, "clothMateiralNames", Enum.GetNames(typeof(TeamName)));
		stadium.turorialResourceName = typeof(Tutorial).Name;
		// The tutorial makes its teams at once (TutorialSnapState) with the user's team attacking: it
		// snaps, runs, passes and kicks, then TutorialTacklePrepareState turns it to defence.
		stadium.isUserFirstOffensive = true;
		Set(stadium, "playerPrefab", playerPrefab);
		Set(stadium, "ball", Ball());
		Ground();
		foreach (float z in new[] { 1f, -1f }) Posts(z);

		CameraController cam = Make<CameraController>();
		NoPlayers(cam);
		Set(cam, "target", null); // followed once play starts
		cam.inputCurve = new AnimationCurve(new Keyframe(-1f, -1f), new Keyframe(1f, 1f)); // tilt factor -1..1 to offset
		Camera camera = cam.childCamera.gameObject.AddComponent<Camera>();
		CameraFlyFollow fly = cam.gameObject.AddComponent<CameraFlyFollow>(); // moves the rig while the ball flies
		fly.objectToFollow = stadium.ball.transform;
		fly.enabled = false;
		Set(cam, "camearFlyFollow", fly);
		cam.ojEndCamera.SetActive(false); // opened at the end of a play
		SceneFlag flags = Make<SceneFlag>();
		Set(flags, "mainCamera", camera);
		Many(flags, "shadows", 2 * GameData.PLAYER_COUNT);
		Many(flags, "runPosFlagList", SceneFlag.MAX_RECEIVER_COUNT);
		Many(flags, "runPosHeadFlagList", SceneFlag.MAX_RECEIVER_COUNT);
		foreach (Transform t in flags.runPosFlagList) Comp(t.gameObject, typeof(Renderer), true);
		foreach (Transform t in flags.runPosHeadFlagList) Comp(t.gameObject, typeof(GUITexture), true);
		flags.ballHolderFlag.gameObject.AddComponent<Animation>();
		foreach (Transform t in new[] { flags.scrimmageLine, flags.targetLine, flags.userFlag, flags.ballHolderFlag })
			t.gameObject.SetActive(false); // shown during play
		foreach (Transform t in flags.runPosFlagList) t.gameObject.SetActive(false);
		foreach (Transform t in flags.runPosHeadFlagList) t.gameObject.SetActive(false);
		GameObject line = (GameObject)Resources.Load(typeof(PathLine).Name);
		line.AddComponent<MeshFilter>(); // PathLine builds its strip into it
		Set(Make<PathLineFactory>(), "prefabLine", line);
		ToolTips tips = Make<ToolTips>();
		Many(tips, "allImgAnimations", Array.FindAll(Enum.GetNames(typeof(TipType)), n => n.StartsWith("IMG_")).Length);
		OperationHint hint = Make<OperationHint>();
		Set(hint, "uiPlaying", stadium.uiPlaying);
		Set(hint, "uiSnap", stadium.uiSnap);
		Set(hint, "mainCamera", camera);
		Set(hint, "ojPhone", null); // made from Resources when shown
		Set(hint, "ojFinger", null);
		Many(Make<BlockerMask>(), "blockerMaskList", GameData.PLAYER_COUNT);
	}

	/// <summary>The ball: a rigidbody under gravity with a sphere collider, kept from tunnelling through the ground.</summary>
	static Rigidbody Ball()
	{
		GameObject ball = Host.CreateBlank("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(DontGoThroughThings), typeof(BallState));
		ball.layer = LayerGetter.getLayer(MyLayer.BALL);
		ball.GetComponent<SphereCollider>().radius = 0.14f; // its height when set down for a kick-off (KickRole)
		return ball.GetComponent<Rigidbody>();
	}

	/// <summary>The ground under the ball's own boundary (BallState), its top at y = 0.</summary>
	static void Ground()
	{
		GameObject ground = Host.CreateBlank("Ground", typeof(BoxCollider));
		ground.layer = LayerMask.NameToLayer("Ground");
		Rect r = new Rect(-24.4f, -57.5f, 48.8f, 115f);
		ground.GetComponent<BoxCollider>().size = new Vector3(r.width, 1f, r.height);
		ground.transform.position = new Vector3(r.center.x, -0.5f, r.center.y);
	}

	/// <summary>A trigger between the uprights and above the crossbar (the uprights reach up without end), a metre deep.</summary>
	static void Posts(float side)
	{
		GameObject posts = Host.CreateBlank(side > 0 ? "GoalpostsForward" : "GoalpostsBack", typeof(BoxCollider), typeof(Goalposts));
		posts.layer = LayerGetter.getLayer(MyLayer.POSTS);
		Goalposts g = posts.GetComponent<Goalposts>();
		g.postion = Goalposts.getGoalposts(side > 0 ? AttackDirection.FORWARD : AttackDirection.BACK).postion;
		BoxCollider box = posts.GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(Goalposts.width, 1000f, 1f);
		posts.transform.position = g.postion + new Vector3(0f, Goalposts.height + box.size.y / 2f, 0f);
	}

	/// <summary>Players and teams exist only as the stadium makes them: such fields start empty.</summary>
	static void NoPlayers(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.FieldType == typeof(Player) || f.FieldType == typeof(Team)) Set(c, f.Name, null);
	}

	static void Animated(Component owner, params string[] fields)
	{
		foreach (string f in fields) Comp(((Component)Get(owner, f)).gameObject, typeof(Animation), true);
	}

	static GameObject PlayerPrefab()
	{
		GameObject go = (GameObject)Resources.Load(typeof(Player).Name);
		Player p = go.GetComponent<Player>();
		NoPlayers(p);
		AnimationController anim = (AnimationController)Comp(go, typeof(AnimationController), true);
		Set(p, "animationCtrl", anim);
		foreach (FieldInfo f in anim.GetType().GetFields())
			if ((f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform)) && f.GetValue(anim) == null)
				f.SetValue(anim, Blank(anim, f.Name, f.FieldType));
		anim.charactorHolder.AddComponent<Animation>();
		anim.animationMoveHelper.gameObject.AddComponent<Animation>();
		// The dash clips carry the player forward by the dash's length at its hit time (TackleRole's dash tables).
		foreach (string dash in new[] { "Move_footballer_dash_middle_", "Move_footballer_dash_middle_hold" })
		{
			AnimationClip clip = new AnimationClip { name = dash };
			clip.SetCurve("", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(TackleRole.dashTimeList[0], TackleRole.dashLengthList[0])));
			Host.RegisterResource(dash, clip);
		}
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false; // players move by hand on the ground plane
		Set(p, "colliderHolder", Capsule(p, "colliderHolder", false));
		Set(p, "triggerHolder", Capsule(p, "triggerHolder", true));
		p.skinRender.materials = new[] { new Material(), new Material(), new Material() }; // cloth, skin, number
		Many(p, "skinTextures", 1);
		Many(p, "clothNumTextures", 2); // user team, opponent
		// Flick speed 1..12 with its standard middle at 6 (UserPassState) to a pull of -1..1.
		p.flickCurve = new AnimationCurve(new Keyframe(1f, -1f), new Keyframe(6f, 0f), new Keyframe(12f, 1f));
		// The ball in the hand: a pass leaves it 1.8 above where it lands at the pass distance (UserPassState's throw speed).
		p.ballTransform.localPosition = new Vector3(0f, 1.8f, 0f);
		CapsuleCollider shape = (CapsuleCollider)p.colliderHolder;
		p.skinRender.localBounds = new Bounds(shape.center, new Vector3(2f * shape.radius, shape.height, 2f * shape.radius)); // the body the camera sees
		ObjectVisible visible = p.skinRender.gameObject.AddComponent<ObjectVisible>();
		visible.player = p;
		return go;
	}

	static Collider Capsule(Player p, string name, bool trigger)
	{
		GameObject go = (GameObject)Resources.Load(name);
		go.transform.parent = p.transform;
		go.layer = LayerGetter.getLayer(MyLayer.PLAYER);
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.isTrigger = trigger;
		c.center = new Vector3(0f, c.height / 2f, 0f); // standing on the ground
		go.AddComponent<ColliderEvent>().player = p; // the roles find the player behind a collider through it
		return c;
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
			Host.RegisterResource(name, NoShadows((GameObject)Resources.Load(name)));

		UISelectTeam select = Prefab<UISelectTeam>();
		Set(select, "ojItemTemplate", listItem);
		Set(select, "skinMatNames", Enum.GetNames(typeof(TeamName)));
		Under(select.ojDialog, select.ojWelcome, select.ojIsChangeTeam);
		Under(select.ojWelcome, select.btOk_Welcome, select.txtDialogDescribe_Welcome);
		Under(select.ojIsChangeTeam, select.btOK_ChangeTeam, select.btCancle_ChangeTeam, select.txtDialogDescribe_ChangeTeam);

		UIStoreSwiper store = Prefab<UIStoreSwiper>();
		Many(store, "titles", 3); // store, upgrades, more coins
		Many(store, "flags", 3);
		// The swipe area and the slowest snap/flick speed of the other swipers (UIChampionshipsSwiper, UIAchievementsSwiper).
		store.relativeInputRect = new Rect(0f, 10f / 48f, 1f, 31f / 48f);
		store.minAlignMoveSpeed = 0.5f;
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
		GameObject row = NoShadows((GameObject)Resources.Load(typeof(UIMatchStatItem).Name));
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
		Set(champ.swiper, "uiChampionships", champ);
		foreach (string f in new[] { "groupTeams", "knockout8in4Teams", "knockout4in2Teams", "superbowTeams" })
			foreach (UIChampionshipsTeam t in (UIChampionshipsTeam[])Get(champ, f))
				Comp(t.imgBack.gameObject, typeof(GUITextureScaler), true); // the flag is centred on it

		UIAchievements achievements = Prefab<UIAchievements>();
		Many(achievements, "items", GameData.ACHIVEMENT_TYPE_COUNT);
		NoShadows(achievements.gameObject); // the items' texts

		UIPrepare prepare = Prefab<UIPrepare>();
		foreach (string f in new[] { "btUpgradeList", "propertyList", "txtDescribeUpgradeList", "txtCoinList" })
			Many(prepare, f, UIUpgrade.nameList.Length);
		foreach (PropertyTextures p in prepare.propertyList)
			Many(p, "guiTextures", Enum.GetValues(typeof(UpgradeLevel)).Length - 1);
		Prefab<UIGuessCoin>();
		UIGameOver over = Prefab<UIGameOver>();
		Many(over, "textureResultList", Enum.GetValues(typeof(MatchReulstType)).Length - 1); // win, lose, draw
		Set(over.uiRating5Star, "uiGameOver", over);
		// The rating prompt hides the results screen and shows itself (UIGameOver.ShowUI5Star): they
		// are siblings under the prefab's root.
		GameObject overRoot = (GameObject)Resources.Load("UIGameOverRoot");
		over.uiRating5Star.transform.parent = overRoot.transform;
		over.transform.parent = overRoot.transform;
		Host.RegisterResource(typeof(UIGameOver).Name, overRoot);
		foreach (string name in new[] { "phone", "finger" })
		{
			GameObject hint = (GameObject)Resources.Load(name);
			hint.AddComponent<Animation>();
			Host.RegisterResource(name, hint);
		}
		Tutorial tutorial = Prefab<Tutorial>();
		NoPlayers(tutorial); // it takes the stadium's players
		tutorial.gameObject.AddComponent<Animation>();
		// Taps on the skip button are not tutorial taps (Tutorial.isInInputRect): its rectangle as screen fractions.
		tutorial.skipButtonRect = ScreenFraction(tutorial.btSkip);
		playerPrefab = PlayerPrefab();
	}

	static Rect ScreenFraction(Component button)
	{
		Rect r = button.guiTexture.GetScreenRect();
		return new Rect(r.x / Screen.width, r.y / Screen.height, r.width / Screen.width, r.height / Screen.height);
	}

	static T Prefab<T>() where T : Component
	{
		GameObject go = NoShadows((GameObject)Resources.Load(typeof(T).Name));
		Host.RegisterResource(typeof(T).Name, go);
		return go.GetComponent<T>();
	}

	// ---- helpers ----

	static T Make<T>() where T : Component
	{
		return NoShadows(Host.CreateBlank(typeof(T).Name, typeof(T))).GetComponent<T>();
	}

	/// <summary>Blank texts get no shadow: a shadow needs its materials (MyText.shadowMats), which blanks lack.</summary>
	static GameObject NoShadows(GameObject go)
	{
		MyText text = go.GetComponent<MyText>();
		if (text != null && text.txtShadow != null)
		{
			Object.Destroy(text.txtShadow.gameObject);
			text.txtShadow = null;
		}
		for (int i = 0; i < go.transform.childCount; i++) NoShadows(go.transform.GetChild(i).gameObject);
		return go;
	}

	static object Get(object target, string field)
	{
		return target.GetType().GetField(field).GetValue(target);
	}

	/// <summary>Sets a field; a blank child the field was given is dropped.</summary>
	static void Set(object target, string field, object value)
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
		bool plain = t == typeof(GameObject) || t == typeof(Transform);
		GameObject go;
		if (Live(owner.gameObject))
			go = plain ? Host.CreateBlank(name) : Host.CreateBlank(name, t);
		else
		{
			go = (GameObject)Resources.Load(script ? t.Name : name);
			go.name = name;
			if (!script && !plain) Comp(go, t, true);
		}
		Gui(go);
		go.transform.parent = owner.transform;
		if (t == typeof(GameObject)) return go;
		return t == typeof(Transform) ? go.transform : Comp(go, t, false);
	}

	static bool Live(GameObject go)
	{
		foreach (GameObject g in Host.objects) if (ReferenceEquals(g, go)) return true;
		return false;
	}

	/// <summary>Buttons draw on a GUI texture with a screen cell of their own; texts on a GUI text, without a shadow.</summary>
	static void Gui(GameObject go)
	{
		MyText text = go.GetComponent<MyText>();
		if (text != null)
		{
			Comp(go, typeof(GUIText), true);
			Set(text, "txtShadow", null);
		}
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
