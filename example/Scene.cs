// The host's part: builds the game's scene in code, as Unity would load it. World units; the camera
// sees x -3..3 and y -5..5. Art is blank sprites.
using UnityEngine;

/// <summary>
/// Builds the same object tree on every call, so each test can start from a fresh scene; the names,
/// tags, positions and sizes set here are what the game's scripts and the tests look up.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so x
	/// and y are always world coordinates: Sword Sprite at -1 under Swords at -1 stays at world -1.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0f, float y = 0f) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y);
		go.transform.parent = parent;
		return go;
	}
	static T Box<T> (GameObject go, float width, float height) where T : Component, new() {
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go.AddComponent<T>();
	}
	static SetScroll Set (string name, Transform prefabs, float below) {
		SetScroll set = Make(name, prefabs).AddComponent<SetScroll>();
		set.below = below;
		return set;
	}
	
	/// <summary>
	/// Empties the engine's scene and builds a new one; the first frame starts it.
	/// </summary>
	public static Game Build () {
		// This must come first, because every new GameObject registers with the engine, and Reset
		// clears whatever a previous build left there.
		Engine.Reset();
		// The scroll flag and speed are static and outlive a scene; without this, a second build
		// would scroll from the start at the last run's speed.
		BGScroll.canScroll = false;
		BGScroll.resetSpeed();
		
		GameObject camera = Make("Main Camera");
		// Camera.main finds the camera by this tag. Engine.Press and the finger's follower read
		// it, and the mute tests check its AudioSource.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Make("Google Play").AddComponent<GooglePlay>();
		Make("Top of Screen [DNM]", null, 0f, 5f);
		ObstacleSpawner spawner = Make("Obstacle Spawner [DNM]", null, 0f, 5f).AddComponent<ObstacleSpawner>();
		Game game = Make("Game").AddComponent<Game>();
		// This is the one container for spawned sets. The spawner gets the same transform below,
		// and the host counts its children.
		game.obstacles = Make("Obstacles").transform;
		
		// Prefabs: kept under an inactive root, so they never run.
		GameObject prefabRoot = Make("Prefabs");
		prefabRoot.SetActive(false);
		Transform prefabs = prefabRoot.transform;
		
		// The set prefab is the parent of Swords, which is the spawner's first entry; the
		// revolving child carries both sword parts.
		Transform swords = Make("Swords", Set("Swords set", prefabs, 1f).transform, -1f).AddComponent<RevolveMovement>().transform;
		Make("Sword Sprite", swords, -1f).AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.3f);
		Make("Sword Shadow", swords, -1f);
		
		Transform sawSet = Set("Saw set", prefabs, 1f).transform;
		GameObject saw = Make("Saw", sawSet, -2.5f);
		LineMovement line = saw.AddComponent<LineMovement>();
		// Both end points are children of the set, so Engine.Copy points each copied saw at its
		// own copy's points. The saw then slides between world x -2.5 and 0.5, as the tests
		// expect.
		line.pointA = Make("A", sawSet, -2.5f).transform;
		line.pointB = Make("B", sawSet, 0.5f).transform;
		saw.AddComponent<RotateMovement>();
		saw.AddComponent<CircleCollider2D>().radius = 0.4f;
		
		SetScroll nutSet = Set("Nut set", prefabs, 0.5f);
		GameObject bonus = Make("Nut", nutSet.transform, 2.5f);
		// The finger's follower counts and destroys anything tagged Bonus instead of ending the
		// run.
		bonus.tag = "Bonus";
		bonus.AddComponent<CircleCollider2D>().radius = 0.4f;
		
		GameObject nut = Make("Nut", prefabs);
		nut.AddComponent<Animator>();
		nut.AddComponent<ExplodingNut>().shells = Make("Shells", nut.transform).AddComponent<ParticleSystem>();
		
		GameObject bar = Make("Score Bar", prefabs);
		bar.tag = "Score Bar";
		bar.AddComponent<ScoreBarScroll>();
		Make("Text", bar.transform).AddComponent<TextMesh>();
		Make("Sparks", bar.transform).AddComponent<ParticleSystem>();
		
		// The order matters here, because the tests take index 1 as the saw set.
		spawner.obstacles = new GameObject[] { swords.parent.gameObject, sawSet.gameObject };
		spawner.bonuses = new GameObject[] { nutSet.gameObject };
		spawner.container = game.obstacles;
		game.spawner = spawner;
		
		// The game's own objects
		GameObject headObject = Make("Head", null, 0f, -4f);
		headObject.AddComponent<Animator>();
		game.head = headObject.AddComponent<Head>();
		game.head.game = game;
		game.head.nutPrefab = nut;
		game.head.chin = Make("Chin", headObject.transform, 0f, -4f).AddComponent<Animator>();
		
		game.background = Make("Background").AddComponent<Background>();
		game.background.game = game;
		BGScroll scroll = Make("Background Scroll").AddComponent<BGScroll>();
		// Ten units is the camera's visible height, so the background wraps once it has moved a
		// full screen down.
		scroll.height = 10f;
		
		game.mainMenu = Make("Main Menu");
		game.gameMenu = Make("Game Menu");
		game.score = Make("Score").AddComponent<Score>();
		game.score.game = game;
		game.score.menuScore = Make("Menu Score", game.mainMenu.transform).AddComponent<TextMesh>();
		game.score.menuHighscore = Make("Best", game.mainMenu.transform).AddComponent<TextMesh>();
		game.score.ingameScore = Make("Game Score", game.gameMenu.transform).AddComponent<TextMesh>();
		spawner.score = game.score;
		
		game.snow = Make("Snow");
		game.snow.AddComponent<ParticleSystem>();
		Make("Flakes", game.snow.transform).AddComponent<ParticleSystem>();
		game.instructions = Make("Instructions");
		
		GameObject mute = Make("Mute", game.mainMenu.transform, -2f, 4f);
		mute.AddComponent<SpriteRenderer>();
		MuteButton muteButton = Box<MuteButton>(mute, 1f, 1f);
		muteButton.soundOn = new Sprite { name = "Sound On" };
		muteButton.soundOff = new Sprite { name = "Sound Off" };
		Box<LeadButton>(Make("Leaderboard", game.mainMenu.transform, 2f, 4f), 1f, 1f);
		
		// A 6 by 6 box at (0, -1) covers x -3..3 and y -4..2, so a press at (0, -1) lands on it.
		game.holdArea = Make("Hold Area", null, 0f, -1f);
		Box<HoldToPlay>(game.holdArea, 6f, 6f).game = game;
		
		game.cursor = Make("Cursor");
		game.cursor.AddComponent<TrailRenderer>();
		CircleCollider2D cursorCollider = game.cursor.AddComponent<CircleCollider2D>();
		cursorCollider.radius = 0.3f;
		// The collider stays off until a run starts. Being a circle, it is what the engine checks
		// for trigger entries.
		cursorCollider.enabled = false;
		game.cursor.AddComponent<CollisionDetection>().game = game;
		
		GameObject transition = Make("Transition");
		transition.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
		game.transition = transition.AddComponent<Transition>();
		
		GameObject rate = Make("Rate Dialog");
		game.rate = rate.AddComponent<RateDialog>();
		game.rate.game = game;
		Box<YesButton>(Make("Yes", rate.transform, -1.5f), 2f, 1f).dialog = game.rate;
		Box<NoButton>(Make("No", rate.transform, 1.5f), 2f, 1f).dialog = game.rate;
		// The dialog is deactivated only after its buttons exist, so none of them wakes or takes
		// taps until it is shown.
		rate.SetActive(false);
		
		ScoreBarSpawner barSpawner = Make("Score Bar Spawner").AddComponent<ScoreBarSpawner>();
		barSpawner.barPrefab = bar;
		barSpawner.score = game.score;
		// The bar starts at y 6 and ends at y -6, just outside the visible -5..5.
		barSpawner.spawn = Make("Bar Start", barSpawner.transform, 0f, 6f).transform;
		barSpawner.end = Make("Bar End", barSpawner.transform, 0f, -6f).transform;
		scroll.barSpawner = barSpawner;
		
		return game;
	}
}
