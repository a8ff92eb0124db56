// The scripts joined as the example joins them. Unity's statics are shared, so
// the tests run one at a time.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RaceTests {
	/// <summary>
	/// The collider is what Enter and Hit pass as the trigger argument.
	/// </summary>
	static GameObject Thing (string name, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	static GameObject Panel (string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Touches replace the shared Input.touches and stay there after the call; a call without
	/// fingers leaves the array empty.
	/// </summary>
	static void Frame (GameObject go, float deltaTime, params Touch[] touches) {
		Time.deltaTime = deltaTime;
		Input.touches = touches;
		go.SendMessage("Update");
	}

	static Touch Finger (int id, float x, float y, TouchPhase phase) {
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
	}

	/// <summary>
	/// Each call leaves a new object, named and tagged as given, in the shared scene list.
	/// </summary>
	static void Enter (GameObject go, string tag) {
		go.SendMessage("OnTriggerEnter", Thing(tag, tag).GetComponent<Collider>());
	}

	static TimerScript Timer () {
		GameObject timer = new GameObject("Timer");
		timer.AddComponent<Text>();
		TimerScript ts = timer.AddComponent<TimerScript>();
		ts.Timer = timer;
		timer.SendMessage("Start");
		return ts;
	}

	[Fact]
	public void TimerShowsMinutesSecondsHundredthsUntilStopped () {
		TimerScript ts = Timer();
		// 5.07 seconds is 0 minutes, 5 seconds and 7 hundredths.
		Frame(ts.gameObject, 5.07f);
		Assert.Equal("00:05:07", ts.GetComponent<Text>().text);
		// Added to 5.07 this gives 83.456 seconds: 1 minute, 23 seconds and 45 hundredths, the
		// last digit dropped.
		Frame(ts.gameObject, 78.386f);
		Assert.Equal("01:23:45", ts.GetComponent<Text>().text);
		// Adding 600 gives 683.456 seconds, 11 minutes 23.45, shown as 11:23:45.
		Frame(ts.gameObject, 600f);
		Assert.Equal("11:23:45", ts.GetTimeString());
		ts.gameObject.SendMessage("StopTimer");
		// Once stopped, a further second changes nothing.
		Frame(ts.gameObject, 1f);
		Assert.Equal("11:23:45", ts.GetTimeString());
	}

	/// <summary>
	/// Saved and kept times are in hundredths: 83.456 seconds finishes as 8345, which beats 9000
	/// and replaces it, but loses to 8000, shown as 01:20:00.
	/// </summary>
	[Theory]
	[InlineData(9000, "01:23:45", 8345)]
	[InlineData(8000, "01:20:00", 8000)]
	public void FinishLineStopsTheRaceAndKeepsTheBestTime (int saved, string best, int kept) {
		TimerScript ts = Timer();
		FinishLineScript finish = Thing("Finish").AddComponent<FinishLineScript>();
		finish.Timer = ts.gameObject;
		finish.ts = ts;
		finish.PlayerTimeText = new GameObject("PlayerTime").AddComponent<Text>();
		finish.HighTimeText = new GameObject("HighTime").AddComponent<Text>();
		finish.FinishPopup = Panel("Popup");
		finish.admob = Panel("Ad");
		finish.HideObject = new GameObject[] { new GameObject("Hidden by finish") };
		// A key per case, since PlayerPrefs is a static shared by every test.
		finish.SaveString = "Best" + saved;
		finish.admobCountdownTime = 0.3f;
		finish.ActiveAdmob = true;
		PlayerPrefs.SetInt(finish.SaveString, saved);
		// Set to 1 so the assertions can see the finish set it to 0.
		WheelScriptAndroid.vertical_dir = 1;
		finish.gameObject.SendMessage("Start");
		Frame(ts.gameObject, 83.456f);
		Frame(finish.gameObject, 0.2f);
		// A Car tag does not end the race; only Player does.
		Enter(finish.gameObject, "Car");
		Assert.Equal(1, WheelScriptAndroid.vertical_dir);
		Assert.False(finish.FinishPopup.activeSelf);

		Enter(finish.gameObject, "Player");
		// The timer is stopped at the finish, so this second does not reach the shown time.
		Frame(ts.gameObject, 1f);
		Assert.Equal(0, WheelScriptAndroid.vertical_dir);
		Assert.Equal("01:23:45", ts.GetTimeString());
		Assert.Equal("01:23:45", finish.PlayerTimeText.text);
		Assert.Equal(best, finish.HighTimeText.text);
		Assert.Equal(kept, PlayerPrefs.GetInt(finish.SaveString, 0));
		Assert.True(finish.FinishPopup.activeSelf);
		Assert.Null(GameObject.Find("Hidden by finish"));

		// A second Player entry does not finish again, leaving the drive at 1.
		WheelScriptAndroid.vertical_dir = 1;
		Enter(finish.gameObject, "Player");
		Assert.Equal(1, WheelScriptAndroid.vertical_dir);
		// The ad is still hidden after two 0.2 second frames and shows on the third.
		Frame(finish.gameObject, 0.2f);
		Frame(finish.gameObject, 0.2f);
		Assert.False(finish.admob.activeSelf);
		Frame(finish.gameObject, 0.2f);
		Assert.True(finish.admob.activeSelf);
		// Hidden again, it stays hidden on the next frame.
		finish.admob.SetActive(false);
		Frame(finish.gameObject, 0.2f);
		Assert.False(finish.admob.activeSelf);
	}

	[Fact]
	public void LifeAndCoinsFollowTriggersUntilGameOver () {
		GameObject player = Thing("Player", "Player");
		LifeObject life = player.AddComponent<LifeObject>();
		life.life = 20;
		life.life_object = new GameObject("LifeText");
		Text lifeText = life.life_object.AddComponent<Text>();
		life.coin_object = new GameObject("CoinText");
		Text coinText = life.coin_object.AddComponent<Text>();
		life.hp = new GameObject("HP").AddComponent<Scrollbar>();
		life.GameOver = Panel("GameOver");
		life.HideObject = new GameObject[] { new GameObject("Hidden by game over") };
		player.SendMessage("Start");
		Assert.Equal("20", lifeText.text);

		// Object and Coin together take life from 20 to 30 and coins to 1; the bar reads life over
		// 100.
		Enter(player, "Object");
		Enter(player, "Coin");
		Assert.Equal("30", lifeText.text);
		Assert.Equal(0.3f, life.hp.size);
		Assert.Equal("1", coinText.text);
		// Each enemy costs 10: life falls from 30 to 10 and the bar to 0.1, with no game over yet.
		Enter(player, "enemy");
		Enter(player, "enemy");
		Assert.Equal("10", lifeText.text);
		Assert.Equal(0.1f, life.hp.size);
		Assert.False(life.GameOver.activeSelf);
		Assert.NotNull(GameObject.Find("Hidden by game over"));
		// The third enemy brings life to 0, which shows GameOver and destroys the HideObject
		// entries.
		Enter(player, "enemy");
		Assert.Equal("0", lifeText.text);
		Assert.True(life.GameOver.activeSelf);
		Assert.Null(GameObject.Find("Hidden by game over"));
	}

	[Fact]
	public void OnGuiWheelTurnsWithTheTouchAndReturnsWhenLetGo () {
		Screen.height = 600;
		GameObject go = new GameObject("Wheel");
		SteeringWheel wheel = go.AddComponent<SteeringWheel>();
		wheel.wheelTexture = new Texture2D { name = "wheel" };
		wheel.maximumAngle = 100;
		go.SendMessage("Start");
		// The wheel is 200 pixels wide, 100 from the left and 30 from the bottom: its center is at (200, 130).
		Frame(go, 0.1f, Finger(0, 500, 500, TouchPhase.Began));
		Frame(go, 0.1f, Finger(0, 290, 130, TouchPhase.Moved));
		Assert.Equal(0, wheel.GetAngle());

		// Finger 1 starts 90 pixels above the center, at the wheel's top.
		Frame(go, 0.1f, Finger(1, 200, 220, TouchPhase.Began));
		// From (0, 90) to (90, 0) around the center is 90 degrees to the right: GetAngle gives 90
		// over maximumAngle 100, so 0.9, and HorizontalDir gives 90 over 90, so 1.
		Frame(go, 0.1f, Finger(1, 290, 130, TouchPhase.Moved));
		Assert.Equal(0.9f, wheel.GetAngle());
		Assert.Equal(1, SteeringWheel.HorizontalDir);
		// DrawTexture writes to the console, so output is caught for one OnGUI call and the
		// console is put back.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter drawn = new System.IO.StringWriter();
		System.Console.SetOut(drawn);
		go.SendMessage("OnGUI");
		System.Console.SetOut(console);
		// GUI y runs down from the top: 600 - 30 - 200 = 370.
		Assert.Equal("DrawTexture wheel at (100, 370, 200, 200) turned 90", drawn.ToString().Trim());
		// OnGUI leaves GUI.matrix as it found it.
		Assert.Equal(Matrix4x4.identity, GUI.matrix);

		// (90, -90) is 135 degrees from the top, capped at 100: GetAngle 1 and HorizontalDir 100
		// over 90.
		Frame(go, 0.1f, Finger(1, 290, 40, TouchPhase.Moved));
		Assert.Equal(1, wheel.GetAngle());
		Assert.Equal(100 / 90f, SteeringWheel.HorizontalDir);
		// The ending frame already brings the wheel to 55 degrees.
		Frame(go, 0.1f, Finger(1, 290, 130, TouchPhase.Ended));
		Assert.Equal(0.55f, wheel.GetAngle(), 4);
		// Let go, it returns at 200 degrees a second, 20 a frame, and snaps to 0 from 15.
		Frame(go, 0.1f);
		Frame(go, 0.1f);
		// Two frames of 20 degrees take 55 to 35 and then 15.
		Assert.Equal(15 / 90f, SteeringWheel.HorizontalDir, 4);
		Frame(go, 0.1f);
		Assert.Equal(0, wheel.GetAngle());
		Assert.Equal(0, SteeringWheel.HorizontalDir);
	}

	[Fact]
	public void UiWheelTurnsOnlyWhileTheMouseIsDown () {
		GameObject go = new GameObject("UIWheel");
		// The image spans x 400 to 600 and y 50 to 250, centered on (500, 150).
		RectTransform image = go.AddComponent<RectTransform>();
		image.position = new Vector3(500, 150, 0);
		image.rect = new Rect(-100, -100, 200, 200);
		SteeringWheelScript wheel = go.AddComponent<SteeringWheelScript>();
		wheel.wheelImage = image;
		EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
		// Reset, since the static may hold a value from another test.
		SteeringWheelScript.HorizontalDir = 0;
		go.SendMessage("Start");
		// Before MouseDown, a touch at the top and a turn of 45 degrees steer nothing.
		Frame(go, 0.1f, Finger(0, 500, 240, TouchPhase.Began));
		Frame(go, 0.1f, Finger(0, 564, 214, TouchPhase.Moved));
		Assert.Equal(0, SteeringWheelScript.HorizontalDir);

		go.SendMessage("MouseDown");
		// (700, 240) lies outside the image, so this finger is not taken even while the mouse is
		// down.
		Frame(go, 0.1f, Finger(1, 700, 240, TouchPhase.Began));
		Frame(go, 0.1f, Finger(1, 564, 214, TouchPhase.Moved));
		Assert.Equal(0, SteeringWheelScript.HorizontalDir);
		// Finger 2 starts at the top, 90 above the center; (64, 64) from the center is 45 degrees
		// right, so the direction is 45 over 90 = 0.5 and the image turns to z -45.
		Frame(go, 0.1f, Finger(2, 500, 240, TouchPhase.Began));
		Frame(go, 0.1f, Finger(2, 564, 214, TouchPhase.Moved));
		Assert.Equal(0.5f, SteeringWheelScript.HorizontalDir, 4);
		Assert.Equal(-45, image.rotation.eulerAngles.z, 4);
		// At 90 degrees the direction reaches 1, while the image keeps z -45.
		Frame(go, 0.1f, Finger(2, 590, 150, TouchPhase.Moved));
		Assert.Equal(1, SteeringWheelScript.HorizontalDir);
		Assert.Equal(-45, image.rotation.eulerAngles.z, 4);
		// Let go, it stands upright and steers no more.
		Frame(go, 0.1f, Finger(2, 590, 150, TouchPhase.Ended));
		Assert.Equal(0, SteeringWheelScript.HorizontalDir);
		Assert.Equal(0, image.rotation.eulerAngles.z);

		// After MouseUp a drag from the top to the bottom steers nothing.
		go.SendMessage("MouseUp");
		Frame(go, 0.1f, Finger(3, 500, 240, TouchPhase.Began));
		Frame(go, 0.1f, Finger(3, 500, 60, TouchPhase.Moved));
		Assert.Equal(0, SteeringWheelScript.HorizontalDir);
	}

	[Fact]
	public void HitsLeaveAnExplosionAndASoundWhereTheThingStood () {
		AudioClip clip = new AudioClip();
		DestroyObject pickup = Thing("Hit pickup").AddComponent<DestroyObject>();
		pickup.collectDestroy = clip;
		DestroyZombie zombie = Thing("Hit zombie").AddComponent<DestroyZombie>();
		zombie.collectDestroy = clip;
		DestroyZombie2 zombie2 = Thing("Hit zombie2").AddComponent<DestroyZombie2>();
		zombie2.collectDestroy = clip;
		coin_destroy coin = Thing("Hit coin").AddComponent<coin_destroy>();
		coin.collectDestroy = clip;
		boxDestroy box = Thing("Hit box").AddComponent<boxDestroy>();
		// One template for all five, so every clone is named Boom(Clone).
		pickup.explosion = zombie.explosion = zombie2.explosion = coin.explosion = box.explosion = new GameObject("Boom");
		MonoBehaviour[] things = { pickup, zombie, zombie2, coin, box };
		// Distinct positions tie each clone and sound to the thing that left it.
		for (int i = 0; i < things.Length; i++)
			things[i].transform.position = new Vector3(i, 1, 0);
		Frame(pickup.gameObject, 0.1f);
		// 5 degrees in 0.1 seconds: the pickup spins about y at 50 degrees a second.
		Assert.Equal(5, pickup.transform.rotation.eulerAngles.y, 4);

		// A Car hit removes only the coin, with a sound.
		Hit(things, Thing("Car"));
		Gone(coin, true);
		Standing(pickup, zombie, zombie2, box);
		// A Player hit removes the pickup and both zombies, each with a sound, and leaves the box;
		// the coin, already removed, receives nothing.
		Hit(things, Thing("Player", "Player"));
		Gone(pickup, true);
		Gone(zombie, true);
		Gone(zombie2, true);
		Standing(box);
		// Terrain removes the box with an explosion but no sound.
		Hit(things, Thing("Terrain", "Terrain"));
		Gone(box, false);
	}

	/// <summary>
	/// Only the things receive messages, each the trigger and then the collision; the other object
	/// gets none.
	/// </summary>
	static void Hit (MonoBehaviour[] things, GameObject other) {
		foreach (MonoBehaviour thing in things) {
			thing.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
			thing.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		}
	}

	/// <summary>
	/// Each thing must still be in the scene after one more Update.
	/// </summary>
	static void Standing (params MonoBehaviour[] things) {
		foreach (MonoBehaviour thing in things) {
			Frame(thing.gameObject, 0.1f);
			Assert.NotNull(GameObject.Find(thing.gameObject.name));
		}
	}

	// Each Update leaves at most one explosion and one sound, so they are found by name and cleared.
	static void Gone (MonoBehaviour thing, bool sound) {
		// The thing must be gone after one Update, its explosion clone standing at its position.
		Frame(thing.gameObject, 0.1f);
		Assert.Null(GameObject.Find(thing.gameObject.name));
		GameObject boom = GameObject.Find("Boom(Clone)");
		Assert.Equal(thing.transform.position, boom.transform.position);
		Object.Destroy(boom);
		GameObject audio = GameObject.Find("One shot audio");
		Assert.Equal(sound, audio != null);
		if (audio != null) {
			Assert.Equal(thing.transform.position, audio.transform.position);
			Object.Destroy(audio);
		}
	}
}
