/*
 * Runs the scene from text commands, one per line. Run splits each line into words and acts on
 * them: it advances frames, reads, sets or calls a component member through Member and Parse,
 * shows or hides an object, or sends a message to an active object. Main records each object's
 * visibility, label text and count of played clips before the command, then prints what differs
 * after it. A failing command prints its error and the loop continues.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the scene, then takes one command a line as a player's input and prints what changed on
/// screen. Ends at the end of input or when the game quits.
/// </summary>
public static class Program
{
	/// <summary>
	/// Set by Application.quitting; it is checked only before the next line is read.
	/// </summary>
	static bool HasQuit;

	public static void Main()
	{
		Application.quitting += () => HasQuit = true;
		Scene.Load();
		string line;
		while(!HasQuit && (line = Console.ReadLine()) != null)
		{
			// This snapshot must be taken before Run, because the loop below compares against it.
			var before = Scene.Objects.ToDictionary(o => o, OnScreen);
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch(Exception e)
			{
				// Reflection's Invoke wraps exceptions from the called method in an outer
				// exception, so the inner message is printed when present.
				Console.WriteLine((e.InnerException ?? e).Message);
			}
			foreach(GameObject o in Scene.Objects)
			{
				var now = OnScreen(o);
				if(now.shown != before[o].shown)
				{
					Console.WriteLine(o.name + (now.shown ? " shown" : " hidden"));
				}
				if(now.text != before[o].text)
				{
					Console.WriteLine(o.name + " reads " + now.text);
				}
				// A higher count means at least one new clip played; only the last one is printed.
				if(now.clips != before[o].clips)
				{
					Console.WriteLine(o.name + " plays " + o.GetComponent<Animation>().Played.Last());
				}
			}
		}
	}

	static (bool shown, string text, int clips) OnScreen(GameObject inObject)
	{
		UILabel label = inObject.GetComponent<UILabel>();
		Animation animation = inObject.GetComponent<Animation>();
		// An object with no UILabel gives null text, and one with no Animation gives a count of 0.
		return (inObject.activeSelf, label?.text, animation == null ? 0 : animation.Played.Count);
	}

	static void Run(string[] inWords)
	{
		if(inWords.Length == 0)
		{
			return;
		}
		// "key X" presses X and then runs one frame; "frame 5" runs five frames of 1/30 s; "frame"
		// alone runs one.
		if(inWords[0] == "key" || inWords[0] == "frame")
		{
			if(inWords[0] == "key")
			{
				Input.KeysDown.Add(Enum.Parse<KeyCode>(inWords[1]));
			}
			for(int i = inWords[0] == "frame" && inWords.Length > 1 ? int.Parse(inWords[1]) : 1; i > 0; i--)
			{
				Scene.Frame(1f / 30);
			}
			return;
		}
		// A first word of "obj.Member" splits into the object and member names, and the remaining
		// words are passed on as values.
		string[] path = inWords[0].Split('.');
		GameObject target = Scene.Find(path[0]);
		if(target == null)
		{
			Console.WriteLine("No object " + path[0]);
		}
		else if(path.Length > 1)
		{
			Member(target, path[1], inWords.Skip(1).ToArray());
		}
		else if(inWords.Length == 2 && (inWords[1] == "show" || inWords[1] == "hide"))
		{
			target.SetActive(inWords[1] == "show");
		}
		else if(!target.activeSelf)
		{
			Console.WriteLine(target.name + " is hidden");
		}
		else
		{
			object value = null;
			// One word sends OnClick with no value, two send the second word as the message name,
			// three add a bool and four add a Vector2.
			if(inWords.Length == 3)
			{
				value = bool.Parse(inWords[2]);
			}
			else if(inWords.Length == 4)
			{
				value = new Vector2(float.Parse(inWords[2], CultureInfo.InvariantCulture), float.Parse(inWords[3], CultureInfo.InvariantCulture));
			}
			target.SendMessage(inWords.Length == 1 ? "OnClick" : inWords[1], value);
		}
	}

	/// <summary>
	/// Prints a public field or property of one of the object's components, after setting it to
	/// the first value when one is given, as the inspector does; or calls a public method with the
	/// values (a Vector3 as x,y,z) and prints what it returns.
	/// </summary>
	static void Member(GameObject inObject, string inMember, string[] inValues)
	{
		foreach(Component component in inObject.GetComponents<Component>())
		{
			FieldInfo field = component.GetType().GetField(inMember);
			PropertyInfo property = component.GetType().GetProperty(inMember);
			// A method takes precedence over a field or property of the same name.
			MethodInfo method = component.GetType().GetMethod(inMember);
			object result;
			if(method != null)
			{
				// Parameters with no given word take their declared default values.
				result = method.Invoke(component, method.GetParameters().Select((p, i) => i < inValues.Length ? Parse(inValues[i], p.ParameterType) : p.DefaultValue).ToArray());
			}
			else if(field != null || property != null)
			{
				if(inValues.Length > 0)
				{
					field?.SetValue(component, Parse(inValues[0], field.FieldType));
					property?.SetValue(component, Parse(inValues[0], property.PropertyType));
				}
				result = field != null ? field.GetValue(component) : property.GetValue(component);
			}
			else
			{
				// Components are searched in order, and the first one that has the member is used.
				continue;
			}
			Console.WriteLine(inObject.name + "." + inMember + " = " + result);
			return;
		}
		Console.WriteLine(inObject.name + " has no " + inMember);
	}

	static object Parse(string inText, Type inType)
	{
		if(inType == typeof(Vector3))
		{
			float[] xyz = inText.Split(',').Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		// Enums are parsed by name, and other types go through Convert.ChangeType in the invariant
		// culture, so "1.5" becomes a float.
		return inType.IsEnum ? Enum.Parse(inType, inText) : Convert.ChangeType(inText, inType, CultureInfo.InvariantCulture);
	}
}
