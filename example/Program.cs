// Plays the Unity engine's part: builds the level that the scripts expect, feeds keys and sound, and runs
// the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the scripts look up: a music player with three tracks, a HUD with its texts
/// and private fields, and players tagged "Player", each with a
/// Graphics/NameplateCanvas/WaveSequence1..4 tree of three images.
/// </summary>
public class Level
{
	public MusicController music;
	public PlayerUI hud;
	public RectTransform healthbarFill;
	public GameObject pauseMenu;
	public GameObject[] players;
	public Readyup readyup;
	public lineVisualizer visualizer;

	public Level(params string[] playerNames)
	{
		music = new GameObject("Music").AddComponent<MusicController>();
		// SwitchTrack indexes these, so there must be three; the tests expect track 1 after Start
		// and track 2 once the round starts.
		music.musicTracks = new AudioSource[3];
		for (int i = 0; i < 3; i++)
			music.musicTracks[i] = new GameObject("Track " + i).AddComponent<AudioSource>();

		hud = new GameObject("PlayerUI").AddComponent<PlayerUI>();
		hud.startGameText = new GameObject("StartGameText").AddComponent<Text>();
		hud.timerText = new GameObject("TimerText").AddComponent<Text>();
		healthbarFill = new GameObject("HealthbarFill").AddComponent<RectTransform>();
		pauseMenu = new GameObject("PauseMenu");
		// Starts hidden so the first Escape shows it.
		pauseMenu.SetActive(false);
		// The level's serialized values of the HUD's private fields.
		typeof(PlayerUI).GetField("healthbarFill", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud, healthbarFill);
		typeof(PlayerUI).GetField("pauseMenu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud, pauseMenu);

		// The tag lets the scripts find players by tag, and the name drives both "leave NAME" and
		// the waves test, where "Player 2" matches WaveSequence2.
		players = playerNames.Select(name => new GameObject(name) { tag = "Player" }).ToArray();
		foreach (GameObject player in players)
		{
			player.AddComponent<PlayerManager>();
			player.AddComponent<PlayerSetup>();
			Transform canvas = Child(Child(player.transform, "Graphics"), "NameplateCanvas");
			// Every image starts disabled, so only those the round start enables count as shown.
			for (int wave = 1; wave <= 4; wave++)
			{
				Transform sequence = Child(canvas, "WaveSequence" + wave);
				for (int i = 0; i < 3; i++)
					Child(sequence, "Wave").gameObject.AddComponent<Image>().enabled = false;
			}
		}

		readyup = new GameObject("Readyup").AddComponent<Readyup>();
		visualizer = new GameObject("LineVisualizer").AddComponent<lineVisualizer>();
	}

	/// <summary>
	/// Each call makes a new object even for a repeated name, which is how a sequence gets three
	/// "Wave" siblings.
	/// </summary>
	static Transform Child(Transform parent, string name)
	{
		Transform child = new GameObject(name).transform;
		child.SetParent(parent);
		return child;
	}

	/// <summary>
	/// Iterates over a copy because Destroy removes objects from the scene list, and changing it
	/// mid-loop would throw.
	/// </summary>
	public static void Send(string message)
	{
		foreach (GameObject gameObject in GameObject.scene.ToArray())
			gameObject.SendMessage(message);
	}

	// One frame of 0.5 s with these keys pressed.
	public static void Frame(params KeyCode[] keys)
	{
		// Replaces the last frame's keys, so a key counts as pressed only in the frame that lists
		// it.
		Input.keysDown = new HashSet<KeyCode>(keys);
		// Two frames per second: four frames make two seconds of round time.
		Time.deltaTime = 0.5f;
		Send("Update");
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// A 16-bit PCM mono WAV file: the sample rate is in the header, the samples in the data chunk.
		byte[] wav = File.ReadAllBytes(args[0]);
		// In the canonical header the sample rate is the 4 bytes at offset 24.
		int sampleRate = BitConverter.ToInt32(wav, 24);
		// Chunks follow the 12-byte RIFF header as a 4-byte id, a 4-byte size and the body; a
		// 16-byte "fmt " chunk at 12 moves the search to 12 + 8 + 16 = 36.
		int data = 12;
		while (Encoding.ASCII.GetString(wav, data, 4) != "data")
			data += 8 + BitConverter.ToInt32(wav, data + 4);
		// Two bytes per sample, so a 1000-byte data chunk gives 500 samples.
		float[] sound = new float[BitConverter.ToInt32(wav, data + 4) / 2];
		for (int i = 0; i < sound.Length; i++)
			sound[i] = BitConverter.ToInt16(wav, data + 8 + 2 * i) / 32768f;

		// Arguments after the sound file name the players.
		Level level = new Level(args.Skip(1).ToArray());
		Level.Send("Start");
		string line;
		// Each input line is one frame; the run ends when input ends.
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			List<KeyCode> keys = new List<KeyCode>();
			// "ready" starts the round, "leave NAME" destroys that player, and other words are key
			// names matched without case; unknown words are ignored.
			if (line.Trim() == "ready")
				level.readyup.StartGame();
			else if (line.StartsWith("leave "))
				GameObject.Destroy(GameObject.scene.Find(g => g.tag == "Player" && g.name == line.Substring(6).Trim()));
			else
				foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
					if (Enum.TryParse(word, true, out KeyCode key))
						keys.Add(key);

			// The sound played up to this frame's time, then silence.
			while (AudioListener.heard.Count < frame * sampleRate / 2)
				AudioListener.heard.Add(AudioListener.heard.Count < sound.Length ? sound[AudioListener.heard.Count] : 0f);
			// With 0.5 s frames, frame n has heard n * sampleRate / 2 samples: 66150 at frame 3
			// for 44100 Hz.
			Level.Frame(keys.ToArray());

			// Destroyed players fail p != null and drop out of the wave list; the track is -1 when
			// none plays, and a destroyed target prints "nobody".
			Console.WriteLine("frame {0}: timer {1}, health {2}, pause menu {3}, start prompt {4}, chasing {5}, waves shown: {6}, track {7}, line y {8:0.000}",
				frame, level.hud.timerText.text, level.healthbarFill.localScale.y,
				level.pauseMenu.activeSelf ? "shown" : "hidden",
				level.hud.startGameText.gameObject.activeSelf ? "shown" : "hidden",
				EnemyMovement.target == null ? "nobody" : EnemyMovement.target.name,
				string.Join(", ", level.players.Where(p => p != null && p.transform.GetComponentsInChildren<Image>().Any(i => i.enabled)).Select(p => p.name)),
				Array.FindIndex(level.music.musicTracks, t => t.isPlaying),
				level.visualizer.transform.localPosition.y);
		}
	}
}
