/*
 * Builds one scene for a console run and drives it. Load clears the engine, then builds every
 * object under a root kept inactive, so no script wakes before its fields are wired. Fields are
 * filled through reflection with new objects named after the fields. Switching the root on wakes
 * the scripts, and the first frame starts them. Run turns a step string into input for the next
 * frame or a call to a script's public method, and then always runs one frame. Print diffs State
 * against the snapshot from the last Print, so Load must come before Run or Print.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one scene: builds it in code as the engine would load it, with each
/// script's fields wired to objects named after them, wakes and starts it, runs the steps, and
/// tells what is shown and what the stand-ins were asked.
/// </summary>
public class Scene
{
	/// <summary>
	/// Program prints this under the message of any ArgumentException or FormatException, which
	/// unknown scenes, objects or steps and unparsable numbers throw.
	/// </summary>
	public const string Usage = "usage: dotnet run --project example -- <JetMenu|JetStore|LevelMap|Levels|MainMenu|Mission|Mission2|Flight>"
		+ " [Method | Method:arg | Escape | wait:S | drag:x1,x2,... | on:Name | off:Name] ...";

	/// <summary>
	/// Every object Obj makes hangs under this root, so Find, State and Path only ever see this
	/// scene. Path leaves the root's own name out.
	/// </summary>
	readonly GameObject root = new GameObject("scene");
	/// <summary>
	/// The scripts in the order Script made them; Call tries them in this order and the first match
	/// wins.
	/// </summary>
	readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	/// <summary>
	/// Empty until the first Print, so that Print writes every line.
	/// </summary>
	Dictionary<string, string> printed = new Dictionary<string, string>();

	public static Scene Load (string name)
	{
		// Objects, time, loads, urls, sounds and quit are cleared, but PlayerPrefs and AdsManager
		// are not, so saved values and ad counts carry across a second Load in one run.
		Engine.Reset();
		Scene s = new Scene();
		// AddComponent wakes a MonoBehaviour at once on an active object; with the root off, Awake
		// waits until every field below is wired.
		s.root.SetActive(false);
		switch (name)
		{
		case "JetMenu":
			// Script goes first, so the objects its wiring names (settingPanel, quitPanel and so
			// on) exist before Add and Hide look them up; Find throws on a name that is not there.
			s.Script<JetMenuController>().LoadThisLevel = "GameStore";
			s.Script<MusicController>("music").CheckInUpdate = true;
			// JetMenuController is the object Script made for that type, named after it by
			// default.
			s.Add<AudioSource>("JetMenuController", "music");
			s.Add<RectTransform>("settingPanel", "soundOnBtn", "soundOffBtn", "musicOnBtn", "musicOffBtn");
			s.Add<Animator>("settingPanel", "soundOnBtn", "soundOffBtn", "musicOnBtn", "musicOffBtn");
			s.Add<Image>("playBtn");
			s.Hide("settingPanel", "quitPanel", "loadingTex", "infoText");
			break;
		case "JetStore":
			JetStoreController store = s.Script<JetStoreController>();
			// Items finds its list object by name, so AllJets must already be one of the objects
			// wired above; this makes Jet0 to Jet10.
			store.AllJetsGO = s.Items("AllJets", "Jet", 11);
			store.AllCoinsGO = s.Items("AllCoins", "Coins", 3);
			store.AllGuidedMissilesGO = s.Items("AllGuidedMissiles", "GuidedMissiles", 3);
			store.AllMissilesGO = s.Items("AllMissiles", "Missiles", 3);
			store.JetPrices = new[] { 0, 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000 };
			store.GuidedMissilesPrices = new[] { 200, 350, 600 };
			store.MissilesPrices = new[] { 100, 180, 300 };
			store.giveGUImissiles = new[] { 5, 10, 20 };
			store.giveMissiles = new[] { 10, 20, 40 };
			store.NextScene = "LevelMap";
			s.Add<AudioSource>("JetStoreController");
			s.Add<RectTransform>("rotatorPanel");
			s.Hide("AllGuidedMissiles", "AllMissiles", "AllCoins", "guidedMissilesPanel", "missilesPanel", "coinsPanel",
				"PurchasedTexture", "GUIMissilesStar", "MissilesStart", "notEnoughCOins", "fakeEnoughCoinsBlocker", "loadingTex");
			break;
		case "LevelMap":
			s.Script<LevelController>();
			s.Add<AudioSource>("LevelController");
			s.Hide("MissionPanel", "mapUpperLayer", "loadingTex");
			break;
		case "Levels":
			s.Script<Levels>();
			for (int i = 1; i <= 6; i++)
			{
				// Locked, as a fresh scene is, but for Level1, which is open and marked.
				Transform level = s.Find("Level" + i).transform;
				// This works only because the wiring gave LevelN a Button; GetComponent would give
				// null and this line would throw.
				level.GetComponent<Button>().enabled = i == 1;
				// Children made with a parent get paths such as Level2/Lock, which is how tests
				// tell the six Lock objects apart.
				s.Obj("Lock", level).AddComponent<Image>().enabled = i > 1;
				Text text = s.Obj("Text", level).AddComponent<Text>();
				text.text = "" + i;
				text.enabled = i == 1;
				s.Obj("Image1", level).SetActive(i == 1);
				s.Obj("Image2", level).SetActive(i == 1);
				s.Hide("Star" + i, "Star" + i + "bg");
			}
			break;
		case "MainMenu":
			// An array is not a UnityEngine.Object, so Script leaves Soundaudio null and it is
			// filled here.
			s.Script<MainMenuController>().Soundaudio = new[] { s.Obj("Sound1").AddComponent<AudioSource>(), s.Obj("Sound2").AddComponent<AudioSource>() };
			s.Hide("quitdialog", "Setting");
			s.MainCamera();
			break;
		case "Mission":
			s.Script<Mission>();
			s.MainCamera();
			break;
		case "Mission2":
			s.Script<Mission2>();
			s.MainCamera();
			break;
		case "Flight":
			s.Script<RadarSystem>("Player").gameObject.tag = "Player";
			// An object switched off before the root comes on gets no Awake at load; a later
			// on:RadarBlocker step wakes it.
			s.Script<RadarDisable>("RadarBlocker").gameObject.SetActive(false);
			s.Script<MultiRole>();
			break;
		default:
			throw new ArgumentException("unknown scene: " + name);
		}
		// Awake and then OnEnable run for each active script, depth first in the order the objects
		// were made; objects hidden above are skipped.
		s.root.SetActive(true);
		// One frame runs Start and then Update, so the first Print shows the scene already
		// started, with Time.time at 1/32.
		Engine.Frame();
		return s;
	}

	public GameObject Obj (string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent ?? root.transform;
		return g;
	}

	// A script on its own object, with its unset fields wired to new objects named after them.
	T Script<T> (string name = null) where T : MonoBehaviour
	{
		// Without a name the object takes the type's name, such as JetMenuController.
		T script = Obj(name ?? typeof(T).Name).AddComponent<T>();
		scripts.Add(script);
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			// Fields given a value by the class itself keep it, and fields of types that are not
			// UnityEngine.Object (ints, strings, arrays) stay as they are.
			if (field.GetValue(script) != null || !type.IsSubclassOf(typeof(UnityEngine.Object)))
				continue;
			// A Component field gets its own object carrying that component, so an Image field
			// named playBtn gives an object playBtn with an Image. Any other type, such as
			// AudioClip, is a bare instance outside the tree.
			UnityEngine.Object value = type == typeof(GameObject) ? Obj(field.Name)
				: type == typeof(Transform) ? Obj(field.Name).transform
				: type.IsSubclassOf(typeof(Component)) ? Obj(field.Name).AddComponent(type)
				: (UnityEngine.Object)Activator.CreateInstance(type);
			// For a bare AudioClip the field name is its only name, so sounds are recorded under
			// field names such as ButtonClick.
			value.name = field.Name;
			field.SetValue(script, value);
		}
		return script;
	}

	void Add<T> (params string[] names) where T : Component
	{
		foreach (string name in names)
			Find(name).AddComponent<T>();
	}

	/// <summary>
	/// On an object not yet in an active hierarchy, this calls no OnDisable; its scripts simply
	/// never wake at load.
	/// </summary>
	void Hide (params string[] names)
	{
		foreach (string name in names)
			Find(name).SetActive(false);
	}

	// Items under a list object, the first one shown.
	GameObject[] Items (string list, string name, int count)
	{
		// For name Jet and count 11 this gives Jet0 to Jet10, and only Jet0 stays shown.
		GameObject[] items = Enumerable.Range(0, count).Select(i => Obj(name + i, Find(list).transform)).ToArray();
		foreach (GameObject item in items.Skip(1))
			item.SetActive(false);
		return items;
	}

	void MainCamera ()
	{
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Pre-order walk: each object, then its descendants, in the order they were added; the root
	/// itself is left out.
	/// </summary>
	IEnumerable<GameObject> Objects (Transform parent) => parent.Cast<Transform>().SelectMany(t => new[] { t.gameObject }.Concat(Objects(t)));

	/// <summary>
	/// Level3's child Image1 gives Level3/Image1, and a direct child of the root gives its bare
	/// name.
	/// </summary>
	string Path (GameObject g) => g.transform.parent == root.transform ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

	// An object by its name or path.
	public GameObject Find (string name)
	{
		// A bare name matches anywhere and the first object in walk order wins, so a name repeated
		// under several parents, such as Text, needs its path.
		GameObject found = Objects(root.transform).FirstOrDefault(g => g.name == name || Path(g) == name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	// One step, as a person or a button's OnClick would do it, followed by one frame.
	public void Run (string step)
	{
		// Splitting only at the first colon leaves any further colons in the argument; wait:1.4
		// gives wait and 1.4.
		string[] parts = step.Split(new[] { ':' }, 2);
		string arg = parts.Length > 1 ? parts[1] : null;
		switch (parts[0])
		{
		case "Escape":
			// Frame clears both lists at its end, so the key counts as pressed and released for
			// exactly the one frame at the end of Run.
			Input.keysDown.Add(KeyCode.Escape);
			Input.keysUp.Add(KeyCode.Escape);
			break;
		case "wait":
			// Frames run while more than one deltaTime is left, and the closing frame adds one
			// more. wait:0.1 leaves 0.1, 0.06875 and 0.0375 above 1/32, which makes three frames
			// plus one, or 0.125 s. wait:1 makes 31 plus one frames, exactly 1 s.
			for (float left = float.Parse(arg, CultureInfo.InvariantCulture); left > Time.deltaTime; left -= Time.deltaTime)
				Engine.Frame();
			break;
		case "drag":
			string[] xs = arg.Split(',');
			for (int i = 0; i < xs.Length; i++)
			{
				// Each x is one frame at height 300, with the button going down only on the first.
				Input.mouseDown = i == 0;
				Input.mouseHeld = true;
				Input.mousePosition = new Vector3(float.Parse(xs[i], CultureInfo.InvariantCulture), 300, 0);
				Engine.Frame();
			}
			// The release is seen by the closing frame of Run, which then clears mouseUp.
			Input.mouseHeld = false;
			Input.mouseUp = true;
			break;
		case "on":
		case "off":
			// SetActive runs Awake, OnEnable or OnDisable for the scripts on that object and on
			// its active children.
			Find(arg).SetActive(parts[0] == "on");
			break;
		default:
			Call(parts[0], arg);
			break;
		}
		Engine.Frame();
	}

	void Call (string name, string arg)
	{
		foreach (MonoBehaviour script in scripts)
		{
			// DeclaredOnly leaves out members inherited from MonoBehaviour, such as print and
			// Invoke.
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			// A step with no argument needs a method without parameters, and a step with one needs
			// a method with exactly one; any other script is tried next.
			if (method != null && method.GetParameters().Length == (arg == null ? 0 : 1))
			{
				// soundIncrease:soundBar passes the Image on the object soundBar; any other
				// parameter type gets the argument as a string.
				object[] args = arg == null ? null
					: new[] { method.GetParameters()[0].ParameterType == typeof(Image) ? Find(arg).GetComponent<Image>() : (object)arg };
				// Exceptions from the script come out unwrapped, so a script's ArgumentException
				// still reaches Program's catch.
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		}
		throw new ArgumentException("unknown step: " + name + (arg == null ? "" : ":" + arg));
	}

	// What is shown, what is saved, and what the stand-ins were asked, a line a key.
	public Dictionary<string, string> State ()
	{
		// Keys are paths, so two siblings sharing a name would make ToDictionary throw.
		Dictionary<string, string> state = Objects(root.transform).ToDictionary(Path, Describe);
		foreach (KeyValuePair<string, object> pref in PlayerPrefs.all)
			state["pref " + pref.Key] = PlayerPrefs.Format(pref.Value);
		AdsManager ads = AdsManager.SharedObject();
		state["ads"] = "banner " + (ads.bannerShown ? "shown" : "hidden") + ", interstitials " + ads.interstitialsShown;
		for (int i = 0; i < Application.loads.Count; i++)
			state["load " + (i + 1)] = Application.loads[i].level + " " + F(Application.loads[i].progress * 100) + "%";
		for (int i = 0; i < Application.urls.Count; i++)
			state["url " + (i + 1)] = Application.urls[i];
		// Sounds pile up from Load onward, so Print shows only the ones that are new.
		for (int i = 0; i < AudioSource.played.Count; i++)
			state["sound " + (i + 1)] = AudioSource.played[i].clip + " at " + F(AudioSource.played[i].volume);
		if (Application.quit)
			state["quit"] = "yes";
		return state;
	}

	// Prints the lines of the state that changed since the last print.
	public void Print ()
	{
		Dictionary<string, string> state = State();
		foreach (KeyValuePair<string, string> line in state)
		{
			string before;
			// Keys that vanished, such as destroyed objects, are not reported.
			if (!printed.TryGetValue(line.Key, out before) || before != line.Value)
				Console.WriteLine("  " + line.Key + ": " + line.Value);
		}
		printed = state;
	}

	static string Describe (GameObject g)
	{
		// activeSelf, so a child under a hidden parent still reads on.
		string text = g.activeSelf ? "on" : "off";
		foreach (Component c in g.GetComponents<Component>())
		{
			// Order matters: RectTransform must come before its base Transform, and the specific
			// behaviours before Behaviour, which names any other type, such as a script, a Button
			// or a Camera. A Transform at scale 1 adds nothing.
			text += c switch
			{
				Text t => ", text \"" + t.text + "\"",
				Image i => ", image fill " + F(i.fillAmount) + " alpha " + F(i.color.a),
				Animator a => ", animator" + string.Concat(a.integers.Select(p => " " + p.Key + "=" + p.Value)),
				AudioSource a => ", audio volume " + F(a.volume),
				RectTransform r => ", position " + V(r.localPosition) + " angle " + F(r.localEulerAngles.z) + " size " + F(r.sizeDelta.x) + "x" + F(r.sizeDelta.y),
				Transform t => t.localScale.x == 1 && t.localScale.y == 1 && t.localScale.z == 1 ? "" : ", scale " + V(t.localScale),
				Behaviour b => ", " + b.GetType().Name,
				_ => ""
			} + (c is Behaviour behaviour && !behaviour.enabled ? " (disabled)" : "");
		}
		return text;
	}

	/// <summary>
	/// At most three decimals, with a point in every culture: 0.6666 gives 0.667 and 1 gives 1.
	/// </summary>
	static string F (float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

	static string V (Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
}
