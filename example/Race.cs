// Plays Unity's part for one race scene, with the stand-in in stubs/UnityEngine. It
// builds the scene as Unity would load it, then runs frames and delivers touches, triggers and
// collisions. Every value it prints is computed by the scripts in src/.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Builds one race scene from the src scripts, sends Start to every object in the scene array, then
// drives it with frames, touches and hits, and prints what the scripts show after each step.
// Frames sends Update to every object in that array and then OnGUI to the OnGUI wheel alone.
// Touches puts fingers into the shared Input.touches, where they stay until the next call replaces
// them. Hit delivers both sides' trigger and collision messages. Objects outside the array, such
// as the text holders, panels and event system, get no messages.
Screen.height = 600;
Time.deltaTime = 0.1f;
AudioClip clip = new AudioClip { name = "collect" };

// The tests read the clock from the Text on the timer object, so the Text goes on the same object
// as TimerScript.
GameObject timer = new GameObject("Timer");
Text timerText = timer.AddComponent<Text>();
TimerScript ts = timer.AddComponent<TimerScript>();
ts.Timer = timer;

GameObject player = Thing("Player", "Player");
LifeObject life = player.AddComponent<LifeObject>();
life.life = 100;
life.life_over = 0;
life.life_object = new GameObject("LifeText");
Text lifeText = life.life_object.AddComponent<Text>();
life.coin_object = new GameObject("CoinText");
Text coinText = life.coin_object.AddComponent<Text>();
life.hp = new GameObject("HP").AddComponent<Scrollbar>();
// Full, matching a life of 100 on the life over 100 scale the life test checks, where a life of 30
// gives 0.3.
life.hp.size = 1;
life.GameOver = Panel("GameOver");
life.HideObject = new GameObject[0];

GameObject coin = Thing("Coin", "Coin");
coin_destroy coinScript = coin.AddComponent<coin_destroy>();
coinScript.explosion = new GameObject("Sparkle");
coinScript.collectDestroy = clip;
GameObject zombie = Thing("Zombie", "enemy");
DestroyZombie zombieScript = zombie.AddComponent<DestroyZombie>();
zombieScript.explosion = new GameObject("Blood");
zombieScript.collectDestroy = clip;
GameObject zombie2 = Thing("Zombie2", "enemy");
DestroyZombie2 zombie2Script = zombie2.AddComponent<DestroyZombie2>();
// Both zombies share one template, and Instantiate here copies only its name, so every clone is
// named Blood(Clone).
zombie2Script.explosion = zombieScript.explosion;
zombie2Script.collectDestroy = clip;
GameObject pickup = Thing("Pickup", "Object");
DestroyObject pickupScript = pickup.AddComponent<DestroyObject>();
pickupScript.explosion = coinScript.explosion;
pickupScript.collectDestroy = clip;
GameObject box = Thing("Box", "Untagged");
box.AddComponent<boxDestroy>().explosion = new GameObject("Explosion");
// Placed away from the origin, so the Explosion(Clone) left when the terrain hit removes it stands
// at (0, 5, 40).
box.transform.position = new Vector3(0, 5, 40);
GameObject terrain = Thing("Terrain", "Terrain");

GameObject wheel = new GameObject("Wheel");
wheel.AddComponent<SteeringWheel>().wheelTexture = new Texture2D { name = "wheel" };
GameObject uiWheel = new GameObject("UIWheel");
// Adding a RectTransform replaces the object's Transform, so the wheel image spans x 400 to 600
// and y 50 to 250 in screen pixels, centered on (500, 150).
RectTransform wheelImage = uiWheel.AddComponent<RectTransform>();
wheelImage.position = new Vector3(500, 150, 0);
wheelImage.rect = new Rect(-100, -100, 200, 200);
SteeringWheelScript uiWheelScript = uiWheel.AddComponent<SteeringWheelScript>();
uiWheelScript.wheelImage = wheelImage;
// IsPointerOverGameObject is reached through this; its own object is not in the scene array, so it
// gets no Update.
EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();

