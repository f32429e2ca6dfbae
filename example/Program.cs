// The engine's part: loads scene 0 and runs frames while it reads typed commands, one a line,
// that stand for the keyboard, the mouse and the editor.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Levels must be registered before Boot starts the first one.
		Scenes.Register();
		Engine.PrefsFile("player.prefs");
		Engine.Boot();
		string line;
		// Reading stops at the end of input or once Engine.quit is set, either by the quit command
		// or by game code.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var answer = Commands.Run(line);
			if (answer != null) Console.WriteLine(answer);
		}
	}
}

public static class Commands
{
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>Carries out one command and gives its answer.</summary>
	public static string Run(string line)
	{
		// Empty entries are dropped, so runs of spaces count as one and a line of only spaces
		// gives no words.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line answers null, which Main does not print.
		if (words.Length == 0) return null;
		// The words after the command, rejoined with single spaces: "key left shift" gives "left
		// shift".
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "frames":
				// The loop stops early if a frame sets Engine.quit.
				int n = int.Parse(words[1]);
				for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
				return "time " + Time.time.ToString("0.00", Invariant);
			case "key": Engine.Key(rest); return "key " + rest + " down in the next frame";
			case "press": Engine.Button(rest); return "button " + rest + " down in the next frame";
			case "axis":
				// The last word is the value and the words between it and the command form the
				// axis name, so "axis Mouse X 2.5" sets "Mouse X" to 2.5.
				Engine.Axis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), float.Parse(words[^1], Invariant));
				return "axis set";
			case "click": Engine.Click(rest); return "click " + rest + " in the next frame";
			case "slide": Engine.Slide(float.Parse(rest, Invariant)); return "slide " + rest + " in the next frame";
			// Newlines are escaped so that each record stays on one output line.
			case "gui": return string.Join("\n", Engine.gui.Select(g => g.ToString().Replace("\n", "\\n")));
			case "objects": return string.Join("\n", Engine.Objects().Select(go => go.name + " " + go.tag + " " + go.transform.position));
			case "inspect": return Inspect(rest);
			case "spawn":
				var prefab = Engine.Prefab(words[1]);
				if (prefab == null) return "no prefab " + words[1];
				// The arguments are the prefab name, then x, y and z: "spawn mob_rat 1 0 2.5".
				var v = new Vector3(float.Parse(words[2], Invariant), float.Parse(words[3], Invariant), float.Parse(words[4], Invariant));
				return "spawned " + UnityEngine.Object.Instantiate(prefab, v, Quaternion.identity).name;
			// The value is the rest of the line after the object, component and field names.
			case "set": return Set(words[1], words[2], words[3], string.Join(" ", words.Skip(4)));
			case "seed": UnityEngine.Random.seed = int.Parse(words[1]); return "seeded";
			case "quit": Engine.quit = true; return "bye";
			default: return "unknown command: " + words[0];
		}
	}

	/// <summary>
	/// Gives the first object with that exact name, or null; later objects with the same name are
	/// never reached.
	/// </summary>
	static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(go => go.name == name); }

	/// <summary>
	/// Public instance fields are read by reflection; the only properties shown are a Transform's
	/// position and rotation and an Animation's isPlaying.
	/// </summary>
	static string Inspect(string name)
	{
		var go = Find(name);
		if (go == null) return "no active object " + name;
		var text = name + " " + go.tag;
		foreach (var c in go.GetComponents(typeof(Component)))
		{
			text += "\n" + c.GetType().Name;
			if (c is Transform t) text += "\n  position = " + t.position + "\n  rotation = " + t.rotation;
			if (c is Animation a) text += "\n  isPlaying = " + a.isPlaying;
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				text += "\n  " + f.Name + " = " + Show(f.GetValue(c));
		}
		return text;
	}

	/// <summary>
	/// The order of the tests matters: a Material is an Object and a string is an IEnumerable, so
	/// each must be caught before the more general branch. Lists are shown item by item through
	/// Show itself.
	/// </summary>
	static string Show(object value)
	{
		if (value is Material m) return m.name + "(" + Show(m.mainTexture) + " " + m.mainTextureOffset + ")";
		// An Object that tests false prints as null.
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		if (value == null) return "null";
		if (value is Item item) return "{" + item.name + " | " + item.stats + " | " + item.xStats + (item.atk != 0 ? " | atk " + item.atk : "") + "}";
		if (value is AnimationState state) return state.name + "(speed " + state.speed + ")";
		if (value is string || !(value is IEnumerable list)) return Convert.ToString(value, Invariant);
		return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
	}

	/// <summary>
	/// A field wins over a property of the same name. A Vector3 is typed as "1,0,2.5" and an enum
	/// by member name; anything else goes through Convert.ChangeType, so "0.5" sets a float.
	/// </summary>
	static string Set(string name, string component, string field, string text)
	{
		var c = Find(name)?.GetComponent(component);
		if (c == null) return "no " + component + " on an active " + name;
		var type = c.GetType();
		var f = type.GetField(field);
		var p = f == null ? type.GetProperty(field) : null;
		var fieldType = f?.FieldType ?? p?.PropertyType;
		if (fieldType == null) return "no field " + field;
		object value;
		if (fieldType == typeof(Vector3))
		{
			var xyz = text.Split(',').Select(s => float.Parse(s, Invariant)).ToArray();
			value = new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		else if (fieldType.IsEnum) value = Enum.Parse(fieldType, text);
		else value = Convert.ChangeType(text, fieldType, Invariant);
		// p is not null here, since the check above returned when both lookups failed.
		if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
		return name + "." + component + "." + field + " = " + Show(value);
	}
}
