// The host's part (Unity is not here): registers the scenes, runs the engine stand-in's frame loop and
// takes the player's commands from stdin, one a line. An argument names the first scene.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Level1.1");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
		// Unity saves the preferences on quit.
		PlayerPrefs.Save();
	}

	public static void Run (string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Console.WriteLine("> " + command);
		switch (words[0])
		{
			case "wait":
				for (double t = 0; t < Number(words[1]) - 1e-6; t += Time.deltaTime) Engine.Frame();
				break;
			case "tap":
				Input.Tap(Number(words[1]), Number(words[2]));
				Engine.Frame();
				break;
			case "key":
				Input.Release(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame();
				break;
			case "look":
				GameObject target = GameObject.Find(words[1]);
				if (target) Camera.main.transform.LookAt(target.transform);
				else Console.WriteLine("no active object " + words[1]);
				break;
			case "send":
				// "Script.Method" calls that script's method, as a UI button's On Click entry names it.
				GameObject receiver = GameObject.Find(words[1]);
				string[] call = words[2].Split('.');
				Component script = receiver.GetComponent(call[0]);
				if (call.Length == 1) receiver.SendMessage(call[0]);
				else script.GetType().GetMethod(call[1]).Invoke(script, null);
				break;
			case "screen":
				Screen();
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, tap X Y, key NAME, look NAME, send NAME [SCRIPT.]METHOD, screen");
				break;
		}
	}

	static float Number (string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Screen ()
	{
		Console.WriteLine("time " + Time.time.ToString("F2") + " s, scene " + Application.loadedLevelName + (Camera.main ? ", field of view " + Camera.main.fieldOfView : "") + (AudioListener.pause ? ", sound paused" : ""));
		foreach (string drawn in GUI.drawn)
			Console.WriteLine("  " + drawn);
		foreach (Transform t in GameObject.FindObjectsOfType<Transform>())
		{
			GameObject g = t.gameObject;
			Animation animation = g.GetComponent<Animation>();
			AudioSource sound = g.GetComponent<AudioSource>();
			Console.WriteLine("  " + g.Path() + " " + g.transform.position + (animation ? ", animation " + animation.playing : "") + (sound && sound.isPlaying ? ", sound playing" : ""));
		}
		Camera view = Camera.main;
		if (view && view.picture && view.picture.material)
			Console.WriteLine("  picture through " + view.picture.material.name + ": _RampTex " + view.picture.material.GetTexture("_RampTex")?.name + ", _RampOffset " + view.picture.material.GetFloat("_RampOffset"));
	}
}