GameObject finish = Thing("FinishLine", "Untagged");
FinishLineScript finishScript = finish.AddComponent<FinishLineScript>();
finishScript.Timer = timer;
finishScript.ts = ts;
finishScript.PlayerTimeText = new GameObject("PlayerTime").AddComponent<Text>();
finishScript.HighTimeText = new GameObject("HighTime").AddComponent<Text>();
finishScript.FinishPopup = Panel("FinishPopup");
finishScript.admob = Panel("Ad");
// HideObject entries are destroyed at the finish, as the finish test checks, so the closing list
// reports both wheels destroyed.
finishScript.HideObject = new GameObject[] { wheel, uiWheel };
finishScript.SaveString = "BestTime";
finishScript.admobCountdownTime = 0.5f;
finishScript.ActiveAdmob = true;

GameObject[] scene = { timer, player, coin, zombie, zombie2, pickup, box, terrain, wheel, uiWheel, finish };
foreach (GameObject go in scene)
	go.SendMessage("Start");
Frames(5);

// Grab each wheel at its top and turn it to the right.
uiWheel.SendMessage("MouseDown");
// Phase is left at its default, Began; finger 0 is 90 pixels above the OnGUI wheel's center (200,
// 130), finger 1 the same above the UI wheel's center (500, 150).
Touches(new Touch { fingerId = 0, position = new Vector2(200, 220) }, new Touch { fingerId = 1, position = new Vector2(500, 240) });
// Finger 0 swings 90 degrees right of the top and finger 1 swings 45 degrees, which the UI wheel
// test reads as a direction of 0.5.
Touches(new Touch { fingerId = 0, position = new Vector2(290, 130), phase = TouchPhase.Moved }, new Touch { fingerId = 1, position = new Vector2(564, 214), phase = TouchPhase.Moved });
Show("wheels turned");
Touches(new Touch { fingerId = 0, position = new Vector2(290, 130), phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = new Vector2(564, 214), phase = TouchPhase.Ended });
uiWheel.SendMessage("MouseUp");
// With no arguments Input.touches becomes empty, so the following frames see no finger.
Touches();
Frames(5);
Show("wheels let go");

Hit(player, coin);
Show("coin");
Hit(player, zombie);
Show("zombie");
Hit(player, zombie2);
Show("second zombie");
Hit(player, pickup);
Show("pickup");
Hit(box, terrain);
Show("box on terrain");
Hit(player, finish);
Show("finish line");
Frames(10);
Console.WriteLine("player time " + finishScript.PlayerTimeText.text + ", best time " + finishScript.HighTimeText.text);
// Find also returns inactive objects, so a hidden panel still reports inactive, while destroyed
// ones are gone from the scene list; only the first One shot audio is reported.
foreach (string name in new string[] { "FinishPopup", "GameOver", "Ad", "Wheel", "UIWheel", "Coin", "Zombie", "Zombie2", "Pickup", "Box", "Explosion(Clone)", "One shot audio" }) {
	GameObject go = GameObject.Find(name);
	Console.WriteLine(name + (go == null ? " destroyed" : go.activeSelf ? " active" : " inactive"));
}

GameObject Thing (string name, string tag) {
	GameObject go = new GameObject(name);
	go.tag = tag;
	// Hit passes this collider; with a null argument SendMessage would look for a method with no
	// parameters and miss OnTriggerEnter.
	go.AddComponent<Collider>();
	return go;
}

GameObject Panel (string name) {
	GameObject go = new GameObject(name);
	// Inactive objects receive no SendMessage, so panels stay quiet until a script shows them.
	go.SetActive(false);
	return go;
}

void Frames (int count) {
	for (int i = 0; i < count; i++) {
		foreach (GameObject go in scene)
			go.SendMessage("Update");
		// OnGUI follows the Updates of the same frame, once per frame.
		wheel.SendMessage("OnGUI");
	}
}

void Touches (params Touch[] touches) {
	Input.touches = touches;
	Frames(1);
}

// Both objects get the trigger and the collision, as a solid collider and a trigger meet.
void Hit (GameObject a, GameObject b) {
	a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
	b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
	b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
	// One frame lets what the scripts do in Update after the hit show before Show prints.
	Frames(1);
}

void Show (string moment) {
	Console.WriteLine(moment + ": timer " + timerText.text + ", life " + lifeText.text + ", coins " + coinText.text + ", hp " + life.hp.size + ", wheels " + SteeringWheel.HorizontalDir + " and " + SteeringWheelScript.HorizontalDir);
}
