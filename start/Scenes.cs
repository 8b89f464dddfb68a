/*
 * Builds each scene in code: a builder creates and names the objects and fills script fields with
 * other objects, and EngineLoop.Load runs it with waking held off, then wakes and starts what is
 * active. Make creates every GameObject here, with a RectTransform unless told otherwise; Rect,
 * Add, Texts and Hide are shorthands over it. Commands and tests reach objects by these names, and
 * EngineLoop.Find returns the first match in creation order, so a repeated name such as sound,
 * price0 or energy reaches only the first one built.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes and wires their fields as the inspector would. Objects that stand for
/// parts of the game this project does not hold are plain objects with no script.
/// </summary>
public static class Scenes {

	public static bool Load (string scene) {
		switch (scene) {
		case "hangar": EngineLoop.Load(Hangar); return true;
		case "shop": EngineLoop.Load(Shop); return true;
		case "map": EngineLoop.Load(Map); return true;
		case "flight":
			JoyMover mover = null;
			// The builder runs inside Load, so mover is known only afterwards; by then Load has
			// woken and started the active scripts, so these two calls come after their Start.
			EngineLoop.Load(() => mover = Flight());
			// What the game's manager does once the flight scene has started.
			mover.SetAirCraft();
			mover.SetFirstState();
			return true;
		}
		return false;
	}

	static GameObject Make (string name, Transform parent, bool rect = true) {
		// Unless rect is false the RectTransform replaces the plain Transform before parenting, so
		// the parent lists the RectTransform as its child and Rect can cast it.
		GameObject go = new GameObject(name);
		if (rect) go.AddComponent<RectTransform>();
		go.transform.parent = parent;
		return go;
	}

	static RectTransform Rect (string name, Transform parent) {
		return (RectTransform)Make(name, parent).transform;
	}

	static T Add<T> (string name, Transform parent) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}

	static Text[] Texts (string name, Transform parent) {
		return new Text[] { Add<Text>(name + "0", parent), Add<Text>(name + "1", parent) };
	}

	static T Hide<T> (T c) where T : Component {
		// Returns the same component for inline use; while a scene is built Wake does nothing, and
		// Load then wakes only active objects, so a hidden object's scripts wake only when it is
		// activated.
		c.gameObject.SetActive(false);
		return c;
	}

	static void Hangar () {
		CraftTurn turn = Make("craftturn", null, false).AddComponent<CraftTurn>();
		for (int i = 0; i < 8; i++) Hide(Make("craft" + i, turn.transform, false).transform);
		turn.maincanvas = Rect("maincanvas", null);
		turn.hancanvas = Hide(Rect("hancanvas", null));
		turn.props = Make("props", null, false).transform;
		turn.paybuy = Rect("paybuy", null);
		turn.pricetext = Add<Text>("pricetext", null);
	}

	static void Shop () {
		ShopScroller scroller = Add<ShopScroller>("shopcanvas", null);
		scroller.canvas = (RectTransform)scroller.transform;
		// The shop canvas is the scroller's own transform and starts at y 64, the position the
		// shop tests measure drags from.
		scroller.canvas.anchoredPosition = new Vector2(0, 64);
		Text mymny = Add<Text>("mymny", scroller.transform);
		mymny.gameObject.AddComponent<SetUiText>().txt = mymny;
		scroller.mymny = (RectTransform)mymny.transform;
		Add<ShopPackManager>("shoppack", null).mymny = mymny;
		XCoinManager coin = Add<XCoinManager>("xcoin", scroller.transform);
		coin.mymny = mymny;
		coin.filing = Add<AudioSource>("sound", coin.transform);
		coin.prices = Texts("price", coin.transform);
		// Upgrade writes four bars into the manager's liquids array, so that array must already
		// hold at least four slots here.
		coin.take = Upgrade(coin.transform, coin.liquids);
		XDisManager dis = Add<XDisManager>("xdis", scroller.transform);
		dis.mymny = mymny;
		dis.filing = Add<AudioSource>("sound", dis.transform);
		dis.prices = Texts("price", dis.transform);
		dis.take = Upgrade(dis.transform, dis.liquids);
	}

	static RectTransform Upgrade (Transform manager, RectTransform[] liquids) {
		for (int i = 0; i < 4; i++) liquids[i] = Hide(Rect("liquid" + i, manager));
		return Rect("take", manager);
	}

	static void Map () {
		SetMissions missions = Add<SetMissions>("missions", null);
		missions.selected = new Sprite();
		missions.selected.name = "selected";
		// Eleven nodes named 0 to 10 sit 160 apart in x and alternate y 0 and 100, so node 3 is at
		// 480,100; each gets an Image, a disabled Button and Animator, and a Text child showing i
		// + 1.
		for (int i = 0; i < 11; i++) {
			RectTransform node = Rect(string.Empty + i, missions.transform);
			node.anchoredPosition = new Vector2(160 * i, 100 * (i % 2));
			node.gameObject.AddComponent<Image>();
			node.gameObject.AddComponent<Button>().enabled = false;
			node.gameObject.AddComponent<Animator>().enabled = false;
			Add<Text>("Text", node).text = string.Empty + (i + 1);
		}
		foreach (int g in new int[] { 0, 1, 2, 3, 4, 6 }) Rect("gift" + g, missions.transform);
		Rect("arrow", missions.transform);
		// A plain object with no script, shared by prestige and newage, so messages sent to it are
		// logged as having no receiver.
		Transform manager = Make("manager", null, false).transform;

		SetPrestigeType prestige = Add<SetPrestigeType>("prestige", null);
		prestige.manager = manager;
		prestige.piehit = Add<AudioSource>("piehit", prestige.transform);
		prestige.picon = Add<Image>("picon", prestige.transform);
		prestige.prestige = Texts("prestige", prestige.transform);
		prestige.level = Texts("level", prestige.transform);

		// The rank-up object and its line and text pieces start hidden, so its scripts wait until
		// it is activated.
		SetNewAge age = Hide(Add<SetNewAge>("newage", null));
		age.gameObject.AddComponent<SetNewActive>();
		age.manager = manager;
		age.liness = Hide(Make("liness", age.transform, false).transform);
		age.text = Hide(Rect("text", age.transform));
		age.pimge = Add<Image>("icon", age.transform);
		age.hit = Add<AudioSource>("hit", age.transform);

		SupriseBox box = Add<SupriseBox>("box", null);
		box.obje = (RectTransform)box.transform;
	}

	static JoyMover Flight () {
		Transform rig = Make("rig", null, false).transform;
		GameObject camera = Make("camera", rig, false);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		camera.AddComponent<TargetCamera>();
		camera.AddComponent<Vibration>();
		Make("craft", Make("craft", Make("plane", rig, false).transform, false).transform, false);

		JoyMover mover = Add<JoyMover>("joy", null);
		// The stick is its own RectTransform resting at 160,160; the flight tests read stick
		// movement from there.
		mover.joy = (RectTransform)mover.transform;
		mover.joy.anchoredPosition = new Vector2(160, 160);
		mover.countdown = Hide(Add<Text>("countdown", null));
		TutoManager tuto = Hide(Add<TutoManager>("tutoman", null));
		mover.tutoman = (RectTransform)tuto.transform;
		mover.tutook = Hide(Rect("tutook", null));
		tuto.joy = mover.joy;
		tuto.txt = Texts("text", tuto.transform);
		tuto.homage = Hide(Add<Image>("homage", tuto.transform));
		tuto.touch = Add<Image>("touch", tuto.transform);
		tuto.scroll = Add<Image>("scroll", tuto.transform);
		tuto.mine = Hide(Make("mine", tuto.transform, false).transform);

		SetGiftBars gifts = Add<SetGiftBars>("giftbars", null);
		string[] names = { "shieldbar", "nitrobar", "gx2bar", "dx2bar" };
		// Five slots: four power-up bars, each hidden with an energy child, and a fifth plus bar
		// whose energy child has an Image.
		gifts.bars = new RectTransform[5];
		for (int i = 0; i < 4; i++) {
			gifts.bars[i] = Hide(Rect(names[i], gifts.transform));
			Rect("energy", gifts.bars[i]);
		}
		gifts.bars[4] = (RectTransform)Add<SetPlusBar>("plusbar", gifts.transform).transform;
		Add<Image>("energy", gifts.bars[4]);
		return mover;
	}
}
