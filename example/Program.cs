using System;
using System.Collections.Generic;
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
	static bool HasQuit;

	public static void Main()
	{
		Application.quitting += () => HasQuit = true;
		Scene.Load();
		string line;
		while(!HasQuit && (line = Console.ReadLine()) != null)
		{
			var before = Scene.Objects.ToDictionary(o => o, Shown);
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch(Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
			foreach(GameObject o in Scene.Objects)
			{
				var now = Shown(o);
				if(now.shown != before[o].shown)
				{
					Console.WriteLine(o.name + (now.shown ? " shown" : " hidden"));
				}
				if(now.text != before[o].text)
				{
					Console.WriteLine(o.name + " reads " + now.text);
				}
				if(now.clips != before[o].clips)
				{
					Console.WriteLine(o.name + " plays " + o.GetComponent<Animation>().Played.Last());
				}
			}
		}
	}

	static (bool shown, string text, int clips) Shown(GameObject inObject)
	{
		UILabel label = inObject.GetComponent<UILabel>();
		Animation animation = inObject.GetComponent<Animation>();
		return (inObject.activeSelf, label?.text, animation == null ? 0 : animation.Played.Count);
	}

	static void Run(string[] inWords)
	{
		if(inWords.Length == 0)
		{
			return;
		}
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
		string[] path = inWords[0].Split('.');
		GameObject target = Scene.Find(path[0]);
		if(target == null)
		{
			Console.WriteLine("No object " + path[0]);
		}
		else if(path.Length > 1)
		{
			Member(target, path[1], inWords.Length > 1 ? inWords[1] : null);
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
	/// inValue when one is given, as the inspector does.
	/// </summary>
	static void Member(GameObject inObject, string inMember, string inValue)
	{
		foreach(Component component in inObject.GetComponents<Component>())
		{
			FieldInfo field = component.GetType().GetField(inMember);
			PropertyInfo property = component.GetType().GetProperty(inMember);
			if(field == null && property == null)
			{
				continue;
			}
			if(inValue != null)
			{
				Type type = field != null ? field.FieldType : property.PropertyType;
				object value = type.IsEnum ? Enum.Parse(type, inValue) : Convert.ChangeType(inValue, type, CultureInfo.InvariantCulture);
				field?.SetValue(component, value);
				property?.SetValue(component, value);
			}
			Console.WriteLine(inObject.name + "." + inMember + " = " + (field != null ? field.GetValue(component) : property.GetValue(component)));
			return;
		}
		Console.WriteLine(inObject.name + " has no " + inMember);
	}
}
