// The game's scenes, built in code: the host's stand-in for the scene files, which are not written.
// Textures and styles are blank ones named after their fields.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
	public static void Register ()
	{
		SceneManager.Register("Level1.1", Level);
		SceneManager.Register("MainMenu", MainMenu);
		SceneManager.Register("Level1.2", () => { Level(); Car("Coupe", -4); Car("Sedan", 4); });
	}

	static void Fill (Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
	}

	static void Level ()
	{
		GameObject player = new GameObject("Player");
		player.tag = "MainCamera";
		player.transform.position = new Vector3(0, 1.7f, 0);
		player.AddComponent<Camera>();
		player.AddComponent<AudioListener>();
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		player.AddComponent<GunHanddle>();
		GameGUI gui = player.AddComponent<GameGUI>();
		Fill(gui);
		gui.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		gui.zIN = new GameObject("zIN");
		gui.zOUT = new GameObject("zOUT");
		gui.zOUT.SetActive(false);
		GrayscaleEffect grayscale = player.AddComponent<GrayscaleEffect>();
		Fill(grayscale);
		grayscale.shader = Shader.Find("Hidden/Grayscale Effect");
		grayscale.rampOffset = 0.1f;

		GameObject flame = GameObject.Prefab("MuzzleFlash");
		gui.wavePoint1 = new GameObject("WavePoint1");
		gui.wavePoint2 = new GameObject("WavePoint2");
		gui.wavePoint3 = new GameObject("WavePoint3");
		GameObject[] wave1 = { Soldier(gui.wavePoint1, "rifle", "Enemy", -6, 30, player, flame), Soldier(gui.wavePoint1, "gun", "Untagged", 6, 30, player, flame) };
		GameObject[] wave2 = { Soldier(gui.wavePoint2, "rifle", "Enemy21", -12, 40, player, flame), Soldier(gui.wavePoint2, "rifle", "Enemy22", 12, 40, player, flame) };
		GameObject[] wave3 = { Soldier(gui.wavePoint3, "rifle", "Enemy31", -8, 50, player, flame), Soldier(gui.wavePoint3, "rifle", "Enemy32", 8, 50, player, flame) };
		gui.wavePoint3.SetActive(false);
		gui.enemyArrayWave4 = wave1.Concat(wave2).ToArray();
		gui.enemyArrayWave5 = wave1.Concat(wave3).ToArray();
		gui.enemyArrayWave6 = wave1.Concat(wave2).Concat(wave3).ToArray();

		new GameObject("Water").AddComponent<GerstnerDisplace>();
	}

	// A soldier with its own collider (the legs and gun) and a body and a head collider above it, each with Hit_Body.
	static GameObject Soldier (GameObject wave, string kind, string tag, float x, float z, GameObject player, GameObject flame)
	{
		string name = "Marine_Troop_" + kind;
		GameObject soldier = Part(name, wave, new Vector3(x, 0.5f, z), 1);
		soldier.tag = tag;
		soldier.transform.rotation = Quaternion.Euler(0, 90, 0);
		soldier.AddComponent<Animation>();
		soldier.AddComponent<iMove>();
		GameObject muzzle = new GameObject("flamePos");
		muzzle.transform.parent = soldier.transform;
		muzzle.transform.position = new Vector3(x, 1.2f, z - 0.6f);
		foreach (GameObject part in new[] { soldier, Part(name + "_body", soldier, new Vector3(x, 1.3f, z), 0.6f), Part(name + "_head", soldier, new Vector3(x, 1.75f, z), 0.3f) })
		{
			Hit_Body hitBody = part.AddComponent<Hit_Body>();
			Fill(hitBody);
			hitBody.player = player;
			hitBody.model = soldier.transform;
			hitBody.flame = flame;
			hitBody.flamePos = muzzle.transform;
		}
		return soldier;
	}

	static GameObject Part (string name, GameObject parent, Vector3 position, float size)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.transform.position = position;
		part.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return part;
	}

	static void MainMenu ()
	{
		CrossMarket banner = new GameObject("CrossMarket").AddComponent<CrossMarket>();
		banner.tex = new Texture[] { new Texture2D(1, 1) { name = "game1" }, new Texture2D(1, 1) { name = "game2" }, new Texture2D(1, 1) { name = "game3" } };
		banner.links = new[] { "https://example.com/game1", "https://example.com/game2", "https://example.com/game3" };
	}

	// A car that drives two waypoints from in front of the player; a "Coupe" has no engine sound.
	static void Car (string name, float x)
	{
		GameObject car = new GameObject(name);
		car.transform.position = new Vector3(x, 0, 10);
		car.AddComponent<Rigidbody>();
		if (name != "Coupe")
			car.AddComponent<AudioSource>();
		CarAI ai = car.AddComponent<CarAI>();
		ai.wayPoints = new[] { new GameObject(name + "Point1"), new GameObject(name + "Point2") };
		ai.wayPoints[0].transform.position = new Vector3(x, 0, 16);
		ai.wayPoints[1].transform.position = new Vector3(x * 3, 0, 16);
		ai.PositionInFrontOfPlayer = ai.wayPoints[0];
	}
}
