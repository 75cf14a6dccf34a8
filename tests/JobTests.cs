using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scenes and commands.</summary>
public class JobTests
{
	const string Fire = "tap 1180 620", Scope = "tap 200 620", Pause = "tap 1230 50";
	const string Resume = "tap 500 360", PauseRestart = "tap 500 480", PauseMainMenu = "tap 500 600";
	const string OverRestart = "tap 600 400", OverMainMenu = "tap 600 500";
	const string Rifle = "WavePoint1/Marine_Troop_rifle", Gunner = "WavePoint1/Marine_Troop_gun";
	const string RifleHead = Rifle + "/Marine_Troop_rifle_head";

	readonly StringWriter output = new StringWriter();

	static JobTests () { Scenes.Register(); }

	// Starts a scene as the example does, with the given "key=value" preferences, and plays 0.1 s.
	void Start (string scene, params string[] prefs)
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		foreach (string pref in prefs)
			PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		SceneManager.LoadScene(scene);
		Engine.Frame();
		GameGUI.isGameOver = false;
		Play("wait 0.1");
	}

	static void Play (params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	static GameObject Find (string path) { return GameObject.Find(path); }
	static bool Drawn (string what) { return GUI.drawn.Exists(d => d.StartsWith(what + " ")); }
	static int Pref (string key) { return PlayerPrefs.GetInt(key); }

	static bool FacesPlayer (Transform t)
	{
		return Vector3.Dot(t.forward, (Camera.main.transform.position - t.position).normalized) > 0.99f;
	}

	static void AssertStandsStill (Transform t)
	{
		Vector3 at = t.position;
		Play("wait 0.5");
		Assert.Equal(at, t.position);
	}

	[Fact]
	public void Shooting_TheFireButtonHitsWhatTheCameraLooksAt ()
	{
		Start("Level1.1");
		Camera.main.transform.rotation = Quaternion.Euler(-60, 0, 0);
		Play(Fire, "wait 0.1");
		Assert.Equal(0, Hit_Body.gotHits);
		Assert.Null(Find("HitSound"));

		Play("look " + Rifle, Fire, "wait 0.1");
		Assert.Equal(1, Hit_Body.gotHits);
		Assert.NotNull(Find("HitSound"));
		Assert.Null(Find("Bullet"));
		AssertStandsStill(Find(Rifle).transform);
	}

	[Fact]
	public void Kills_AHeadHitKillsAtOnceAndScoresFourSecondsLater ()
	{
		Start("Level1.1");
		Play("look " + RifleHead, Fire, "wait 0.1");
		Assert.Equal("Daying_on_belt", Find(Rifle).GetComponent<Animation>().playing);
		Assert.True(Drawn("texture headshot"));
		Play("wait 3.7");
		Assert.Equal(0, Pref("CurrentScore"));
		Assert.NotNull(Find(Rifle));
		Play("wait 0.3");
		Assert.Equal(5, Pref("CurrentScore"));
		Assert.Null(Find(Rifle));
	}

	[Fact]
	public void Kills_ABodyHitStopsTheSoldierAndTheSecondKills ()
	{
		Start("Level1.1");
		Play("look " + Gunner + "/Marine_Troop_gun_body", Fire, "wait 0.1");
		Animation clip = Find(Gunner).GetComponent<Animation>();
		Assert.Equal("Walk", clip.playing);
		Assert.True(FacesPlayer(Find(Gunner + "/Marine_Troop_gun_body").transform));
		AssertStandsStill(Find(Gunner).transform);

		Play(Fire, "wait 0.1");
		Assert.Equal("MG_Die_on_belt", clip.playing);
		Assert.False(Drawn("texture headshot"));
		Play("wait 4");
		Assert.Equal(5, Pref("CurrentScore"));
		Assert.Null(Find(Gunner));
	}

	[Fact]
	public void FiringBack_AfterAKillTheOthersAttackUntilTheDamageBarPassesOne ()
	{
		Start("Level1.1");
		Play("look " + RifleHead, Fire, "wait 4.1");
		// Three soldiers fire back for 3 s, each flashing about once a second.
		int flashes = 0;
		for (int i = 0; i < 180; i++)
		{
			Play("wait 0.01");
			if (Find("MuzzleFlash(Clone)") != null) flashes++;
		}
		Assert.InRange(flashes, 1, 9);
		Assert.True(FacesPlayer(Find(Gunner).transform));
		Assert.True(Drawn("texture LightBlood"));
		Assert.InRange(GameGUI.progress, 0.01f, 1);
		Assert.False(GameGUI.isGameOver);

		GameGUI.progress = 0.999f;
		Play("wait 0.1");
		Assert.True(GameGUI.isGameOver);
		Assert.True(Drawn("texture labelGameOver"));
	}

	[Fact]
	public void FiringBack_InWaveTwoAHitAlertsThePartner ()
	{
		Start("Level1.1");
		PlayerPrefs.SetInt("CurrentScore", 10);
		Play("wait 0.1");
		Assert.Equal(2, Pref("WavePoints"));
		Transform partner = GameObject.FindWithTag("Enemy22").transform;
		Play("look WavePoint2/Marine_Troop_rifle", Fire, "wait 0.1");
		Assert.True(FacesPlayer(partner));
		AssertStandsStill(partner);

		Play("look WavePoint2/Marine_Troop_rifle/Marine_Troop_rifle_head", Fire, "wait 4.1");
		Assert.Null(GameObject.FindWithTag("Enemy21"));
		Play("look WavePoint2/Marine_Troop_rifle", Fire, "wait 0.1");
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void Countdown_CountsFromFiftyStandsWhilePausedAndEndsTheGame ()
	{
		Start("Level1.1");
		Assert.True(Drawn("label \"00:50\""));
		Play("wait 10");
		Assert.True(Drawn("label \"00:40\""));
		Play("key Escape", "wait 5");
		Assert.True(Drawn("label \"00:40\""));
		Play("key Escape", "wait 0.1");
		Assert.True(Drawn("label \"00:40\""));
		Play(Pause, "wait 2", Pause, "wait 2", Resume, "wait 0.1");
		Assert.True(Drawn("label \"00:40\""));
		Play("wait 39.3");
		Assert.False(GameGUI.isGameOver);
		Play("wait 0.5");
		Assert.True(GameGUI.isGameOver);
		Assert.True(Drawn("label \"00:00\""));
	}

	[Fact]
	public void Pause_ResumesRestartsOrBanksTheScoreForTheMainMenu ()
	{
		Start("Level1.1", "TotalCash=7");
		Play(Pause);
		Assert.Contains("ad: PauseMenuAD", output.ToString());
		Assert.True(Drawn("texture labelPause"));
		Play(Resume, "wait 0.1");
		Assert.False(GameGUI.isPause);
		Assert.True(Drawn("button texFire"));

		PlayerPrefs.SetInt("CurrentScore", 5);
		Play("key Escape", PauseRestart, "wait 0.1");
		Assert.Equal(2, output.ToString().Split("scene Level1.1 loaded").Length - 1);
		Assert.Equal(7, Pref("TotalCash"));

		PlayerPrefs.SetInt("CurrentScore", 5);
		Play("key Escape", PauseMainMenu, "wait 0.1");
		Assert.Equal(12, Pref("TotalCash"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverMenu_RestartAndMainMenuBankTheScoreAndShowTheirAds ()
	{
		Start("Level1.1", "TotalCash=7");
		PlayerPrefs.SetInt("CurrentScore", 5);
		GameGUI.isGameOver = true;
		Play("wait 0.1", OverRestart, "wait 0.1");
		Assert.Equal(12, Pref("TotalCash"));
		Assert.Contains("ad: GameOverAD", output.ToString());
		Assert.False(GameGUI.isGameOver);
		Assert.Equal(0, Pref("CurrentScore"));

		PlayerPrefs.SetInt("CurrentScore", 5);
		GameGUI.isGameOver = true;
		Play("wait 0.1", OverMainMenu, "wait 0.1");
		Assert.Equal(17, Pref("TotalCash"));
		Assert.Contains("ad: MainMenuAD", output.ToString());
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Waves_ScoreThresholdsSwitchWavePointsAndBringEnemiesBack ()
	{
		Start("Level1.1");
		Play("look " + RifleHead, Fire, "wait 4.1");
		Assert.Equal(1, Pref("WavePoints"));
		Assert.Null(Find(Rifle));

		PlayerPrefs.SetInt("CurrentScore", 10);
		Play("wait 0.1");
		Assert.Equal(2, Pref("WavePoints"));
		Assert.Equal(1, Pref("Level1:2"));
		Assert.Contains("Scene 'World1' couldn't be loaded", output.ToString());
		Assert.Contains("ad: GameOverAD", output.ToString());
		Assert.Null(Find("WavePoint1"));

		PlayerPrefs.SetInt("CurrentScore", 20);
		Play("wait 0.1");
		Assert.Equal(2, Pref("WavePoints"));
		PlayerPrefs.SetInt("CurrentScore", 25);
		Play("wait 0.1");
		Assert.NotNull(Find("WavePoint3"));
		Assert.Null(Find("WavePoint2"));

		Hit_Body.gotHits = 1;
		PlayerPrefs.SetInt("CurrentScore", 45);
		Play("wait 0.1");
		Assert.Equal(4, Pref("WavePoints"));
		Assert.Equal(0, Hit_Body.gotHits);
		Assert.Equal("Walk", Find(Rifle).GetComponent<Animation>().playing);
		Assert.Null(Find("WavePoint3"));

		PlayerPrefs.SetInt("CurrentScore", 70);
		Play("wait 0.1");
		PlayerPrefs.SetInt("CurrentScore", 140);
		Play("wait 0.1");
		Assert.Equal(6, Pref("WavePoints"));
		Play("look " + RifleHead, Fire, "wait 0.1");
		Assert.True(Drawn("label \"Your Score: 140\""));
		Play("wait 4.1");
		Assert.True(Drawn("label \"Your Score: 145\""));
	}

	[Fact]
	public void Scope_ZoomButtonsAndTheScopeButtonSwapTheFieldOfView ()
	{
		Start("Level1.1");
		Play("send Player GameGUI.Zoom");
		Assert.Equal(30, Camera.main.fieldOfView);
		Assert.NotNull(Find("zOUT"));
		Assert.Null(Find("zIN"));
		Play("send Player GameGUI.Zoom");
		Assert.Equal(30, Camera.main.fieldOfView);
		Play("send Player GameGUI.ZoomOut");
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.NotNull(Find("zIN"));

		Play(Scope);
		Assert.Equal(30, Camera.main.fieldOfView);
		Play(Scope);
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Theory]
	[InlineData(false, "muted", true)]
	[InlineData(true, "enabled", false)]
	[InlineData(true, "loud", true)]
	public void Sound_TheSettingPausesOrResumesTheListener (bool before, string setting, bool paused)
	{
		AudioListener.pause = before;
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Sound", setting);
		SceneManager.LoadScene("Level1.1");
		Engine.Frame();
		Assert.Equal(paused, AudioListener.pause);
	}

	[Fact]
	public void Cars_ACoupeVanishesAtItsRoutesEndAndAnotherCarEndsTheGame ()
	{
		Start("Level1.2", "sound=1");
		Assert.True(Find("Sedan").GetComponent<AudioSource>().isPlaying);
		Play("wait 1.4");
		Assert.True(Find("Sedan").transform.forward.z > 0.99f);
		Play("wait 2");
		Assert.True(Find("Sedan").transform.forward.x > 0.9f);
		Assert.NotNull(Find("Coupe"));
		Play("wait 2.5");
		Assert.Null(Find("Coupe"));
		Assert.False(GameGUI.isGameOver);
		Play("wait 1");
		Assert.True(GameGUI.isGameOver);
		Assert.True(Drawn("texture labelGameOver"));
	}

	[Fact]
	public void Banner_ShowsTheStoredTurnAfterTwoSecondsAndATapOpensItsLink ()
	{
		CrossMarket.Hide();
		Start("MainMenu", "crossmarketNum=5");
		Assert.False(Drawn("button"));
		Play("wait 2");
		Assert.True(Drawn("button game3"));
		Assert.Equal(3, Pref("crossmarketNum"));
		Play("tap 96 96", "wait 0.1");
		Assert.Contains("open URL https://example.com/game3", output.ToString());
		Assert.True(Drawn("button game1"));
		CrossMarket.Hide();
		Play("wait 0.1");
		Assert.False(Drawn("button"));

		Application.LoadLevel("MainMenu");
		Play("wait 2.1");
		Assert.True(Drawn("button game2"));
	}

	[Fact]
	public void Water_GerstnerDisplaceBringsItsWaterBaseAndSwitchesDisplacement ()
	{
		Start("Level1.1");
		WaterBase water = Find("Water").GetComponent<WaterBase>();
		Assert.True(water.vertexDisplacement);
		Find("Water").GetComponent<GerstnerDisplace>().enabled = false;
		Assert.False(water.vertexDisplacement);
	}

	[Fact]
	public void Grayscale_TheCameraPictureGoesThroughTheRampMaterial ()
	{
		Start("Level1.1");
		GrayscaleEffect effect = Find("Player").GetComponent<GrayscaleEffect>();
		effect.rampOffset = 0.3f;
		Play("wait 0.02");
		RenderTexture picture = Camera.main.picture;
		Assert.Equal("camera", picture.source.name);
		Assert.Same(effect.textureRamp, picture.material.GetTexture("_RampTex"));
		Assert.Equal(0.3f, picture.material.GetFloat("_RampOffset"));
	}
}
