// The scenes that the scripts load by name, built in code from the game's own classes with the
// objects, names, tags, prefabs and inspector fields that the scripts look up or use. Art is the
// engine stand-in's blank placeholder sprite.
using System.Collections.Generic;
using UnityEngine;
using UntitledProject;

/// <summary>
/// Builds each scene in code when Engine.LoadLevel calls the builder registered under its name;
/// each builder starts with MainCamera, so the prefabs dictionary only ever holds the prefabs of
/// the scene being built.
/// </summary>
public static class Scenes
{
	/// <summary>The score server's address, given to MyScoreBoard.</summary>
	public static string serverUrl = "http://localhost:8080/";

	/// <summary>Every prefab of the loaded scene by name.</summary>
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Engine.LoadLevel looks the name up in these registrations, so Register has to run before the
	/// first LoadLevel, as Host.Start does before loading "splash".
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("splash", Splash);
		Engine.AddScene("game", Game);
		Engine.AddScene("highscore", Highscore);
	}

	static void Splash()
	{
		MainCamera();
		GameObject splash = Make("_Splash Master", 0, 0, Art("splash", 8, 4));
		splash.AddComponent<SplashMaster>();
		// An event with no parameter: two seconds after this animator starts ticking, it sends
		// GoToWorldScreen to the splash object, once.
		splash.AddComponent<Animator>().AddEvent(null, null, 2, "GoToWorldScreen");
	}

	static void Game()
	{
		Camera camera = MainCamera();
		Make("Backdrop", 0, 0, Art("sky", 4, 3)).AddComponent<ScaleToScreen>().uiCamera = camera;
		// The same four wall colliders are handed to both GameMaster and CloudMaster below, so
		// both masters work on one set of walls.
		BoxCollider2D top = Wall("Top"), bottom = Wall("Bottom"), left = Wall("Left"), right = Wall("Right");
		GameMaster game = Make("_Game Master", 0, 0).AddComponent<GameMaster>();
		game.topWall = top;
		game.bottomWall = bottom;
		game.leftWall = left;
		game.rightWall = right;
		game.screen = Wall("Screen");
		// Tiles, mountains and spikes are placed from their left edge, so their pivot is there.
		game.background = Mover(Prefab("Background", Art("background", 10, 10, 0, 0)), 0).gameObject;
		game.background.AddComponent<BackgroundBehaviour>();
		// Pivot (0, 1) gives this 1 x 0.5 box the centre (0.5, -0.25), so it hangs below and to
		// the right of the spike's position.
		game.spike = Mover(Prefab("Spike", Art("spike", 1, 0.5f, 0, 1), "Spike"), 0).gameObject;
		game.spike.AddComponent<SpikeBehaviour>();
		game.addedScore = Prefab("addedScore");
		game.addedScore.AddComponent<TextMesh>();
		game.addedScore.AddComponent<FadeAwayAndDie>().fadeOff = 500;

		LivesUI livesUI = Make("Lives", 0, 0).AddComponent<LivesUI>();
		livesUI.life = Art("life", 0.6f, 0.6f);
		livesUI.death = Art("death", 0.6f, 0.6f);
		// Three life icons 0.8 apart, at x = 0, 0.8 and 1.6, parented to the Lives object.
		for (int i = 1; i <= 3; i++)
			Make("Life " + i, 0.8f * (i - 1), 0, livesUI.life).transform.parent = livesUI.transform;
		game.lives = livesUI.gameObject;
		game.btn_resetHS = MakeButton("btn_resetHighScore", 0, -3.5f);
		GameObject holdIndicator = Make("HoldIndicator", 0, -3.5f);
		holdIndicator.transform.parent = game.btn_resetHS.transform;
		holdIndicator.AddComponent<HoldIndicator>();
		Animator hold = game.btn_resetHS.GetComponent<Button>().holdAnim = holdIndicator.AddComponent<Animator>();
		// endResult is sent once "start" has been true for 2 seconds; if it turns false sooner,
		// the event's clock and fired flag reset.
		hold.AddEvent("start", true, 2, "endResult");
		game.btn_globalHS = MakeButton("btn_globalHighScore", 0, -3.5f);

		Label("Score", 0.5f, 0.95f);
		Label("HighScore", 0.9f, 0.95f);
		Label("NewRecord", 0.5f, 0.6f);
		GameObject tiltArrows = Make("TiltArrows", 0, 2, Art("TiltArrows", 3, 1));
		AnimController arrows = tiltArrows.AddComponent<AnimController>();
		arrows.anim = tiltArrows.AddComponent<Animator>();
		arrows.animState = 1;
		Make("TiltText", 0, 1, Art("TiltText", 4, 0.6f));
		Make("TouchToRestart_x2", 0, -1.5f, Art("TouchToRestart_x2", 4, 0.6f));
		Make("TouchToRestart_x1", 0, -1.5f, Art("TouchToRestart_x1", 4, 0.6f));

		ObstacleMaster obstacles = Make("_Obstacle Master", 0, 0).AddComponent<ObstacleMaster>();
		// Crown is asked for here and again for the wide mountain, but Mountain finds it in
		// prefabs the second time, so all those mountains share one Crown prefab.
		obstacles.mountain_arr = new[] { Mountain("Mountain", "Crown"), Mountain("Tall Mountain", "Big Crown") };
		obstacles.mountain_arr2 = new[] { Mountain("Rocky Mountain", "Timer Up") };
		obstacles.mountain_arr3 = new[] { Mountain("Snowy Mountain", "Timer Down") };
		obstacles.mountain_arr4 = new[] { Mountain("Wide Mountain", "Crown") };
		obstacles.robin_arr = new[] { Obstacle(Prefab("Robin", Art("robin", 1, 0.8f), "Obstacle")) };
		obstacles.spikes_arr = new[] { Obstacle(Prefab("Spikes", Art("spikes", 3, 1.5f, 0, 1), "Obstacle")) };

		GameObject player = Make("Player", 0, 0, Art("player", 1, 0.8f));
		Box(player, 1, 0.8f, 0, 0);
		// A gravity scale of 0 means PhysicsStep adds no fall, so the player moves only by its
		// velocity.
		player.AddComponent<Rigidbody2D>().gravityScale = 0;
		PlayerBehaviour flyer = player.AddComponent<PlayerBehaviour>();
		flyer.maxSpeed = 6;
		flyer.hitSound = Sound(player, 0.5f);
		flyer.anim = player.AddComponent<Animator>();
		// While "hit" is true, playHitSound is sent at once and setFlashing after 1 second.
		flyer.anim.AddEvent("hit", true, 0, "playHitSound");
		flyer.anim.AddEvent("hit", true, 1, "setFlashing");

		CloudMaster clouds = Make("_Cloud Master", 0, 0).AddComponent<CloudMaster>();
		clouds.leftWall = left;
		clouds.rightWall = right;
		clouds.bottomWall = bottom;
		// A gravity scale of 1 makes each fixed step add 9.81 x fixedDeltaTime of downward speed.
		GameObject raindrop = Mover(Prefab("Raindrop", Art("raindrop", 0.2f, 0.4f)), 1).gameObject;
		raindrop.AddComponent<RaindropBehaviour>();
		raindrop.AddComponent<DestroyMeInXSeconds>();
		CloudBehaviour cloud = Mover(Prefab("Cloud", Art("cloud", 3, 1.5f)), 0).gameObject.AddComponent<CloudBehaviour>();
		cloud.rainDrop_arr = new[] { raindrop };
		clouds.cloud_arr = new[] { cloud.gameObject };

		GameObject musicObject = Make("Music", 0, 0);
		Music music = musicObject.AddComponent<Music>();
		music.start = Sound(musicObject, 4);
		music.loop = Sound(musicObject, 60);
		music.anim = musicObject.AddComponent<Animator>();
		// The value 1 is a boxed int, compared by Equals with what SetInteger stores.
		// PlayStartMusic fires at once and PlayLoopMusic 4.5 seconds later, just after the
		// 4-second start clip ends.
		music.anim.AddEvent("State", 1, 0, "PlayStartMusic");
		music.anim.AddEvent("State", 1, 4.5f, "PlayLoopMusic");
		Make("_Ads", 0, 0).AddComponent<AdsController>();
	}

	static void Highscore()
	{
		MainCamera();
		GameObject master = Make("_HighScore Master", 0, 0);
		HighscoreMaster highscore = master.AddComponent<HighscoreMaster>();
		highscore.guiStyle = new GUIStyle();
		highscore.btn_back = MakeButton("btn_back", 0, -4);
		highscore.btn_submitScore = MakeButton("btn_submitScore", 0, -4);
		highscore.btn_HSSwitch = MakeButton("btn_HSSwitch", 0, -2.5f);
		highscore.btn_Refresh = MakeButton("btn_refresh", 0, -1);
		highscore.bigCrown = Make("bigCrown", 0, 3, Art("bigCrown", 0.6f, 0.6f));
		highscore.crown = Make("crown", 0, 2.4f, Art("crown", 0.5f, 0.5f));
		highscore.textfield_background = Make("textfield_background", 4, -2.5f, Art("textfield", 3, 0.8f));
		MyScoreBoard board = master.AddComponent<MyScoreBoard>();
		// Takes the static address, which Host.Main may already have replaced from the environment
		// or --server.
		board.serverUrl = serverUrl;
		board.board = Label("Board", 0.45f, 0.85f);
	}

	static Camera MainCamera()
	{
		// Every scene builder calls this first, so clearing here drops the previous scene's
		// prefabs before new ones are made.
		prefabs.Clear();
		GameObject camera = Make("Main Camera", 0, 0);
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		// Sitting at z = -10, the camera gives ScreenToWorldPoint a world z of -10 plus the given
		// z.
		camera.transform.position = new Vector3(0, 0, -10);
		return camera.AddComponent<Camera>();
	}

	static Sprite Art(string name, float width, float height, float pivotX = 0.5f, float pivotY = 0.5f)
	{
		return new Sprite(name, width, height, pivotX, pivotY);
	}

	static GameObject Make(string name, float x, float y, Sprite sprite = null)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		if (sprite != null)
			gameObject.AddComponent<SpriteRenderer>().sprite = sprite;
		return gameObject;
	}

	static GameObject Prefab(string name, Sprite sprite = null, string tag = "Untagged")
	{
		var prefab = new GameObject(name);
		// Made a prefab before its tag and components are set, so it is taken out of the scene's
		// objects and is only copied, never updated.
		Engine.MakePrefab(prefab);
		prefab.tag = tag;
		// A second prefab made under the same name replaces the first in the lookup.
		prefabs[name] = prefab;
		if (sprite != null)
		{
			prefab.AddComponent<SpriteRenderer>().sprite = sprite;
			// The collider follows the sprite's pivot. A 6 x 3 mountain with pivot (0, 0) gets
			// centre ((0.5 - 0) x 6, (0.5 - 0) x 3) = (3, 1.5), so the box matches the drawn art.
			Box(prefab, sprite.size.x, sprite.size.y, (0.5f - sprite.pivot.x) * sprite.size.x, (0.5f - sprite.pivot.y) * sprite.size.y);
		}
		return prefab;
	}

	static BoxCollider2D Box(GameObject gameObject, float width, float height, float x, float y)
	{
		BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
		// Each box made here is a trigger, so PhysicsStep sends enter and exit messages for every
		// overlapping pair.
		box.isTrigger = true;
		box.size = new Vector2(width, height);
		box.center = new Vector2(x, y);
		return box;
	}

	/// <summary>A trigger box that GameMaster and CloudMaster size and place every frame.</summary>
	static BoxCollider2D Wall(string name)
	{
		// Zero size until the masters set it.
		return Box(Make(name, 0, 0), 0, 0, 0, 0);
	}

	static Rigidbody2D Mover(GameObject gameObject, float gravityScale)
	{
		Rigidbody2D body = gameObject.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		return body;
	}

	static GameObject Obstacle(GameObject prefab)
	{
		Mover(prefab, 0);
		prefab.AddComponent<ObstacleBehaviour>();
		return prefab;
	}

	/// <summary>A mountain carrying a PrefabLoader that puts the collectable above its peak.</summary>
	static GameObject Mountain(string name, string collectable)
	{
		GameObject mountain = Obstacle(Prefab(name, Art(name, 6, 3, 0, 0), "Obstacle"));
		GameObject loader = new GameObject("Loader");
		loader.transform.parent = mountain.transform;
		loader.transform.position = new Vector3(3, 4, 0);
		GameObject prefab;
		// Only a collectable not yet made in this scene is built; otherwise the existing prefab is
		// reused.
		if (!prefabs.TryGetValue(collectable, out prefab))
			prefab = Collectable(collectable);
		loader.AddComponent<PrefabLoader>().prefab = prefab;
		return mountain;
	}

	static GameObject Collectable(string name)
	{
		GameObject prefab = Prefab(name, Art(name, 0.8f, 0.8f), "Collectable");
		Mover(prefab, 0);
		CollectableBehaviour behaviour = prefab.AddComponent<CollectableBehaviour>();
		behaviour.myAudio = Sound(prefab, 0.3f);
		behaviour.anim = prefab.AddComponent<Animator>();
		// DestroyMe follows 0.3 seconds after "capture" turns true, the same length as the
		// collectable's sound.
		behaviour.anim.AddEvent("capture", true, 0.3f, "DestroyMe");
		return prefab;
	}

	static GameObject MakeButton(string name, float x, float y)
	{
		GameObject gameObject = Make(name, x, y, Art(name + "_up", 2, 1));
		Box(gameObject, 2, 1, 0, 0);
		Button button = gameObject.AddComponent<Button>();
		// The up sprite is the one drawn at start; down is a separate sprite named with "_down".
		button.up = gameObject.GetComponent<SpriteRenderer>().sprite;
		button.down = Art(name + "_down", 2, 1);
		return gameObject;
	}

	static GUIText Label(string name, float x, float y)
	{
		// Here x and y are fractions of the screen, not world units; Show multiplies them by the
		// screen's size.
		return Make(name, x, y).AddComponent<GUIText>();
	}

	static AudioSource Sound(GameObject gameObject, float clipLength)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		// Play keeps isPlaying true for this many seconds of Time.time.
		source.clipLength = clipLength;
		return source;
	}
}
