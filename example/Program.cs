// The host's part: builds the scenes as the editor would, runs frames and passes on clicks and keys.
// Commands, one a line: click [CLASS.]NAME [N], key NAME, wait SECONDS, show.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Program
{
	/// <summary>
	/// Length of one frame: each Step sets Time.deltaTime to this times Time.timeScale, so at
	/// timeScale 0 no game time passes however many frames run.
	/// </summary>
	const float dt = 1 / 60f;

	/// <summary>
	/// Start builds the persistent objects and Home before any command is read. The loop ends at
	/// end of input or once Application.Quit has set Engine.quit. Clicks run through reflection, so
	/// the wrapped inner exception is the one printed.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine()) != null)
		{
			// As in Unity, an exception in a click is printed and the game goes on.
			try { System.Console.WriteLine(Run(line)); }
			catch (System.Exception e) { System.Console.WriteLine(e.InnerException ?? e); }
		}
	}

	/// <summary>
	/// Can be called again, as each test does: it destroys every object, even ones kept across
	/// loads, and resets timeScale and quit. The first Step starts GM_Sound and GM_ExitGame.
	/// LoadScene only queues Home, so the second Step builds and starts it.
	/// </summary>
	public static void Start()
	{
		foreach (var o in Engine.objects.ToArray()) Object.Destroy(o);
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.scenes["Home"] = Home;
		Engine.scenes["Fight"] = Fight;
		Engine.scenes["Shop"] = Shop;
		Engine.scenes["Play"] = Play;

		var sound = Obj("GM_Sound").AddComponent<GM_Sound>();
		// Six player and five effect clips, so Sound_1 can use player indices 0 to 5 and effect
		// indices 0 to 4.
		sound.clip_player = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "player_" + i }).ToArray();
		sound.clip_effect = Enumerable.Range(0, 5).Select(i => new AudioClip { name = "effect_" + i }).ToArray();
		sound.audio_music = sound.gameObject.AddComponent<AudioSource>();
		sound.audio_music.clip = new AudioClip { name = "bg_music" };
		sound.audio_sound = sound.gameObject.AddComponent<AudioSource>();

		var exit = Obj("GM_ExitGame").AddComponent<GM_ExitGame>();
		// The exit box starts inactive under GM_ExitGame, with its popup under it at scale zero.
		exit.boxExit = Obj("boxExit", exit.gameObject, false);
		exit.popupExit = Popup("popupExit", exit.boxExit);
		Engine.Step(dt);
		SceneManager.LoadScene("Home");
		Engine.Step(dt);
	}

	/// <summary>
	/// Runs one command and returns its reply; an empty or unknown line, whose first word is null
	/// or matches no case, gets the help text.
	/// </summary>
	public static string Run(string line)
	{
		var a = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault())
		{
			case "click":
				// Words after the name become int arguments, so "click btChoseBoss 1" calls
				// btChoseBoss(1); a word that is not a number throws, and Main prints it.
				var args = a.Skip(2).Select(s => (object)int.Parse(s)).ToArray();
				var name = a[1].Split('.');
				// The first enabled behaviour on a live object, in Engine.objects order, that has
				// a public method of this name taking exactly these ints gets the click. A CLASS
				// prefix limits the search to that type name. If nothing matches, no frame passes.
				foreach (var b in Engine.Live<MonoBehaviour>().Where(b => b.enabled && (name.Length == 1 || b.GetType().Name == name[0])))
				{
					var m = b.GetType().GetMethod(name[^1], args.Select(x => typeof(int)).ToArray());
					if (m == null) continue;
					m.Invoke(b, args);
					// One frame follows each click, so a scene load it queued is built before the
					// next command.
					Engine.Step(dt);
					return "ok";
				}
				return "no button " + a[1];
			case "key":
				// The key is queued and one frame is run, so Input.GetKeyDown sees it during that
				// frame only.
				Engine.Press(System.Enum.Parse<KeyCode>(a[1]));
				Engine.Step(dt);
				return "ok";
			case "wait":
				// Seconds become whole frames at 60 a second, so wait 0.6 runs 36 Steps.
				for (int i = 0; i < System.Math.Round(float.Parse(a[1]) * 60); i++) Engine.Step(dt);
				return "ok";
			case "show":
				var s = "scene " + Engine.scene;
				foreach (var o in Engine.objects.Where(o => o.live))
				{
					s += "\n  " + o.name;
					var text = o.GetComponent<Text>();
					var sprite = o.GetComponent<Image>()?.sprite;
					if (text != null) s += ": " + text.text;
					if (sprite != null) s += " [" + sprite.name + "]";
				}
				foreach (var p in Engine.Live<Attribute_Player>()) s += "\nfighter health " + p.health + " mana " + p.mana;
				foreach (var b in Engine.Live<GM_Boss>()) s += "\nboss health " + b.health;
				foreach (var c in Engine.Live<ScrollSnap>()) s += "\npage " + c.page;
				return s;
		}
		return "commands: click [CLASS.]NAME [N], key NAME, wait SECONDS, show";
	}

	/// <summary>
	/// Scene builders run inside Step after the old scene's objects are gone; each component gets
	/// Awake as it is added.
	/// </summary>
	static void Home()
	{
		var home = Obj("GM_Home").AddComponent<GM_Home>();
		home.objAds = Obj("ads");
		home.bt_sound = Btn("bt_sound");
		home.bt_music = Btn("bt_music");
		home.sp_sound = Sprites("sound_on", "sound_off");
		home.sp_music = Sprites("music_on", "music_off");
	}

	static void Fight()
	{
		var fight = Obj("GM_Fight").AddComponent<GM_Fight>();
		fight.lockObj = Enumerable.Range(0, 13).Select(i => Obj("lock_" + i)).ToArray();
		fight.attachObj = Enumerable.Range(0, 13).Select(i => Obj("attach_" + i, null, false)).ToArray();
		fight.croll = Obj("scroll").AddComponent<ScrollSnap>();
	}

	static void Shop()
	{
		var shop = Obj("GM_Shop").AddComponent<GM_Shop>();
		shop.objAds = Obj("ads");
		shop.txt_coin = Label("txt_coin");
		shop.txt_name = Label("txt_name");
		shop.txt_coin_unlock = Label("txt_coin_unlock");
		shop.txt_power = Label("txt_power");
		shop.bt_status = Btn("bt_status");
		shop.trans_txt_alert = Obj("alert").transform;
		shop.demo_player = Enumerable.Range(0, 4).Select(i => Obj("demo_goku_" + i)).ToArray();
		shop.sp_status = Sprites("status_owned", "status_active", "status_locked");
		var floating = Obj("FloatingTextController").AddComponent<FloatingTextController>();
		// The Text is added after the prefab is made: prefabs get no Awake, and Instantiate copies
		// the Text along with it.
		floating.txt_floating = Prefab("txt_floating");
		floating.txt_floating.AddComponent<Text>();
	}

	static void Play()
	{
		var map = Obj("GM_Map").AddComponent<GM_Map>();
		var enemy_bullet = Shot("bullet_boss", TYPE_BULLET.ENEMY, DIRECTION.LEFT, 10);
		// One enemy bullet prefab, damage 10, is shared by all 13 bosses; boss i has health 100 +
		// 10i, so boss 3 has 130.
		map.enemyObj = Enumerable.Range(0, 13).Select(i => Boss(i, enemy_bullet)).ToArray();
		map.trans_boss = new[] { Obj("Trans_Boss").AddComponent<Trans_Boss>() };
		map.trans_boss[0].arr_trans = new[] { Point(3, -1), Point(3, 0), Point(3, 1) };
		map.player = Enumerable.Range(0, 4).Select(Fighter).ToArray();
		map.icon_player = Obj("icon_player").AddComponent<Image>();
		map.icon_boss = Obj("icon_boss").AddComponent<Image>();
		map.txt_name_player = Label("txt_name_player");
		map.txt_lv_player = Label("txt_lv_player");
		map.txt_name_enemy = Label("txt_name_enemy");
		map.txt_power_enemy = Label("txt_power_enemy");
		map.txt_lv = Label("txt_lv");

		var ui = Obj("GM_UI").AddComponent<GM_UI>();
		// Pause, victory and defeat roots start inactive, each with a popup at scale zero.
		ui.pauseObj = Obj("pause", null, false);
		ui.popupPause = Popup("popupPause", ui.pauseObj);
		ui.victoryObj = Obj("victory", null, false);
		ui.popupVictory = Popup("popupVictory", ui.victoryObj);
		ui.txt_level_victory = Label("txt_level_victory", ui.popupVictory);
		ui.txt_coin_victory = Label("txt_coin_victory", ui.popupVictory);
		ui.defeatObj = Obj("defeat", null, false);
		ui.popupDefeat = Popup("popupDefeat", ui.defeatObj);
		ui.txt_level_loser = Label("txt_level_loser", ui.popupDefeat);
		ui.eff_win = Prefab("eff_win");
		ui.trans_eff_win = new[] { Point(-2, 2), Point(0, 2), Point(2, 2) };
		ui.hideObj = new[] { Obj("hud") };

		Obj("GM_Coin").AddComponent<GM_Coin>().txt_coin = Label("txt_coin");
		Obj("UI_Boss").AddComponent<UI_Boss>().img_health = Obj("bar_boss").AddComponent<Image>();

		var random = Obj("Random_Item").AddComponent<Random_Item>();
		random.trans_item = new[] { Point(9, 0) };
		var eff = Prefab("eff_eat");
		var hp = Item<Item_Hp_Recover>("Item_Hp_Recover");
		hp.health = 30;
		hp.eff_eat_heal = eff;
		var mana = Item<Item_Mana_Recover>("Item_Mana_Recover");
		mana.mana = 30;
		mana.eff_eat_mana = eff;
		var bolt = Item<Item_Bolt_Recover>("Item_Bolt_Recover");
		bolt.health = 20;
		bolt.mana = 20;
		var coin = Item<Item_Coin>("Item_Coin");
		coin.coin = 50;
		coin.eff_eat_heal = eff;
		var shield = Item<Item_Sheild>("Item_Sheild");
		shield.time = 5;
		random.item = new[] { hp.gameObject, mana.gameObject, bolt.gameObject, coin.gameObject, shield.gameObject };

		// Two 20-wide backgrounds side by side at x 0 and x 20; their colliders are disabled, so
		// Step never tests them for contact.
		for (int i = 0; i < 2; i++)
		{
			var bg = Obj("background_" + i);
			bg.transform.position = new Vector3(20 * i, 0, 0);
			var box = Box(bg, 20, 10);
			box.enabled = false;
			bg.AddComponent<RepeatingBackground>();
		}
	}

	/// <summary>
	/// For an object made inactive here, components added later get Awake but no OnEnable, because
	/// Wake sends OnEnable only to live objects.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Prefabs are never live: they get no Awake, Start or Update, and act only through copies made
	/// by Instantiate or SmartPool.Spawn.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		return new GameObject(name) { prefab = true, tag = tag };
	}

	static GameObject Popup(string name, GameObject parent)
	{
		var go = Obj(name, parent);
		go.transform.localScale = new Vector3(0, 0, 0);
		return go;
	}

	static Text Label(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<Text>();
	}

	static Button Btn(string name)
	{
		var go = Obj(name);
		go.transform.position = new Vector3(108, 0, 0);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	static Sprite[] Sprites(params string[] names)
	{
		return names.Select(n => new Sprite { name = n }).ToArray();
	}

	static Transform Point(float x, float y)
	{
		var t = Obj("point").transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	/// <summary>
	/// The box is centred on the object: Step counts two boxes as touching when their centres are
	/// closer than half their summed sizes on both axes.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float w, float h)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	static GameObject Shot(string name, TYPE_BULLET type, DIRECTION direction, int damage)
	{
		var go = Prefab(name, "bullet");
		Box(go, 0.5f, 0.5f);
		var bullet = go.AddComponent<Bullet>();
		bullet.type_bullet = type;
		bullet.damage = damage;
		bullet.effVacham = Prefab("eff_vacham");
		// Points at the prefab's own transform. Instantiate remaps it to the copy's transform, as
		// it remaps every field that refers to one of the original's components.
		bullet.trans_vacham = go.transform;
		go.AddComponent<FlyObj>().direction = direction;
		return go;
	}

	static GameObject Boss(int i, GameObject bullet)
	{
		var go = Prefab("boss_" + i, "enemy");
		// Collider and GM_Boss both start disabled, so a copy neither collides nor updates until
		// something enables them.
		Box(go, 1, 2).enabled = false;
		var boss = go.AddComponent<GM_Boss>();
		boss.enabled = false;
		boss.health = 100 + 10 * i;
		boss.bullet = bullet;
		return go;
	}

	static GameObject Fighter(int i)
	{
		var go = Prefab("goku_" + i, "player");
		Box(go, 1, 2);
		var fighter = go.AddComponent<Attribute_Player>();
		// Copies take these as their maxima in Awake, so healing caps at 100 health and 200 mana;
		// bullet damage is power over 5 in integer division.
		fighter.health = 100;
		fighter.mana = 200;
		fighter.bullet = Shot("bullet_goku_" + i, TYPE_BULLET.PLAYER, DIRECTION.RIGHT, GM_Data.power_player[i] / 5);
		return go;
	}

	static T Item<T>(string name) where T : Component, new()
	{
		var go = Prefab(name);
		Box(go, 0.5f, 0.5f);
		var fly = go.AddComponent<FlyObj>();
		fly.direction = DIRECTION.LEFT;
		fly.speed = 3;
		return go.AddComponent<T>();
	}
}
