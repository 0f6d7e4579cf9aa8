/*
 * Drives the game from a script: Main boots the persistent objects, passes each input line to Run
 * until input ends or the game quits, and saves PlayerPrefs last. Run splits the line into words,
 * takes a Snapshot, carries out the command, then takes a second Snapshot and prints only the
 * entries that are new or changed. The show and get commands, and unknown commands, print directly
 * and return before the comparison. The set and get commands resolve dotted paths by reflection
 * through Member or Static and then Walk, which return the final field or property along with the
 * object that owns it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads one command a line from standard input and prints what changed:
///   scene menu|flight, frames N, send OBJECT METHOD [ARG], set OBJECT COMPONENT.MEMBER VALUE, set Type.member VALUE,
///   key KEYCODE, mouse down|up|move X Y (each runs one frame), show OBJECT, get Type.member.member, get OBJECT COMPONENT.MEMBER
/// Names with spaces go in double quotes. The run ends at the end of input or when the game quits,
/// saving PlayerPrefs as the engine does on quit.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Boot();
		string line;
		// The quit flag is checked before reading, so a command that quits the game is the last
		// one read.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			// Only ArgumentException and its subclasses are caught, which includes out-of-range
			// indexes when a command has too few words and bad enum names; the loop then moves on
			// to the next line.
			try
			{
				Run(line, Console.Out);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	public static void Run(string line, TextWriter output)
	{
		List<string> words = Split(line);
		// Blank lines and lines whose first word starts with # do nothing, not even a snapshot.
		if (words.Count == 0 || words[0].StartsWith("#"))
			return;

		Dictionary<string, string> before = Snapshot();
		switch (words[0])
		{
			case "scene":
				// Any second word other than menu loads the flight scene.
				if (words[1] == "menu")
					Scenes.Menu();
				else
					Scenes.Flight();
				break;
			case "frames":
				// A count of zero or less runs no frame, and the loop stops early once the game
				// quits.
				for (int i = int.Parse(words[1]); i > 0 && !Application.isQuitting; i--)
					Player.Frame();
				break;
			case "send":
				// With a fourth word the argument goes through Parse, so "3" arrives as an int,
				// "3.5" as a float and any other text as a string.
				if (words.Count > 3)
					Find(words[1]).SendMessage(words[2], Parse(words[3]));
				else
					Find(words[1]).SendMessage(words[2]);
				break;
			case "set":
				{
					object owner;
					// Four words mean OBJECT COMPONENT.MEMBER VALUE and go through Member; three
					// words mean Type.member VALUE and go through Static; in both cases the value
					// is the last word.
					MemberInfo member = words.Count > 3 ? Member(words[1], words[2], out owner) : Static(words[1], out owner);
					Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
					string text = words[words.Count - 1];
					// Enums parse by name, and other types convert with the invariant culture, so
					// a float member takes "2.5" as 2.5 whatever the locale.
					object value = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
					if (member is FieldInfo)
						((FieldInfo)member).SetValue(owner, value);
					else
						((PropertyInfo)member).SetValue(owner, value);
					break;
				}
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Player.Frame();
				break;
			case "mouse":
				// Down presses button 0 and up releases it; move keeps the button held only if it
				// is already held, so "mouse down 5 5" followed by "mouse move 9 9" drags.
				Input.SetMouse(words[1] == "down" || (words[1] == "move" && Input.GetMouseButton(0)), Single(words[2]), Single(words[3]));
				Player.Frame();
				break;
			case "show":
				output.WriteLine(Describe(Find(words[1])));
				// Show and get print and return before the second snapshot, so they report no
				// changes.
				return;
			case "get":
				{
					object owner;
					// Here three words mean OBJECT COMPONENT.MEMBER and two mean Type.member; the
					// printed name is the last word, as in "Globals.gameStats.flyDistance = 0".
					MemberInfo member = words.Count > 2 ? Member(words[1], words[2], out owner) : Static(words[1], out owner);
					object value = member is FieldInfo ? ((FieldInfo)member).GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
					output.WriteLine(words[words.Count - 1] + " = " + Format(value));
					return;
				}
			default:
				output.WriteLine("unknown command: " + words[0]);
				return;
		}

		Dictionary<string, string> after = Snapshot();
		// Only keys present after the command are checked: a new key or a changed description is
		// printed, and a key that vanished prints nothing.
		foreach (KeyValuePair<string, string> entry in after)
		{
			string old;
			if (!before.TryGetValue(entry.Key, out old) || old != entry.Value)
				output.WriteLine(entry.Key + ": " + entry.Value);
		}
		// Printed after the changes, so the caller sees why the run is about to end.
		if (Application.isQuitting)
			output.WriteLine("quit");
	}

	/// <summary>
	/// What a player sees: the scene's named objects (pooled clones left out) and the flight's figures.
	/// </summary>
	private static Dictionary<string, string> Snapshot()
	{
		Dictionary<string, string> state = new Dictionary<string, string>();
		foreach (GameObject obj in Player.sceneObjects)
		{
			// Pooled clones are skipped, but a clone that carries a PlaneMover is kept, so the
			// flight's instantiated plane shows up.
			if (obj.name.Contains("(Clone)") && obj.GetComponent<PlaneMover>() == null)
				continue;
			// Keys carry only the immediate parent; when two objects share a key, the later one's
			// description is the one kept.
			string key = obj.transform.parent == null ? obj.name : obj.transform.parent.name + "/" + obj.name;
			state[key] = Describe(obj);
		}
		// The flight figures exist only in the flight scene, with two decimals for distance and
		// one for fuel.
		if (Application.loadedLevelName == "flight")
		{
			state["flyDistance"] = Globals.gameStats.flyDistance.ToString("0.00", CultureInfo.InvariantCulture);
			state["fuel"] = Globals.selectedPlane.currentFuel.ToString("0.0", CultureInfo.InvariantCulture);
			state["alive"] = Globals.selectedPlane.isAlive.ToString();
		}
		return state;
	}

	public static string Describe(GameObject obj)
	{
		// Starts with the active state and appends a part for each known component found, giving
		// text such as: active text="Play" enabled.
		string text = obj.activeInHierarchy ? "active" : "inactive";
		UILabel label = obj.GetComponent<UILabel>();
		if (label != null)
			text += " text=\"" + label.text + "\"";
		UIButton button = obj.GetComponent<UIButton>();
		if (button != null)
			text += button.isEnabled ? " enabled" : " disabled";
		UISlider slider = obj.GetComponent<UISlider>();
		if (slider != null)
			text += " value=" + Format(slider.value);
		UIPopupList popup = obj.GetComponent<UIPopupList>();
		if (popup != null)
			text += " value=" + popup.value;
		PlaneMover plane = obj.GetComponent<PlaneMover>();
		if (plane != null)
			text += " position=" + obj.transform.position + " speed=" + Format(plane.speed) + " roll=" + Format(plane.rollRot);
		return text;
	}

	private static GameObject Find(string name)
	{
		// An active object with the name wins over an inactive one; within each group, the first
		// in scene order is taken.
		GameObject obj = Player.sceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Player.sceneObjects.FirstOrDefault(o => o.name == name);
		if (obj == null)
			throw new ArgumentException("no object " + name);
		return obj;
	}

	private static MemberInfo Member(string objectName, string path, out object owner)
	{
		string[] parts = path.Split('.');
		// The component is chosen by its type's short name, taking the first match on the object,
		// and it becomes the owner for the rest of the path.
		owner = Find(objectName).GetComponents<Component>().First(c => c.GetType().Name == parts[0]);
		return Walk(ref owner, owner.GetType(), parts, 1);
	}

	private static MemberInfo Static(string path, out object owner)
	{
		string[] parts = path.Split('.');
		// Game types are looked up by plain name in Globals' assembly; failing that, the name is
		// tried with the UnityEngine prefix in GameObject's assembly.
		Type type = typeof(Globals).Assembly.GetType(parts[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + parts[0]);
		if (type == null)
			throw new ArgumentException("no type " + parts[0]);
		owner = null;
		return Walk(ref owner, type, parts, 1);
	}

	private static MemberInfo Walk(ref object owner, Type type, string[] parts, int first)
	{
		// Non-public and instance members are searched as well.
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		MemberInfo member = null;
		for (int i = first; i < parts.Length; i++)
		{
			// Each step after the first reads the previous member's value and continues on its
			// runtime type. For Globals.gameStats.flyDistance, gameStats is a static field read
			// with a null owner, its GameStats value becomes the owner, and flyDistance is
			// returned with that owner.
			if (member != null)
			{
				owner = member is FieldInfo ? ((FieldInfo)member).GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
				type = owner.GetType();
			}
			// A field wins over a property of the same name.
			member = (MemberInfo)type.GetField(parts[i], flags) ?? type.GetProperty(parts[i], flags);
			// While there is no owner yet, only a static member is accepted; the same message is
			// used when the name is not found at all.
			if (member == null || (owner == null && !(member is FieldInfo ? ((FieldInfo)member).IsStatic : ((PropertyInfo)member).GetMethod.IsStatic)))
				throw new ArgumentException("no static member " + parts[i] + " in " + type.Name);
		}
		return member;
	}

	private static object Parse(string word)
	{
		int number;
		// Integers are tried before floats, so "4" stays an int; text that is neither is passed on
		// as a string.
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			return number;
		float real;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
			return real;
		return word;
	}

	private static float Single(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static string Format(object value)
	{
		// Floats show up to three decimals with trailing zeros dropped, so 2.5 gives "2.5" and 1/3
		// gives "0.333".
		if (value is float)
			return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		// Strings are excluded here even though they are enumerable; other collections are
		// formatted element by element, nested ones recursively, as "[1, 2]".
		if (value is System.Collections.IEnumerable && !(value is string))
			return "[" + string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : value.ToString();
	}

	private static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		// Splitting on quotes puts quoted text at odd indexes, which are kept whole, while even
		// pieces split on spaces and tabs. The line send "Main Manager" Awake gives send, Main
		// Manager and Awake, and empty quotes give an empty word.
		string[] pieces = line.Trim().Split('"');
		for (int i = 0; i < pieces.Length; i++)
		{
			if (i % 2 == 1)
				words.Add(pieces[i]);
			else
				words.AddRange(pieces[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		}
		return words;
	}
}
