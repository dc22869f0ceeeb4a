/*
 * Tests the menu, scenario, map and scene-5 scenes through the Play helpers: what each scene does
 * to prefs on start, what its taps and the Escape key lead to, and, in scene 5, the tilted ball,
 * the follower and the camera's projection.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartResetsTheRunAndShowsTheSettings()
	{
		// Starting the menu sets NEXT and NIVEL to 0 and removes BONUS.
		Start(1, "NEXT=4;NIVEL=9;BONUS=2");
		Assert.Equal(0, PlayerPrefs.GetInt("NEXT"));
		Assert.Equal(0, PlayerPrefs.GetInt("NIVEL"));
		Assert.False(PlayerPrefs.HasKey("BONUS"));
		Assert.Equal("img_muzica_off", Texture("Muzica"));
		Assert.Equal("img_sunete_off", Texture("Sunete"));
		Assert.Equal(new Vector3(5, 5, 0), Find("Quad").transform.localScale);
	}
}

public class MenuTapTests : Play
{
	[Fact]
	public void MuzicaSwitchesTheMusic()
	{
		Start(1);
		Run("tap Muzica");
		Assert.Equal(1, PlayerPrefs.GetInt("MUZICA"));
		Assert.Equal("img_muzica_on", Texture("Muzica"));
		Assert.True(Find("Ambianta").audio.isPlaying);
		Run("tap Muzica");
		Assert.Equal(0, PlayerPrefs.GetInt("MUZICA"));
		Assert.Equal("img_muzica_off", Texture("Muzica"));
		Assert.False(Find("Ambianta").audio.isPlaying);
	}

	[Fact]
	public void SuneteSwitchesTheButtonSounds()
	{
		// Button sounds are off until Sunete is tapped, so this first Play tap prints no button
		// sound.
		Start(1);
		Run("tap Play");
		Assert.DoesNotContain("sunet_buton", output.ToString());
		Start(1);
		Run("tap Sunete");
		Assert.Equal(1, PlayerPrefs.GetInt("SUNETE"));
		Assert.Equal("img_sunete_on", Texture("Sunete"));
		Run("tap Play");
		Assert.Contains("sound sunet_buton plays once", output.ToString());
	}

	[Fact]
	public void PlayLikeAndEscape()
	{
		Start(1);
		Run("tap Like");
		Assert.Contains("open https://", output.ToString());
		Run("tap Play");
		Assert.Equal(2, Application.loadedLevel);
		Start(1);
		Run("key Escape");
		// Escape on the menu sets Engine.quit instead of loading a scene.
		Assert.True(Engine.quit);
	}
}

public class ScenarioTests : Play
{
	[Fact]
	public void APageChoosesItsScenario()
	{
		Start(2);
		Run("tap 1");
		Assert.Equal(1, PlayerPrefs.GetInt("SCENARIU"));
		Assert.Equal(3, Application.loadedLevel);
		Start(2);
		Run("key Escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void NextAndPreviousSlideThePages()
	{
		Start(2);
		// With no prefs Next_scenario is absent; S1N34=2 makes it appear.
		Assert.False(Find("Next_scenario"));
		Start(2, "S1N34=2");
		Run("tap Next_scenario", "wait 1");
		Assert.True(Find("Previous"));
		Assert.False(Find("Next_scenario") || Find("1"));
		// After the 1 s slide, page 2 sits within 0.25 of x = 0.
		Assert.InRange(Find("2").transform.position.x, -0.25f, 0.25f);
		Run("tap Previous", "wait 1");
		Assert.InRange(Find("1").transform.position.x, -0.25f, 0.25f);
		Assert.False(Find("Previous") || Find("2"));
		Assert.True(Find("Next_scenario"));
		// With S3N0 set to 1, Next_scenario still shows on page 2.
		PlayerPrefs.SetInt("S3N0", 1);
		Run("tap Next_scenario", "wait 1");
		Assert.True(Find("Next_scenario"));
	}
}

public class MapTests : Play
{
	[Fact]
	public void TheMapUnlocksTheNextLevelAndStartsIt()
	{
		Start(3, "SCENARIU=2;NIVEL=0;MUZICA=1;INALTIME=3;LATIME=3");
		// Entering the map sets S2N0 to 2 and S2N1 to 1, and raises NIVEL from 0 to 1.
		Assert.Equal(2, PlayerPrefs.GetInt("S2N0"));
		Assert.Equal(1, PlayerPrefs.GetInt("S2N1"));
		Assert.Equal(1, PlayerPrefs.GetInt("NIVEL"));
		// After 2.5 s level 1 shows the full-basket image and level 2 is tinted 140/255, checked
		// to 4 places; 0.6 s later scene 4 loads with music on.
		Run("wait 2.5");
		Assert.Equal("img_cos_plin", Texture("1"));
		Assert.Equal(140f / 255, Find("2").renderer.material.color.r, 4);
		Run("wait 0.6");
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(Find("Ambianta").audio.isPlaying);
		// With NIVEL=34 the map returns to scene 2 after 2.1 s and plays the menu music.
		Start(3, "NIVEL=34");
		Run("wait 2.1");
		Assert.Equal(2, PlayerPrefs.GetInt("S2N34"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("ambianta_meniu", Find("Ambianta").audio.clip.name);
		Assert.True(Find("Ambianta").audio.isPlaying);
	}

	[Fact]
	public void AReplayedLevelKeepsTheNextOneUnlocked()
	{
		Start(3, "SCENARIU=1;NIVEL=3;S1N4=2");
		// A replayed level leaves the next one at 2, not 1.
		Assert.Equal(2, PlayerPrefs.GetInt("S1N4"));
	}
}

public class SceneFiveTests : Play
{
	[Fact]
	public void NextRaisesTheLevelUpTo35()
	{
		Start(5, "NIVEL=3");
		// NIVEL goes up by one, but stops at 35.
		Assert.Equal(4, PlayerPrefs.GetInt("NIVEL"));
		Start(5, "NIVEL=35");
		Assert.Equal(35, PlayerPrefs.GetInt("NIVEL"));
	}

	[Fact]
	public void TheBallRollsWithTheTilt()
	{
		Start(5);
		Run("tilt 1 0", "wait 0.5");
		Transform ball = Find("Ball").transform;
		// The ball starts at z = 5.
		float rolled = ball.position.z - 5;
		Assert.True(rolled > 1);
		Assert.Equal(-0.5f, ball.position.y, 3);
		// A turn of 360 degrees for each circumference, pi, rolled.
		Assert.Equal(-System.Math.Sin(2 * rolled), ball.forward.y, 2);
		Assert.Equal(System.Math.Cos(2 * rolled), ball.forward.z, 2);
	}

	[Fact]
	public void TheFollowerTakesTheTargetsPlaceAndFacing()
	{
		Start(5);
		Run("tilt 1 0", "wait 0.3", "tilt 0 0", "wait 0.02");
		Transform ball = Find("Ball").transform, follower = Find("Follower").transform;
		// Stopping the ball and running one more step lets the follower catch up with it exactly.
		ball.rigidbody.velocity = Vector3.zero;
		Run("wait 0.02");
		Assert.Equal(ball.position, follower.position);
		Assert.True(Vector3.Distance(ball.forward, follower.forward) < 1e-3f);
		// The facing has turned away from forward, so the match above means something.
		Assert.True(Vector3.Distance(Vector3.forward, follower.forward) > 0.1f);
	}

	[Fact]
	public void TheNearPlaneIsTheWaterPlane()
	{
		Start(5);
		Run("wait 0.1");
		Camera cam = Camera.main;
		foreach (Vector3 p in new Vector3[] { new Vector3(0.5f, -1, 3), new Vector3(-2, -1, 20) })
		{
			// Two points at y = -1 but at different distances both reach clip-space z/w = -1, the
			// near-plane value.
			Vector3 c = cam.worldToCameraMatrix.MultiplyPoint(p);
			Vector4 clip = cam.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
			Assert.Equal(-1, clip.z / clip.w, 3);
		}
	}
}
