/*
 * Drives the end-of-game and example scenes with World.run commands and checks the results. The
 * tests cover the game-over score counting up and its restart and back buttons, and the win window
 * sliding in. They also cover bodies bouncing inside the view, the scene reloading on Space or a
 * tap on the hero, and the life bar and score drawn through the GUI stub. A banner test moves an
 * AdScript in and out and checks the type reported to a receiver object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
	class AdReceiver : MonoBehaviour
	{
		/// <summary>
		/// Starts at -1 so a receiver that was never told anything differs from any reported type,
		/// including 3.
		/// </summary>
		public int ended = -1;

		void adEnd(int type)
		{
			ended = type;
		}
	}

	[Fact]
	public void gameOverCountsTheScoreUpAndRestartsOrGoesBack()
	{
		World.fresh();
		Data.killTotal = 7;
		Engine.loadScene("gameover");
		World.run("wait 90");
		Text score = World.find<Text>("Canvas/ScoreLabel");
		// After 90 frames the label is still counting. By 190 frames it must read 140: 7 kills at
		// 20 each, the same rate as 5 kills giving 100 in scoreIsDrawnCentred.
		Assert.NotEqual("Score:140", score.text);
		World.run("wait 100");
		Assert.Equal("Score:140", score.text);
		World.run("tap restart");
		Assert.Equal(0, Data.killTotal);
		Assert.Equal("loading", Application.loadedLevelName);
		World.run("wait 20");
		Assert.Equal("level1", Application.loadedLevelName);

		Engine.loadScene("gameover");
		World.run("tap back", "wait 20");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void winWindowSlidesInAndRestartGoesToTheMenu()
	{
		World.load("gamewin");
		Data.scence = 3;
		World.run("wait 91");
		Assert.Equal(Vector3.zero, GameObject.Find("WinWindow").transform.position);
		World.run("tap restartBtn");
		// Restart resets the level number set to 3 above back to 0.
		Assert.Equal(0, Data.scence);
		World.run("wait 40");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void bodiesBounceInsideTheViewKeepingNinetyPercent()
	{
		World.load("newScene");
		Rigidbody2D body = GameObject.Find("Body1").rigidbody2D;
		// The half-width of the view, in world units, for a 960 by 540 screen with half-height 5:
		// 960 / 540 × 5 ≈ 8.89, less 0.5, about 8.39. The y limit of 4.5 below is likewise 5 less
		// 0.5.
		float width = 960 / 540f * 5 - 0.5f;
		bool bounced = false;
		for (int i = 0; i < 600; i++)
		{
			float vx = body.velocity.x;
			World.run("wait 1");
			foreach (string name in new[] { "Body1", "Body2" })
			{
				Vector3 p = GameObject.Find(name).transform.position;
				Assert.True(Math.Abs(p.x) <= width + 1e-3 && Math.Abs(p.y) <= 4.5f + 1e-3);
			}
			// The first frame is never taken as a bounce. After it, the first sign change of the x
			// velocity must reverse 90% of the speed, so vx 4 must become -3.6.
			if (!bounced && Math.Sign(body.velocity.x) != Math.Sign(vx) && i > 0)
			{
				bounced = true;
				Assert.Equal(-0.9f * vx, body.velocity.x, 3);
			}
		}
		Assert.True(bounced);
	}

	[Fact]
	public void spaceOverTheGroundOrATapOnTheHeroReloadsTheScene()
	{
		World.load("newScene");
		GameObject first = GameObject.Find("Hero");
		World.run("hold Space 1");
		// The Hero found before is gone after one second of Space, and the Hero found after is
		// gone after the tap; the scene name shows that each time the same scene came back.
		Assert.True(first == null);
		GameObject second = GameObject.Find("Hero");
		World.run("tap Hero");
		Assert.True(second == null);
		Assert.Equal("newScene", Application.loadedLevelName);
	}

	[Fact]
	public void lifeBarIsDrawnAtTheCorner()
	{
		World.load("newScene");
		World.run("wait 1");
		// Two draws only, at the top-left corner: the black bar 10 wide, then the red bar over it,
		// 3 wide.
		Assert.Equal(new[] { "DrawTexture (x:0.00, y:0.00, width:10.00, height:1.00) blood_black", "DrawTexture (x:0.00, y:0.00, width:3.00, height:1.00) blood_red" },
			GUI.draws.ConvertAll(d => d.ToString()).ToArray());
	}

	[Fact]
	public void bannerSlidesToTheCentreThenOutAndReportsItsEnd()
	{
		World.load("menu");
		AdScript ad = Scenes.with<AdScript>("Banner", null, -20, 3);
		ad.type = 3;
		AdReceiver receiver = Scenes.with<AdReceiver>("Receiver");
		World.run("wait 1");
		ad.onStart(receiver.gameObject);
		World.run("wait 90");
		// After 90 frames the banner, which started at x -20, is centred. At 150 frames no end has
		// been reported. By 210 it has left at x 20 and reported its type, 3.
		Assert.Equal(new Vector3(0, 0, 0), ad.transform.position);
		World.run("wait 60");
		Assert.Equal(-1, receiver.ended);
		World.run("wait 60");
		Assert.Equal(20, ad.transform.position.x);
		Assert.Equal(3, receiver.ended);
	}

	[Fact]
	public void scoreIsDrawnCentred()
	{
		World.load("menu");
		Data.killTotal = 5;
		GUI.draws.Clear();
		Data.DrawScore(0.5f);
		GUI.Drawn label = Assert.Single(GUI.draws);
		Assert.Equal("Score: 100", label.content);
		// 2x + width = 960 puts the label's centre at x 480, the middle of the 960-wide screen.
		// The next line puts its centre 135 above the middle in GUI y: 270 - 135 = 135.
		Assert.Equal(960, 2 * label.rect.x + label.rect.width, 3);
		Assert.Equal(540 / 2 - 135, label.rect.y + label.rect.height / 2, 3);
	}
}
