// The start: does Unity's part for the game. It fills the build list with scenes made in code, as
// saved scenes would hold them, then passes typed commands on as clicks, keys and waits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
	public static void Main(string[] args)
	{
		// A first argument picks the starting scene by one of the names Load registers, such as
		// "Level3", "MainScene" or "Intro"; with none the menu opens.
		Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		// Reading stops at end of input or once a command has set Engine.quit. The flag is checked
		// before the next line is read, so no further line is consumed.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				string output = Command(line);
				if (output != "")
				{
					Console.WriteLine(output);
				}
			}
			catch (Exception e)
			{
				// Methods called by reflection throw a TargetInvocationException around the real
				// error, so the inner message is printed. Parse and lookup errors have no inner
				// exception and print their own message. Either way the loop goes on with the next
				// line.
				Console.WriteLine("? " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Load(string scene)
	{
		// Scenes are registered only once, so a later call starts just the named scene. The order
		// fixes the build indices: 0 MainMenu, 1 to 12 Level1 to Level12, 13 MainScene and 14
		// Intro.
		if (Engine.scenes.Count == 0)
		{
			Engine.scenes.Add(("MainMenu", () => Common(null)));
			for (int i = 1; i <= 13; i++)
			{
				// Every lambda made in the loop shares the loop variable i, so each captures its
				// own copy; without it every level builder would run Level(14).
				int level = i;
				// Number 13 is built by the level builder under the name MainScene, so its goals
				// come from 13 % 3 == 1: kills only.
				Engine.scenes.Add((i < 13 ? "Level" + i : "MainScene", () => Level(level)));
			}
			Engine.scenes.Add(("Intro", () => Fill(new GameObject("Intro").AddComponent<IntroAnimManager>())));
		}
		Engine.Start(scene);
	}

	/// <summary>wait SECONDS, key KEY, focus BOOL, aim NAME, show [NAME], or Type.Member [argument].</summary>
	public static string Command(string line)
	{
		// The line splits into at most two parts, the command word and the rest, so an argument
		// may hold spaces; a blank line gives no words and falls to the empty case.
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : null;
		switch (words.Length > 0 ? words[0] : "")
		{
			case "":
				return "";
			case "wait":
				// Seconds are parsed with the invariant culture, so "0.2" reads the same on any
				// locale; a missing argument throws and Main reports it.
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				return "";
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(argument));
				return "";
			case "focus":
				Engine.Focus(bool.Parse(argument));
				return "";
			case "aim":
				Camera.main.transform.LookAt(Find(argument).transform);
				return "";
			case "show":
				return argument == null ? Show() : Show(Find(argument));
		}
		// A public method, or a property's setter, of the first component of that type.
		string[] names = words[0].Split('.');
		// The type is matched by simple name, first among the types of GuiManager's assembly and
		// then among those of GameObject's, such as Slider; an unknown name makes First throw.
		Type type = typeof(GuiManager).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).First(t => t.Name == names[0]);
		// Objects are searched in Engine.objects order, which is creation order, so the earliest
		// live carrier of the type is called.
		Component component = Engine.objects.Select(o => o.GetComponent(type)).First(c => c != null);
		// A method of that name wins; otherwise the property's setter is used, so "Slider.value 1"
		// sets value to 1.
		MethodInfo method = type.GetMethod(names[1]) ?? type.GetProperty(names[1]).SetMethod;
		// Every parameter receives the same argument string converted to its own type, so
		// "GuiManager.SwitchGun -1" passes the int -1. A missing argument for a value-type
		// parameter fails to convert.
		object[] values = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		object result = null;
		Engine.Frame(() => result = method.Invoke(component, values));
		// A void method or a setter leaves result null, and concatenation turns that into "", so
		// Main prints nothing.
		return "" + result;
	}

	static GameObject Find(string name)
	{
		return Engine.objects.First(o => o.name == name);
	}

	static string Show()
	{
		string text = "scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale;
		GuiManager gui = GuiManager.instance;
		// Object's implicit bool is false for a null or destroyed manager, and then only the scene
		// line is returned.
		if (gui)
		{
			text += ", panel " + gui.currentPanel;
			foreach (FieldInfo field in typeof(GuiManager).GetFields().Where(f => f.FieldType == typeof(Text)))
			{
				text += "\n  " + field.Name + ": " + ((Text)field.GetValue(gui)).text;
			}
		}
		return text;
	}

	static string Show(GameObject target)
	{
		string text = target.name + (target.activeSelf ? "" : " (inactive)") + " at " + target.transform.position;
		// The first component is always the Transform the GameObject constructor adds, and its
		// position is already on the first line.
		foreach (Component component in target.GetComponents<Component>().Skip(1))
		{
			text += "\n  " + component.GetType().Name + ":";
			// DeclaredOnly keeps inherited members such as enabled and gameObject out of the
			// listing. Other members, such as methods, read as null and are then skipped.
			foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				object value = member is FieldInfo field ? field.GetValue(component) : (member as PropertyInfo)?.GetValue(component);
				if (member is FieldInfo || member is PropertyInfo)
				{
					// Array items are joined by commas, for example GunSelection's prices as
					// 0,500,2000; a null value prints nothing after "=".
					text += " " + member.Name + "=" + (value is Array list ? string.Join(",", list.Cast<object>()) : value);
				}
			}
		}
		return text;
	}

	/// <summary>What a saved scene sets in the inspector for unset object fields: a new object each.</summary>
	static T Fill<T>(T component) where T : Component
	{
		// Only public fields that are still null are touched, so whatever the caller set
		// beforehand, like gui.actionCam, is kept.
		foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(component, new GameObject(field.Name));
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				// Each filled field gets a new object named after the field, carrying a new
				// component of the field's type where the field is a component. Fields of other
				// types, such as arrays, numbers or strings, are left as they are.
				field.SetValue(component, new GameObject(field.Name).AddComponent(field.FieldType));
			}
		}
		return component;
	}

	static GameObject[] Objects(string name, int count)
	{
		// The names run from name0 to name(count-1), for example Panel0 to Panel12 for 13 panels.
		return Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
	}

	/// <summary>What the menu and every level hold; in a level the main camera sits on the player.</summary>
	static LevelManager Common(GameObject player)
	{
		GameObject camera = new GameObject("MainCamera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		// With no player, as on the menu, the guns are held by an object of their own.
		GunHanddle guns = (player ?? new GameObject("Guns")).AddComponent<GunHanddle>();
		// Clip sizes are 6, 10 and 100, with one field of view per zoom step: the Sniper's three
		// steps give a zoom slider maxValue of 2, and the Rifle zooms to 40 and then 20.
		guns.Guns = new[] { Gun("Rifle", 6, 40, 20), Gun("Sniper", 10, 30, 15, 8), Gun("Machine", 100, 35) };
		Array.ForEach(guns.Guns, gun => gun.transform.parent = guns.transform);
		if (player)
		{
			camera.transform.parent = player.transform;
			camera.AddComponent<CameraShake>();
		}
		GuiManager gui = new GameObject("GuiManager").AddComponent<GuiManager>();
		gui.uiPanels = Objects("Panel", 13);
		gui.specsPanels = Objects("Specs", 3);
		gui.levelButtons = Objects("LevelButton", 12).Select(o => o.AddComponent<Button>()).ToArray();
		gui.gunHanddle = guns;
		// The object is set before Fill so it keeps this tag; the objects Fill creates are
		// untagged.
		gui.actionCam = new GameObject("ActionCam") { tag = "actioncam" };
		gui.timeIndicator = new GameObject("TimeIndicator").AddComponent<Image>();
		// The TimeBar parent lets GetComponentInParent<Animator> on the indicator find the bar's
		// animator, since the indicator itself has only an Image.
		gui.timeIndicator.transform.parent = new GameObject("TimeBar").AddComponent<Animator>().transform;
		// Fill creates loadingBar as a new Image with fillAmount 1, so it is set back to 0 and
		// loading starts empty.
		Fill(gui).loadingBar.fillAmount = 0;
		GunSelection selection = new GameObject("GunSelection").AddComponent<GunSelection>();
		selection.gunPrices = new[] { 0, 500, 2000 };
		selection.MainCam = camera;
		Fill(selection);
		Fill(new GameObject("SoundManager").AddComponent<SoundManager>());
		new GameObject("Ads").AddComponent<AdsManager>().gameObject.AddComponent<UnityAds>();
		return new GameObject("LevelManager").AddComponent<LevelManager>();
	}

	static Gun Gun(string name, int clipSize, params float[] zoomFOVs)
	{
		Gun gun = new GameObject(name).AddComponent<Gun>();
		gun.ClipSize = clipSize;
		gun.ZoomFOVLists = zoomFOVs;
		return gun;
	}

	/// <summary>Levels take turns at a kill goal alone, a head shot goal and a body shot goal.</summary>
	static void Level(int number)
	{
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<FPSController>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.playerHealth = 10;
		health.damageFactor = 5;
		LevelManager level = Common(player);
		level.killsRequired = 2;
		// The goals cycle by number % 3: a remainder of 1 needs kills only, 2 also needs a head
		// shot and 0 also a body shot. For example Level3 gives 0, one body shot.
		level.headShotRequired = number % 3 == 2 ? 1 : 0;
		level.bodyShotRequired = number % 3 == 0 ? 1 : 0;
		level.levelTimer = 40;
		level.levelDescription = "Hunt 2 animals" + (number % 3 == 2 ? ", one with a head shot" : number % 3 == 0 ? ", one with a body shot" : "");
		// This must exist before the Animal calls, which parent every animal under it, so
		// switching it on or off switches all the animals.
		level.animalParentObj = new GameObject("Animals");
		new GameObject("Target") { tag = "target" }.transform.position = new Vector3(0, 0, 100);
		Animal("Deer1", level, new Vector3(-5, 0, 20), DeerAnimator.deerAnimationState.Idle);
		Animal("Deer2", level, new Vector3(5, 0, 20), DeerAnimator.deerAnimationState.Walk);
		RandomlyActivate sounds = Animal("Deer3", level, new Vector3(-2, 0, 30), DeerAnimator.deerAnimationState.Idle).AddComponent<RandomlyActivate>();
		sounds.zombieSounds = new[] { new AudioClip { name = "grunt" }, new AudioClip { name = "bleat" } };
		sounds.hitSound = new AudioClip { name = "hit" };
		sounds.isPlayOnLoop = true;
		GameObject hunter = Animal("Hunter", level, new Vector3(20, 0, 20), DeerAnimator.deerAnimationState.Idle);
		hunter.AddComponent<NavigationScript>();
		hunter.AddComponent<NavMeshAgent>();
		new GameObject("Clock").AddComponent<FindTimeLeft>().time = 21;
	}

	/// <summary>An animal with a body collider and a head collider tagged "head" above it.</summary>
	static GameObject Animal(string name, LevelManager level, Vector3 position, DeerAnimator.deerAnimationState state)
	{
		GameObject animal = new GameObject(name);
		animal.transform.parent = level.animalParentObj.transform;
		animal.transform.position = position;
		animal.AddComponent<Animation>();
		animal.AddComponent<MapMarker>();
		animal.AddComponent<SphereCollider>().radius = 1;
		animal.AddComponent<DeerAnimator>().deerState = state;
		GameObject head = new GameObject(name + "Head") { tag = "head" };
		head.transform.parent = animal.transform;
		// The head's centre is set 1.5 above the body as a local offset because the head is
		// parented first. With its default radius of 0.5 it reaches down to the top of the body
		// sphere at 1.
		head.transform.localPosition = new Vector3(0, 1.5f, 0);
		head.AddComponent<SphereCollider>();
		return animal;
	}
}
