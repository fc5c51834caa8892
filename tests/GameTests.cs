/*
 * Runs the game's scripts over scenes built by Level, one half-second frame at a time, and checks
 * the HUD, round timer, pause menu, wave display, targeting and music. The scene, the heard sound
 * and several statics are process-wide, so the constructor resets them and parallel runs are
 * disabled. Each test sends Start before its frames, as the engine would.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a scene of its own and runs the scripts as the engine does: Start once, then Update each frame.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each one and keeps a prior test's
	/// objects or target from leaking in.
	/// </summary>
	public GameTests()
	{
		GameObject.scene.Clear();
		AudioListener.heard.Clear();
		Readyup.gameStarted = false;
		EnemyMovement.target = null;
	}

	static void AssertOneTaggedAndChased(Level level)
	{
		// Fails unless exactly one player is tagged; the chased transform must be that player's.
		PlayerSetup tagged = Assert.Single(level.players.Select(p => p.GetComponent<PlayerSetup>()), setup => setup.isTagged);
		Assert.Same(tagged.transform, EnemyMovement.target);
	}

	[Fact]
	public void LineVisualizerRisesWithTheSummedLoudness()
	{
		// No Level here: only the line and the heard samples take part.
		lineVisualizer line = new GameObject("Line").AddComponent<lineVisualizer>();
		line.transform.localPosition = new Vector3(0f, 2f, 0f);
		for (int i = 0; i < 500; i++)
			AudioListener.heard.Add(i % 2 == 0 ? 0.02f : -0.02f);
		Level.Send("Start");
		Level.Frame();
		Assert.Equal(3f, line.transform.localPosition.y, 3);
	}

	[Fact]
	public void HudDrawsItsPlayersHealthAndHidesThePromptOnceTheRoundStarts()
	{
		Level level = new Level("Player 1");
		// 50 of the default 100 health should scale the fill to 0.5.
		level.players[0].GetComponent<PlayerManager>().currentHealth = 50;
		Level.Send("Start");
		Level.Frame();
		Assert.Equal(0.5f, level.healthbarFill.localScale.y);
		Assert.Equal("0", level.hud.timerText.text);
		Assert.True(level.hud.startGameText.gameObject.activeSelf);
		// Setting the flag directly, without StartGame, is enough to hide the prompt on the next
		// frame.
		Readyup.gameStarted = true;
		Level.Frame();
		Assert.False(level.hud.startGameText.gameObject.activeSelf);
	}

	[Fact]
	public void RoundTimerCountsWholeSecondsOfTheRound()
	{
		Level level = new Level("Player 1");
		Level.Send("Start");
		// These 1.5 s pass before the round starts and must not count.
		for (int i = 0; i < 3; i++)
			Level.Frame();
		Assert.Equal(0, PlayerUI.timer);
		level.readyup.StartGame();
		for (int i = 0; i < 4; i++)
			Level.Frame();
		// Four frames of 0.5 s make 2 s, yet the text reads 1, so the shown text lags the counter
		// by one frame.
		Assert.Equal(2, PlayerUI.timer);
		Assert.Equal("1", level.hud.timerText.text);
		Level.Frame();
		Assert.Equal("2", level.hud.timerText.text);
	}

	[Fact]
	public void EscapeTogglesThePauseMenu()
	{
		Level level = new Level("Player 1");
		Level.Send("Start");
		Level.Frame(KeyCode.Escape);
		Assert.True(level.pauseMenu.activeSelf);
		Assert.True(PauseMenu.isOn);
		// A fresh Escape press, since each frame replaces the key set, flips both back.
		Level.Frame(KeyCode.Escape);
		Assert.False(level.pauseMenu.activeSelf);
		Assert.False(PauseMenu.isOn);
	}

	[Fact]
	public void StartGameShowsEachPlayersWavesPicksATargetAndSwitchesTheMusic()
	{
		// Player 5 matches no WaveSequence number, so all its images must stay disabled.
		Level level = new Level("Player 1", "Player 2", "Player 5");
		Level.Send("Start");
		Assert.True(level.music.musicTracks[1].isPlaying);
		level.readyup.StartGame();
		foreach (GameObject player in level.players)
			for (int wave = 1; wave <= 4; wave++)
			{
				Image[] images = player.transform.FindChild("Graphics").FindChild("NameplateCanvas").FindChild("WaveSequence" + wave).GetComponentsInChildren<Image>();
				Assert.Equal(3, images.Length);
				Assert.All(images, image => Assert.Equal(player.name == "Player " + wave, image.enabled));
			}
		AssertOneTaggedAndChased(level);
		Assert.True(level.music.musicTracks[2].isPlaying);
		Assert.False(level.music.musicTracks[1].isPlaying);
	}

	[Fact]
	public void KRetargetsAndATargetAlreadyTaggedIsNeverPicked()
	{
		Level level = new Level("Player 1", "Player 2", "Player 3");
		Level.Send("Start");
		level.readyup.StartGame();
		Level.Frame(KeyCode.K);
		AssertOneTaggedAndChased(level);
		// Repeated because targets are drawn at random; with only the second player untagged it
		// must win every draw.
		for (int i = 0; i < 20; i++)
		{
			foreach (GameObject player in level.players)
				player.GetComponent<PlayerSetup>().isTagged = player != level.players[1];
			level.readyup.SetStartTarget();
			Assert.Same(level.players[1].transform, EnemyMovement.target);
		}
	}

	[Fact]
	public void ADestroyedTargetIsReplacedByAPlayerLeftUntilNoneIs()
	{
		Level level = new Level("Player 1", "Player 2");
		Level.Send("Start");
		level.readyup.StartGame();
		GameObject chased = EnemyMovement.target.gameObject;
		// A destroyed target compares equal to null, so the next frame must move the chase to the
		// player left.
		GameObject.Destroy(chased);
		Level.Frame();
		GameObject left = level.players.Single(p => p != chased);
		Assert.Same(left.transform, EnemyMovement.target);
		GameObject.Destroy(left);
		Level.Frame();
		Assert.True(EnemyMovement.target == null);
	}
}
