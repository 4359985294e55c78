// The start: does the Unity host's part for the app. It builds level 0, runs the frames, delivers
// taps and keys and prints the screen as text. Commands, one a line, each followed by one frame:
// show, click NAME (or PATH), send METHOD, key escape, wait SECONDS.
using System.Globalization;
using UnityEngine;

public static class Player
{
	const float Frame = 0.02f;

	public static void Main()
	{
		Application.persistentDataPath = Directory.CreateDirectory("PersistentData").FullName;
		Start();
		string line;
		while (!Engine.quitted && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		Engine.quitted = false;
		Engine.levelBuilder = Scene.Build;
		Application.LoadLevel(0);
		Engine.Step(Frame);
	}

	public static void Command(string line)
	{
		var words = line.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		GameObject tapped = null;
		switch (words[0])
		{
			case "show":
				foreach (var root in Engine.roots.ToList())
					Show(root.transform, "");
				break;
			case "click":
				tapped = Find(argument);
				break;
			case "send":
				// The button is tapped even while its window is hidden.
				tapped = Objects(true).FirstOrDefault(o => o.GetComponent<ButtonMessage>()?.functionName == argument);
				break;
			case "key":
				if (argument == "escape")
					Engine.PressKey(KeyCode.Escape);
				break;
			case "wait":
				for (float waited = Frame; waited < float.Parse(argument, CultureInfo.InvariantCulture); waited += Frame)
					Engine.Step(Frame);
				break;
			default:
				Console.WriteLine("Commands: show, click NAME, send METHOD, key escape, wait SECONDS");
				break;
		}
		// A tap reaches the object in the next frame, as NGUI's UICamera delivers it in its Update.
		if (words[0] != "click" && words[0] != "send")
			Engine.Step(Frame);
		else if (tapped == null)
			Console.WriteLine("Nothing of that name is on the screen");
		else
			Engine.Step(Frame, () => tapped.SendMessage("OnClick"));
	}

	static IEnumerable<GameObject> Objects(bool includeInactive = false) =>
		Engine.roots.ToList().SelectMany(root => root.GetComponentsInChildren<Transform>(includeInactive)).Select(t => t.gameObject);

	/// <summary>The first active object of that name, or at that path (Cat/StarButton).</summary>
	public static GameObject Find(string path)
	{
		var parts = path.Split('/', 2);
		return Objects().Where(o => o.name == parts[0])
			.Select(o => parts.Length == 1 ? o : o.transform.Find(parts[1])?.gameObject)
			.FirstOrDefault(o => o != null && o.activeInHierarchy);
	}

	static void Show(Transform transform, string indent)
	{
		if (!transform.gameObject.activeSelf)
			return;
		var line = indent + transform.name;
		var position = transform.localPosition;
		if (position.x != 0 || position.y != 0)
			line += " at " + position;
		var label = transform.GetComponent<UILabel>();
		if (label != null)
			line += " \"" + label.text + "\"";
		var sprite = transform.GetComponent<UISprite>();
		if (sprite != null)
			line += " [" + sprite.spriteName + "]";
		var camera = transform.GetComponent<Camera>();
		if (camera != null)
			line += " camera " + camera.rect + (camera.enabled ? " on" : " off");
		var audio = transform.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying)
			line += " playing";
		Console.WriteLine(line);
		foreach (Transform child in transform)
			Show(child, indent + "  ");
	}
}
