// The scenes of the game, built in code: their objects, the scripts on them, arrays and inspector values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build is installed as the Host's level loader. Objects are made in an order that matters,
/// because Host runs scripts in the order they were made. FillInspectorFields then fills whatever
/// each level left null.
/// </summary>
public static class Scenes
{
	// The player's car laps a circle of radius about 38 about this point; checkpoints and waypoints ring it.
	public static readonly Vector3 Centre = new Vector3(-5.3f, 0, -13.3f);

	/// <summary>
	/// A field matches only if its declared type is exactly one of these, so arrays and other
	/// subclasses are left alone.
	/// </summary>
	static readonly Type[] inspectorTypes =
		{ typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Font), typeof(Material), typeof(GameObject), typeof(GUITexture), typeof(GUIText), typeof(Camera) };

	/// <summary>
	/// This per-level cache is keyed by name alone. A later request for the same name gets the
	/// object already made, whatever type it asks for.
	/// </summary>
	static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

	public static void Build(string level)
	{
		// Clearing the cache keeps assets from carrying over from the previous level.
		assets.Clear();
		switch (level)
		{
			case "Main Menu":
				Make("TitleScreenText", typeof(Renderer), typeof(Animation));
				// fTextSpeed is not an inspector type, so FillInspectorFields never overwrites it.
				Make("Background", typeof(Renderer), typeof(AudioSource), typeof(GameSetup)).GetComponent<GameSetup>().fTextSpeed = 5;
				Make("SinglePlayerText", typeof(GUIText), typeof(SinglePlayerText));
				break;
			case "Select Track":
				Make("Background", typeof(Renderer), typeof(AudioSource), typeof(TrackSelect));
				break;
			case "Pre-Race Screen":
				Make("Background", typeof(Renderer), typeof(PreRaceScreenSetup));
				break;
			case "Post-Race Screen":
				GameObject background = Make("Background", typeof(Renderer), typeof(AudioSource), typeof(Names), typeof(PostRaceScreenSetup));
				// This creates eight empty name slots.
				background.GetComponent<Names>().dk = new string[8];
				var post = background.GetComponent<PostRaceScreenSetup>();
				post.Positions = Texts("Positions", 0.3f);
				post.CompetitionPoints = Texts("CompetitionPoints", 0.7f);
				break;
			case "End Sequence":
				break;
			case "Hawaii": case "New Zealand": case "Italy": case "Egypt": case "Australia": case "UK": case "Japan":
				Track();
				break;
			default:
				// The exception propagates out of Host.LoadLevel to the caller.
				throw new ArgumentException("no scene " + level);
		}
		// Filling runs last so that lookups by name find the objects made above. Objects it has to
		// create are added to the scene too.
		FillInspectorFields();
	}

	static GameObject Make(string name, params Type[] parts)
	{
		var o = new GameObject(name);
		// Components are added in the given order, which is also the order their scripts run in.
		foreach (Type part in parts) o.AddComponent(part);
		return o;
	}

	/// <summary>
	/// Host physics counts two spheres as touching when their distance is under the sum of their
	/// radii. trigger decides whether OnTrigger or OnCollision messages are sent.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag, float radius, bool trigger, params Type[] parts)
	{
		GameObject o = Make(name, parts);
		o.transform.position = position;
		o.tag = tag;
		var sphere = o.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// Eight rows are made, named name0 to name7. y starts at 0.8 and drops by 0.08 per row, so row
	/// 7 sits at 0.24.
	/// </summary>
	static GUIText[] Texts(string name, float x) =>
		Enumerable.Range(0, 8).Select(i =>
		{
			GameObject o = Make(name + i, typeof(GUIText));
			o.transform.position = new Vector3(x, 0.8f - 0.08f * i, 0);
			return o.GetComponent<GUIText>();
		}).ToArray();

	static T Asset<T>(string name) where T : Object => (T)Asset(typeof(T), name);

	// The scene's one asset of that name: a blank texture, a silent clip, a font or a material.
	static Object Asset(Type type, string name)
	{
		if (!assets.TryGetValue(name, out Object asset))
		{
			// Textures become 1×1 Texture2D objects; any other type comes from its parameterless
			// constructor.
			asset = type == typeof(AudioClip) ? new AudioClip(0)
				: type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(1, 1)
				: (Object)Activator.CreateInstance(type);
			asset.name = name;
			assets[name] = asset;
		}
		return asset;
	}

	/// <summary>
	/// The bearing is in degrees, clockwise from +z towards +x. Radius 44 at bearing 90 gives
	/// Centre + (44, 0, 0) = (38.7, 0, −13.3).
	/// </summary>
	static Vector3 OnRing(float radius, float bearing) =>
		Centre + new Vector3(radius * (float)Math.Sin(bearing * Math.PI / 180), 0, radius * (float)Math.Cos(bearing * Math.PI / 180));

	// The seven tracks share one layout: a ring of checkpoints and waypoints around the circle the player's car drives.
	static void Track()
	{
		GameObject camera = Make("P1Camera", typeof(Camera));
		Make("Cars", typeof(Names), typeof(SetCarPositions)).GetComponent<Names>().dk = new string[8];

		GameObject car = Make("P1Car", Vector3.zero, "Player", 1.5f, false, typeof(Player01), typeof(CheckpointTrigger), typeof(LapCounterP1), typeof(AudioSource));
		var player = car.GetComponent<Player01>();
		player.P1Car = car.transform;
		player.PlayerPositionDisplay = Make("Player Position Display (P1)", typeof(GUITexture)).guiTexture;
		// This makes eleven textures, DamageBar00 to DamageBar10.
		player.tDamageBarTextureArray = Enumerable.Range(0, 11).Select(i => Asset<Texture2D>("DamageBar" + i.ToString("00"))).ToArray();
		player.CrashViewThis = Make("P1Sprite", typeof(Renderer), typeof(SpriteChangerP1));
		Make("Screech", typeof(AudioSource), typeof(TireScreechP1));

		var racers = new List<GameObject> { car };
		Type[] aiCars = { typeof(AICar01), typeof(AICar02), typeof(AICar03), typeof(AICar04), typeof(AICar05), typeof(AICar06), typeof(AICar07) };
		Type[] sprites = { typeof(AngleSpriteChangerAI01), typeof(AngleSpriteChangerAI02), typeof(AngleSpriteChangerAI03), typeof(AngleSpriteChangerAI04),
			typeof(AngleSpriteChangerAI05), typeof(AngleSpriteChangerAI06), typeof(AngleSpriteChangerAI07) };
		for (int i = 0; i < 7; i++)
		{
			// The grid is a column at x −6: AI car i = 0 stands at z −4 and i = 6 at z −28. Each
			// sprite is placed on the same spot.
			var grid = new Vector3(-6, 0, -4 * (i + 1));
			GameObject ai = Make("AICar0" + (i + 1), grid, "Player", 1.5f, false, aiCars[i], typeof(CheckpointTrigger));
			// Each AI script is its own type, so Waypoints is found by name through reflection and
			// set to eight empty slots.
			aiCars[i].GetField("Waypoints").SetValue(ai.GetComponent(aiCars[i]), new GameObject[8]);
			racers.Add(ai);
			GameObject sprite = Make("AICar0" + (i + 1) + "Sprite", typeof(Renderer), sprites[i], typeof(AlwaysFaceCamera));
			sprite.transform.position = grid;
			// View01 is the player's car and View02 is this sprite's own AI car.
			sprites[i].GetField("View01").SetValue(sprite.GetComponent(sprites[i]), car.transform);
			sprites[i].GetField("View02").SetValue(sprite.GetComponent(sprites[i]), ai.transform);
			sprite.GetComponent<AlwaysFaceCamera>().billboardTarget = camera.transform;
		}

		var positioning = Make("CheckPointsStart", typeof(PositioningScript)).GetComponent<PositioningScript>();
		// The player comes first, then AICar01 to AICar07, making eight racers.
		positioning.Racers = racers.Select(r => new Racer { Character = r }).ToArray();
		// Four slots match the four checkpoints. CheckpointTrigger takes Length − 1 = 3 as the
		// index of the last checkpoint, the one that completes a lap.
		positioning.LineStartPoints = new GameObject[4];
		positioning.LineEndPoints = new GameObject[4];
		positioning.Positions = Enumerable.Range(1, 8).Select(i => Asset<Texture>("Position" + i)).ToArray();

		for (int i = 0; i < 4; i++)
		{
			// Checkpoint_0 to Checkpoint_3 sit at bearings 90, 180, 270 and 360. The S and E
			// markers at radii 32 and 56 are the inner and outer ends of the span the trigger
			// covers along that bearing (44 ± 12).
			Make("Checkpoint_" + i, OnRing(44, 90 * (i + 1)), "Checkpoints", 12, true);
			Make("Checkpoint_" + i + "S").transform.position = OnRing(32, 90 * (i + 1));
			Make("Checkpoint_" + i + "E").transform.position = OnRing(56, 90 * (i + 1));
		}
		string[] tags = { "Waypoints", "Waypoints02", "Waypoints03", "Waypoints04", "Waypoints05", "Waypoints06", "Waypoints07" };
		// Seven tagged sets each put eight waypoints at the same points, 45° apart on radius 50.
		// That makes 56 waypoints, named Waypoint_0A to Waypoint_7G.
		for (int set = 0; set < 7; set++)
			for (int i = 0; i < 8; i++)
				Make("Waypoint_" + i + (char)('A' + set), OnRing(50, 45 * i), tags[set], 8, true);
		Make("BrakeZone", OnRing(50, 200), "BrakeZones", 8, true);
		// These lie off the ring: Trees is about 83.5 from Centre, well beyond the waypoints'
		// outer edge at 58.
		Make("Trees", new Vector3(0, 0, 70), "Trees", 5, true);
		Make("Boundaries", new Vector3(0, 0, 90), "Boundaries", 5, false);
		Make("OffTrack", new Vector3(0, 0, 110), "OffTrack", 10, true);

		Make("LevelSetup", typeof(AudioSource), typeof(LevelSetup));
		Make("AndroidButtonResizer", typeof(AndroidButtonResizer));
		Make("SetGUITablet", typeof(SetGUITablet));
		Make("SetFonts", typeof(SetFonts));
		Make("DamageGuage", typeof(GUITexture), typeof(SetDamageBarSize));
		Make("LapCounterText", typeof(GUIText), typeof(SetFontSize));
		GameObject sky = Make("Sky", typeof(Renderer), typeof(SkyCylinder), typeof(SetHeightScale));
		sky.GetComponent<SkyCylinder>().PlayerCar = car.transform;
	}

	// As the inspector would: each still-null field of an asset or scene type gets the scene's object of its name,
	// else a new blank one of that name.
	static void FillInspectorFields()
	{
		// ToList is needed because SceneObject may make new objects, which adds to Host.Objects
		// while this loop runs.
		foreach (MonoBehaviour script in Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (inspectorTypes.Contains(field.FieldType) && field.GetValue(script) == null)
					field.SetValue(script, SceneObject(field.FieldType, field.Name));
	}

	/// <summary>
	/// A GameObject is looked up by name, active or not, and otherwise made with a Renderer. A
	/// non-component type becomes a cached asset. A component comes from the first object of that
	/// name that has one. Otherwise a new object is made just for it, and a new GUITexture gets a
	/// blank texture of the same name.
	/// </summary>
	static object SceneObject(Type type, string name)
	{
		if (type == typeof(GameObject))
			return Host.Objects.FirstOrDefault(o => o.name == name) ?? Make(name, typeof(Renderer));
		if (!typeof(Component).IsAssignableFrom(type))
			return Asset(type, name);
		Component part = Host.Objects.Where(o => o.name == name).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		if (part == null)
		{
			part = Make(name, type).GetComponent(type);
			if (part is GUITexture blank) blank.texture = Asset<Texture>(name);
		}
		return part;
	}
}
