// Stand-in for the Unity engine: only the members that src/ calls. Nothing is drawn; the host
// program (example/) runs the engine's calls and the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static List<Object> KeptOnLoad = new List<Object>();

		/// <summary>
		/// This only records the object in KeptOnLoad. Unity keeps such an object alive across
		/// scene loads, a step this stub never takes.
		/// </summary>
		public static void DontDestroyOnLoad(Object inTarget)
		{
			KeptOnLoad.Add(inTarget);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public bool activeSelf = true;
		private List<Component> Components = new List<Component>();

		public GameObject(string inName)
		{
			name = inName;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool inActive)
		{
			if(activeSelf != inActive)
			{
				activeSelf = inActive;
				SendMessage(inActive ? "OnEnable" : "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return Components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Unity's SendMessage, with its default options, reports an error when no component has
		/// the method. This stub silently skips such components, and it also calls the method on
		/// components of any kind, not only MonoBehaviours.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component component in Components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public override string ToString()
		{
			return gameObject.name;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Rigidbody : Component
	{
		public void MoveRotation(Quaternion inRotation)
		{
			transform.rotation = inRotation;
		}
	}

	public class Animation : Component
	{
		public List<string> Played = new List<string>();

		public void Play(string inName)
		{
			Played.Add(inName);
		}

		public void PlayQueued(string inName)
		{
			Played.Add(inName);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero = new Vector2(0, 0);

		public Vector2(float inX, float inY)
		{
			x = inX;
			y = inY;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float inX, float inY, float inZ)
		{
			x = inX;
			y = inY;
			z = inZ;
		}

		public static Vector3 operator +(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z);
		}

		public static float Distance(Vector3 inA, Vector3 inB)
		{
			return (float)Math.Sqrt((inA.x - inB.x) * (inA.x - inB.x) + (inA.y - inB.y) * (inA.y - inB.y) + (inA.z - inB.z) * (inA.z - inB.z));
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	// Keeps the Euler angles it was made from; no rotation maths is needed here.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 inAngles)
		{
			return new Quaternion { eulerAngles = inAngles };
		}

		public override string ToString()
		{
			return eulerAngles.ToString();
		}
	}

	public static class Mathf
	{
		public static float Clamp(float inValue, float inMin, float inMax)
		{
			return Math.Min(Math.Max(inValue, inMin), inMax);
		}

		public static int RoundToInt(float inValue)
		{
			return (int)Math.Round(inValue);
		}
	}

	public enum KeyCode
	{
		T,
	}

	public static class Input
	{
		// Filled by the host, cleared after each frame.
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode inKey)
		{
			return KeysDown.Contains(inKey);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static event Action quitting;

		public static void OpenURL(string inUrl)
		{
			Console.WriteLine("OpenURL " + inUrl);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			quitting?.Invoke();
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> Values;

		private static Dictionary<string, int> Load()
		{
			if(Values == null)
			{
				Values = File.Exists("PlayerPrefs.txt") ? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return Values;
		}

		private static void Save()
		{
			File.WriteAllLines("PlayerPrefs.txt", Values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string inKey, int inDefault = 0)
		{
			int value;
			return Load().TryGetValue(inKey, out value) ? value : inDefault;
		}

		public static void SetInt(string inKey, int inValue)
		{
			Load()[inKey] = inValue;
			Save();
		}

		public static void DeleteAll()
		{
			Load().Clear();
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object inMessage)
		{
			Console.WriteLine(inMessage);
		}
	}
}
