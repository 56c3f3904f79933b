/*
 * Checks the scoring and pacing rules of a running game, entered through Play.IntoGame or a fresh
 * start followed by a Play click. Some tests shoot by aiming the crosshair with Play.Aim and
 * tapping the screen centre. Others call StartGame's methods directly and read its private fields
 * through Play.Field.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on: points, spawn pace, shot cooldown, lives and the high score.</summary>
public class RuleTests
{
	[Fact]
	public void PointsFallWhileAnAlienRises()
	{
		Play.IntoGame();
		GameObject alien = Play.WaitFor("Alien(Clone)");
		// The alien rises for 2 s before it is shot, so its score has fallen below 100 by then.
		Host.Wait(2);
		Play.Aim(alien.transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		int points = int.Parse(GameObject.Find("points").GetComponent<GUIText>().text);
		Assert.InRange(points, 96, 100);
	}

	[Fact]
	public void EachHitShortensTheSpawnIntervalInStages()
	{
		Play.IntoGame();
		StartGame game = Play.Terrain();
		// Points added with false leave the interval bound upper at 15.
		game.addPoints(10, false);
		Assert.Equal(15, Play.Field<float>(game, "upper"));
		// Each row gives a hit count, then the expected upper and lower bounds; for example, after
		// 13 hits upper is 5 and lower is about 2.
		float[,] after = { { 10, 5, 5 }, { 13, 5, 2 }, { 25, 2, 2 }, { 35, 2, 1.0001f }, { 40, 2, 1.0001f } };
		for (int hits = 1, row = 0; row < 5; hits++)
		{
			// The loop adds one point per hit until all five rows are checked, 40 hits in all,
			// which with the first 10 makes 50.
			game.addPoints(1, true);
			if (hits == after[row, 0])
			{
				Assert.Equal(after[row, 1], Play.Field<float>(game, "upper"), 3);
				Assert.InRange(Play.Field<float>(game, "lower"), after[row, 2] - 0.001f, after[row, 2] + 0.05f);
				row++;
			}
		}
		Host.Wait(0.15f);
		Assert.Equal("50", GameObject.Find("points").GetComponent<GUIText>().text);
	}

	[Fact]
	public void ShotsWaitHalfASecondBetween()
	{
		Play.IntoGame();
		Play.Aim(GameObject.Find("classicufo").transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		// This tap comes 0.2 s after the first and is ignored, so points stay at 10.
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		Assert.Equal("10", GameObject.Find("points").GetComponent<GUIText>().text);
		Host.Wait(0.2f);
		// By now 0.6 s have passed since the first shot, so this tap scores and points reach 20.
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		Assert.Equal("20", GameObject.Find("points").GetComponent<GUIText>().text);
	}

	[Fact]
	public void TheFifthHitEndsTheGameAndKeepsAHigherHighScore()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("points", 30);
		Host.Run("click Play");
		Host.Wait(0.1f);
		// Four hits leave the game running; the fifth shows gameover and stops time.
		for (int i = 0; i < 4; i++)
			Play.Terrain().playerHit();
		Assert.False(GameObject.Find("gameover"));
		Assert.Equal(1, Time.timeScale);
		Play.Terrain().playerHit();
		Assert.True(GameObject.Find("gameover"));
		Assert.Equal(0, Time.timeScale);
		// The game scored nothing, so the saved high score of 30 stays.
		Assert.Equal(30, PlayerPrefs.GetInt("points"));
	}
}
