/*
 * Runs Host.Main on typed lines and an optional menu choice, captures what the console prints, and
 * checks the last printed screen and the engine's static state left afterwards. The constructor
 * runs before every test, because xUnit builds a new instance per test, so it resets PlayerPrefs,
 * the clock and timeScale and sends output to a fresh writer. Host.Main rebuilds the scene itself.
 * Ad calls are counted from the lines the ad stub prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one class, so the tests run one after another.
public class JobTests {
	
	/// <summary>
	/// Ads reads its calls from this writer, which holds only the current test's output.
	/// </summary>
	StringWriter output = new StringWriter();
	
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		Console.SetOut(output);
	}
	
	// Types the lines into the start; gives its printed lines.
	string[] Run(string lines, params string[] args)
	{
		Console.SetIn(new StringReader(lines));
		Host.Main(args);
		// Trim drops the final newline, so [^1] is the last screen printed and [^2] the one
		// before.
		return output.ToString().Trim().Split('\n');
	}
	
	/// <summary>
	/// The implicit bool turns each Find result into a hit, so only active objects count.
	/// </summary>
	static int Shown(params string[] names) => names.Count(name => GameObject.Find(name));
	/// <summary>
	/// Splitting on the exact printed line gives one more piece than there are calls.
	/// </summary>
	int Ads(string call) => output.ToString().Split("ad: " + call + "\n").Length - 1;
	
	[Fact]
	public void RoundStart()
	{
		// Empty input prints only the screen Load builds, with 02:30 being 150 seconds.
		Assert.Equal("Time=02:30 Score=0 Pause Gift1 Slider=0 level=1", Run("")[^1]);
		GameObject shark = GameObject.FindGameObjectWithTag("Player");
		AudioSource sound = shark.GetComponent<AudioSource>();
		Assert.Equal(new Vector3(390, 6, 264), shark.transform.position);
		Assert.Same(shark.transform, GameObject.Find("Move_Turn_Joystick").GetComponent<EasyJoystick>().XAxisTransform);
		Assert.Same(shark, GameObject.Find("New button").GetComponent<EasyButton>().receiverGameObject);
		Assert.True(sound.loop && sound.isPlaying && GameUI.instance.adsource.Contains(sound.clip));
		Assert.Equal(1, Ads("CloseBanner"));
	}
	
	[Fact]
	public void Countdown()
	{
		// 2.1 s is 105 frames and moves the clock from 02:30 to 02:28.
		Assert.StartsWith("Time=02:28 ", Run("2.1")[^1]);
	}
	
	[Theory]
	[InlineData(6, "newhigh")]
	[InlineData(5, "timeup")]
	public void GameOver(int score, string sprite)
	{
		PlayerPrefs.SetInt("highScore", 5);
		// 160 s runs out the clock. Score 6 beats the stored 5 and is saved as "newhigh", while 5
		// only ties, shows "timeup" and leaves 5 stored.
		Assert.Equal("Time=00:00 Score=" + score + " Gift1 GameOverPlane Result=" + sprite + " Slider=1 level=1", Run("SetScore " + score + "\n160\n5")[^1]);
		Assert.Equal(0, Shown("Move_Turn_Joystick", "New button"));
		Assert.Equal(score, PlayerPrefs.GetInt("highScore", 0));
		Assert.Equal(1, Ads("interestial gameend"));
	}
	
	[Fact]
	public void Scoring()
	{
		// Scores add up, so 3 and then 4 give 7.
		Assert.StartsWith("Time=02:30 Score=7 ", Run("SetScore 3\nSetScore 4")[^1]);
	}
	
	[Fact]
	public void Tip()
	{
		// The tip is still shown after 0.9 s and is gone by 1.1 s.
		string[] screens = Run("ShowTip fish 5\n0.9\n0.2");
		Assert.Contains(" Tip=fish +5 ", screens[^2]);
		Assert.DoesNotContain("Tip", screens[^1]);
	}
	
	[Fact]
	public void Pause()
	{
		// The clock reads 02:29 after 1.1 s, and 5 s of pause leaves it there.
		Assert.Equal("Time=02:29 Score=0 PausePlane Slider=1 level=1", Run("1.1\nOnPausePress\n5")[^1]);
		Assert.Equal(0, Shown("Move_Turn_Joystick", "New button"));
		Assert.Equal(1, Ads("interestial gamepause"));
	}
	
	[Fact]
	public void Continue()
	{
		Assert.Equal("Time=02:29 Score=0 Pause Gift1 Slider=1 level=1", Run("OnPausePress\nOnContinuePress\n1.1")[^1]);
		Assert.Equal(2, Shown("Move_Turn_Joystick", "New button"));
	}
	
	[Theory]
	[InlineData("OnPausePress\nOnBackPress")]
	[InlineData("OnPausePress\nEscape")]
	public void BackToTheMenu(string lines)
	{
		// Level 0 empties the scene, so the screen is only the level, and leaving must restore
		// timeScale.
		Assert.Equal("level=0", Run(lines)[^1]);
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact]
	public void Restart()
	{
		// Argument 2 selects the Player2 prefab, and the restart brings the score back to 0.
		Assert.Equal("Time=02:29 Score=0 Pause Gift1 Slider=1 level=1", Run("SetScore 5\nOnPausePress\nOnRestartPress\n1.1", "2")[^1]);
		Assert.True(GameObject.FindGameObjectWithTag("Player2"));
	}
	
	[Fact]
	public void Gift()
	{
		Run("OnGiftPress");
		Assert.Equal(1, Ads("GotoGooglePlay"));
	}
	
	[Theory]
	[InlineData("Enemy", 4)]
	[InlineData("Rock", 0)]
	public void EnemyPush(string tag, float speed)
	{
		Run("");
		GameObject enemy = new GameObject("Enemy"){tag = tag};
		Rigidbody body = enemy.AddComponent<Rigidbody>();
		ContactPoint[] contacts = {new ContactPoint{normal = new Vector3(1, 0, 0), otherCollider = enemy.AddComponent<Collider>()}};
		GameObject.FindGameObjectWithTag("Player").SendMessage("OnCollisionEnter", new Collision{gameObject = enemy, contacts = contacts});
		// Tag Enemy pushes the body to speed 4 along the contact normal, while Rock leaves it
		// still.
		Assert.Equal(new Vector3(speed, 0, 0), body.velocity);
	}
	
	[Fact]
	public void Slider()
	{
		// The slider reads 0.5 after 0.5 s and is full after 1.1 s.
		string[] screens = Run("0.5\n0.6");
		Assert.EndsWith(" Slider=0.5 level=1", screens[^2]);
		Assert.EndsWith(" Slider=1 level=1", screens[^1]);
	}
}
