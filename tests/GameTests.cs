/*
 * xUnit tests that drive the game through Program.Run, as the console host would. Each test starts
 * a fresh world with Program.Start and its own temporary prefs file. Tests run one at a time
 * because the engine, PlayerPrefs and console output are static and shared. Begin sends the
 * console to log, so tests can check printed sound and ad lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : System.IDisposable
{
	StringWriter log = new StringWriter();
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty file, and Dispose
	/// deletes it.
	/// </summary>
	string prefs_file = Path.GetTempFileName();

	public void Dispose() { File.Delete(prefs_file); }

	/// <summary>
	/// Pointing PlayerPrefs at the test's file makes it reload from there, so seeded values are in
	/// place before Program.Start lets behaviours read them.
	/// </summary>
	void Begin(params (string key, int value)[] prefs)
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS", prefs_file);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		System.Console.SetOut(log);
		Program.Start();
	}

	// From Home through the level select into a fight, with "lv" as the chosen level.
	void Play(int level, int active)
	{
		Begin(("lv", level), ("active", active));
		Run("click btPlay", "click btPlay");
	}

	/// <summary>
	/// Each line must answer "ok", so a click that finds no method fails the test.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (var l in lines) Assert.Equal("ok", Program.Run(l));
	}

	static T Find<T>() { return Engine.Live<T>().FirstOrDefault(); }

	// Stops the random drops, so that only a test's own items reach the fighter.
	static void NoDrops()
	{
		// Destroys spawned items and the Random_Item spawner; the item prefabs stay, since they
		// are never live.
		foreach (var o in Engine.objects.Where(o => o.live && (o.name.StartsWith("Item") || o.GetComponent<Random_Item>() != null)).ToList()) Object.Destroy(o);
	}

	static string Sprite(Button b) { return b.GetComponent<Image>().sprite.name; }

	/// <summary>
	/// Checks that turning sound off silences the settings button's effect and turning it back on
	/// plays effect_0. Settings slide the buttons to x 3 within 0.6 s and back to 108. Begin is
	/// called again because the shop leaves Home.
	/// </summary>
	[Fact]
	public void HomeSettingsAndMenus()
	{
		Begin();
		var home = Find<GM_Home>();
		Run("click OnOffMusic", "click OnOffSound");
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("music", 1), PlayerPrefs.GetInt("sound", 1)));
		Assert.Equal(("music_off", "sound_off"), (Sprite(home.bt_music), Sprite(home.bt_sound)));
		log.GetStringBuilder().Clear();
		Run("click btSetting", "wait 0.6");
		Assert.DoesNotContain("sound:", log.ToString());
		Assert.Equal((3f, 3f), (home.bt_sound.transform.position.x, home.bt_music.transform.position.x));
		Run("click OnOffSound", "click btSetting", "wait 0.6");
		Assert.Contains("sound: effect_0", log.ToString());
		Assert.Equal(("sound_on", 1), (Sprite(home.bt_sound), PlayerPrefs.GetInt("sound")));
		Assert.Equal(108f, home.bt_music.transform.position.x);
		Run("click btShop");
		Assert.Equal("Shop", Engine.scene);
		Begin();
		Run("click btPlay");
		Assert.Equal("Fight", Engine.scene);
	}

	[Fact]
	public void HomeNoRepaintsButtons()
	{
		Begin(("music", 0));
		var home = Find<GM_Home>();
		home.bt_music.GetComponent<Image>().sprite = null;
		// The class prefix sends the click to GM_Home, even if an earlier object has a btNo
		// method.
		Run("click GM_Home.btNo");
		Assert.Equal(("music_off", "sound_on"), (Sprite(home.bt_music), Sprite(home.bt_sound)));
	}

	/// <summary>
	/// Escape opens the box at once, but timeScale drops to 0 only after the 0.2 s popup; btYes
	/// ends the run through Application.Quit.
	/// </summary>
	[Fact]
	public void ExitPrompt()
	{
		Begin();
		var exit = Find<GM_ExitGame>();
		Run("key Escape");
		Assert.True(exit.boxExit.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Run("wait 0.2");
		Assert.Equal((0f, 1f), (Time.timeScale, exit.popupExit.transform.localScale.x));
		Run("key Escape", "wait 0.2");
		Assert.Equal((false, 1f), (exit.boxExit.activeSelf, Time.timeScale));
		Run("click btQuit", "wait 0.2", "click btNo", "wait 0.2");
		Assert.Equal((false, 1f), (exit.boxExit.activeSelf, Time.timeScale));
		Assert.False(Engine.quit);
		Run("click btYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelect()
	{
		// With lv 2, locks 0 to 2 are off and lock 3 is on. Only the chosen level's mark shows,
		// and the scroll sits on page 2. The first btPlay is Home's and the second is the level
		// select's.
		Begin(("lv", 2));
		Run("click btPlay", "wait 0.3");
		var fight = Find<GM_Fight>();
		Assert.Equal(new[] { false, false, false, true }, fight.lockObj.Take(4).Select(o => o.activeSelf));
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 13).Where(i => fight.attachObj[i].activeSelf));
		Assert.Equal(2, Find<ScrollSnap>().page);
		Run("click btChoseBoss 1");
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 13).Where(i => fight.attachObj[i].activeSelf));
		Run("click btPlay");
		Assert.Equal(("Play", 1), (Engine.scene, PlayerPrefs.GetInt("cur_level")));
		Assert.Contains("ad: interstitial", log.ToString());
		Begin();
		Run("click btPlay", "click btBack");
		Assert.Equal("Home", Engine.scene);
	}

	[Fact]
	public void ShopBuysAndActivates()
	{
		// At 1499 coins, fighter 1 stays locked, and the warning is gone within 1.1 s. The shop is
		// reopened after coins change so it rereads them. A second buy of an owned fighter
		// activates it.
		Begin(("coin", 1499));
		Run("click btShop", "click showInfoGoku 1", "click buyPlayer");
		Assert.Contains(Engine.Live<Text>(), t => t.text == "Not enough Coin!");
		Assert.Equal((0, "status_locked"), (PlayerPrefs.GetInt("unlock_1"), Sprite(Find<GM_Shop>().bt_status)));
		Run("wait 1.1");
		Assert.DoesNotContain(Engine.Live<Text>(), t => t.text == "Not enough Coin!");
		PlayerPrefs.SetInt("coin", 1500);
		Run("click btBack", "click btShop", "click showInfoGoku 1", "click buyPlayer");
		Assert.Equal((1, "status_owned"), (PlayerPrefs.GetInt("unlock_1"), Sprite(Find<GM_Shop>().bt_status)));
		Assert.Equal((0, "0"), (PlayerPrefs.GetInt("coin"), Find<GM_Shop>().txt_coin.text));
		Run("click buyPlayer");
		Assert.Equal((1, "status_active"), (PlayerPrefs.GetInt("active"), Sprite(Find<GM_Shop>().bt_status)));
	}

	[Fact]
	public void FightSetUpAndWalkIn()
	{
		// Boss prefabs start with collider and GM_Boss disabled. The first shot is expected to
		// leave the level 3 boss at 130 (100 + 10 × 3), and the next takes it to 90.
		Play(3, 1);
		var map = Find<GM_Map>();
		Assert.Equal(("GOKU_2", "ANDRIL V2"), (map.txt_name_player.text, map.txt_name_enemy.text));
		var boss = Find<GM_Boss>();
		Run("click btAttack", "wait 1.2");
		Assert.Equal(130, boss.health);
		Run("click btAttack", "wait 0.8");
		Assert.Equal(90, boss.health);
	}

	[Fact]
	public void CombatWinsLevelZero()
	{
		// The level 0 boss starts at 100: one shot takes it to 80 and mana from 200 to 190. With 9
		// mana, btAttack does nothing. A second boss follows the first kill, and victory comes
		// only after it falls.
		Play(0, 0);
		NoDrops();
		Run("key C", "wait 1.1");
		var fighter = Find<Attribute_Player>();
		Run("click btAttack", "wait 0.6");
		Assert.Equal((80, 190), (Find<GM_Boss>().health, fighter.mana));
		fighter.mana = 9;
		Run("click btAttack", "wait 0.6");
		Assert.Equal((80, 9), (Find<GM_Boss>().health, fighter.mana));
		fighter.mana = 200;
		Find<GM_Boss>().health = 20;
		Run("click btAttack", "wait 0.6");
		Assert.False(Find<GM_UI>().victoryObj.activeSelf);
		Run("wait 1");
		Assert.Equal("ANDRIL V1", Find<GM_Map>().txt_name_enemy.text);
		Find<GM_Boss>().health = 20;
		Run("click btAttack", "wait 3");
		Assert.True(Find<GM_UI>().victoryObj.activeSelf);
		Assert.Equal(("10", 10, 1), (Find<GM_UI>().txt_coin_victory.text, PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("lv")));
	}

	[Fact]
	public void CombatShieldAndDefeat()
	{
		// The 4 s shield blocks boss bullets; afterwards one 10-damage hit takes health from 10 to
		// 0, shows defeat and hides the HUD.
		Play(0, 0);
		NoDrops();
		var fighter = Find<Attribute_Player>();
		fighter.PickUpShield(4, false);
		Run("wait 4");
		Assert.Equal(100, fighter.health);
		fighter.health = 10;
		Run("wait 2");
		Assert.Equal(0, fighter.health);
		Assert.True(Find<GM_UI>().defeatObj.activeSelf);
		Assert.False(Find<GM_UI>().hideObj[0].activeSelf);
	}

	[Fact]
	public void PickupsDoTheirJob()
	{
		// With the boss destroyed, only eaten items change the fighter. 90 + 30 and 190 + 30 cap
		// at 100 and 200, and the bolt item takes 50 to 70 for both. The shield then blocks a
		// 10-damage hit.
		Play(0, 0);
		var items = Find<Random_Item>().item;
		NoDrops();
		Object.Destroy(Find<GM_Boss>().gameObject);
		var fighter = Find<Attribute_Player>();
		fighter.health = 90;
		fighter.mana = 190;
		Eat(items[0], items[1]);
		Assert.Equal((100, 200), (fighter.health, fighter.mana));
		fighter.health = 50;
		fighter.mana = 50;
		Eat(items[2]);
		Assert.Equal((70, 70), (fighter.health, fighter.mana));
		Eat(items[3], items[4]);
		Assert.Equal(50, Find<GM_Coin>().getCoin());
		fighter._TruMau(10);
		Assert.Equal(70, fighter.health);
		Assert.DoesNotContain(Engine.objects, o => o.live && o.name.StartsWith("Item"));
	}

	static void Eat(params GameObject[] items)
	{
		// Copies are not prefabs, so Instantiate wakes them; the wait gives contacts time to
		// happen.
		foreach (var item in items) Object.Instantiate(item, new Vector3(-2, 0, 0), Quaternion.identity);
		Run("wait 0.6");
	}

	[Fact]
	public void FightMenu()
	{
		// Pause sets timeScale to 0 and resume sets it back to 1. Replay builds a new GM_Map.
		// nextScene raises cur_level from 0 to 1.
		Play(0, 0);
		Run("click showPause");
		Assert.Equal((0f, true), (Time.timeScale, Find<GM_UI>().pauseObj.activeSelf));
		Run("click btResume");
		Assert.Equal((1f, false), (Time.timeScale, Find<GM_UI>().pauseObj.activeSelf));
		var map = Find<GM_Map>();
		Run("click showPause", "click btRePlay");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(map, Find<GM_Map>());
		Run("click nextScene");
		Assert.Equal(("Play", 1), (Engine.scene, PlayerPrefs.GetInt("cur_level")));
		Assert.Equal("Lv 1", Find<GM_Map>().txt_lv.text);
		Run("click btMenu");
		Assert.Equal("Home", Engine.scene);
	}

	[Fact]
	public void BulletsExpireAndCollide()
	{
		// The boss is removed so only the test's bullets fly. A shot lives just under 5 s, and the
		// pool reuses the same object for the next shot. Player and enemy bullets that meet are
		// both deactivated.
		Play(0, 0);
		var enemy_bullet = Find<GM_Boss>().bullet;
		Object.Destroy(Find<GM_Boss>().gameObject);
		Run("click btAttack");
		var bullet = Find<Bullet>().gameObject;
		Run("wait 4.9");
		Assert.True(bullet.activeSelf);
		Run("wait 0.2");
		Assert.False(bullet.activeSelf);
		Run("click btAttack", "wait 4.9");
		Assert.True(bullet.activeSelf);
		Run("wait 0.2");
		var enemy = SmartPool.Spawn(enemy_bullet, new Vector3(3, 0, 0), Quaternion.identity);
		Run("click btAttack", "wait 0.5");
		Assert.Equal((false, false), (bullet.activeSelf, enemy.activeSelf));
	}

	[Fact]
	public void BackgroundRepeats()
	{
		// Both backgrounds move about 21 left in 2.1 s, so the one at 20 reaches about -1. The one
		// that left the screen is expected to jump 40 ahead, from about -21 to 19.
		Play(0, 0);
		var bg = Engine.Live<RepeatingBackground>().Select(b => b.transform).OrderBy(t => t.position.x).ToArray();
		Run("wait 2.1");
		Assert.Equal(19f, bg[0].position.x, 0.5f);
		Assert.Equal(-1f, bg[1].position.x, 0.5f);
	}
}
