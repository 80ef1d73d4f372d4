// Stand-in for Unity's Resources, TextAsset and ScriptableObject: assets come from Resources/assets.txt (its format is described at its top).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>Loads assets by name from the asset list; a prefab is an inactive template that Instantiate copies.</summary>
	public static class Resources
	{
		static Dictionary<string, string[]> m_List;
		static readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();

		static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Forgets loaded assets (they are made again on next load).</summary>
		internal static void Drop()
		{
			m_Loaded.Clear();
		}

		public static Object Load(string path) => Load<Object>(path);

		/// <summary>The asset of that name (or of the path's last part); for a component type, that component of the prefab.</summary>
		public static T Load<T>(string path) where T : Object
		{
			Object o = Find(path) ?? Find(path.Substring(path.LastIndexOf('/') + 1));
			if (o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T)))
			{
				o = g.GetComponent(typeof(T));
			}
			return o as T;
		}

		static Object Find(string name)
		{
			if (!m_Loaded.TryGetValue(name, out Object o))
			{
				o = m_Loaded[name] = Make(name);
			}
			return o;
		}

		static Object Make(string name)
		{
			if (m_List == null)
			{
				m_List = new Dictionary<string, string[]>();
				string file = Path.Combine(Folder, "assets.txt");
				foreach (string line in File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0])
				{
					string[] cols = line.Split('\t');
					if (cols.Length > 1 && !line.StartsWith("#"))
					{
						m_List[cols[0].Trim()] = cols;
					}
				}
			}
			string text = Path.Combine(Folder, name + ".txt");
			m_List.TryGetValue(name, out string[] c);
			string kind = c?[1].Trim();
			if (kind == null || kind == "TextAsset")
			{
				return kind == null && !File.Exists(text) ? null : new TextAsset(File.Exists(text) ? File.ReadAllText(text, Encoding.UTF8) : "") { name = name };
			}
			if (kind != "Prefab")
			{
				Object asset = (Object)Activator.CreateInstance(typeof(Object).Assembly.GetType("UnityEngine." + kind, true));
				asset.name = name;
				return asset;
			}
			GameObject g = new GameObject(name);
			g.m_Template = true;
			Dictionary<string, int> lengths = new Dictionary<string, int>();
			foreach (string s in c.Length > 3 ? c[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
			{
				string[] kv = s.Split('=');
				if (kv[0] == "tag")
				{
					g.tag = kv[1];
				}
				else if (kv[0] == "layer")
				{
					g.layer = int.Parse(kv[1]);
				}
				else if (int.TryParse(kv[1], out int n))
				{
					lengths[kv[0]] = n;
				}
			}
			Dictionary<string, int> outer = Serialization.m_Lengths;
			Serialization.m_Lengths = lengths;
			try
			{
				foreach (string type in c.Length > 2 ? c[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
				{
					Type t = TypeOf(type);
					if (t == null)
					{
						Debug.LogError("Resources: no component type " + type + " for " + name);
					}
					else if (!typeof(Transform).IsAssignableFrom(t))
					{
						g.AddComponent(t);
					}
				}
			}
			finally
			{
				Serialization.m_Lengths = outer;
			}
			// PATH=Comp,Comp: the object at PATH under the prefab (made if missing) carries these components too; '-' starts it inactive.
			foreach (string s in c.Length > 3 ? c[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
			{
				string[] kv = s.Split('=');
				if (kv[0] != "tag" && kv[0] != "layer" && !int.TryParse(kv[1], out _))
				{
					Transform at = g.transform;
					foreach (string part in kv[0].Split('/'))
					{
						Transform next = at.Find(part);
						if (next == null)
						{
							next = new GameObject(part).transform;
							next.SetParent(at, false);
						}
						at = next;
					}
					foreach (string type in kv[1].Split(','))
					{
						if (type == "-")
						{
							at.gameObject.SetActive(false);
						}
						else if (at.gameObject.GetComponent(TypeOf(type)) == null)
						{
							at.gameObject.AddComponent(TypeOf(type));
						}
					}
				}
			}
			return g;
		}

		/// <summary>A component type by short or full name; the game's before this assembly's.</summary>
		static Type TypeOf(string name)
		{
			if (!m_Types.TryGetValue(name, out Type found))
			{
				Assembly mine = typeof(Object).Assembly;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a == mine || a.GetReferencedAssemblies().Any(r => r.Name == mine.GetName().Name))
					{
						foreach (Type t in a.GetTypes())
						{
							if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && (found == null || found.Assembly == mine))
							{
								found = t;
							}
						}
					}
				}
				m_Types[name] = found;
			}
			return found;
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }

		public byte[] bytes => Encoding.UTF8.GetBytes(text);
	}

	/// <summary>A data asset class.</summary>
	public class ScriptableObject : Object
	{
	}
}
