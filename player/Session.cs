// The host's part of Unity (README, "Commands"): loads the scene root, runs frames and hands the
// player's input on, one command a line.
using System;
using System.Globalization;
using System.Text;
using HedgehogTeam.EasyTouch;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SydaTia.Player
{
	/// <summary>
	/// One run of the scene: boots GameplayRoot and carries out the commands wait, click, hold, key,
	/// collide, move, print and quit.
	/// </summary>
	public class Session
	{
		bool m_Quit;

		public bool IsQuit { get { return m_Quit; } }

		/// <summary>
		/// Loads the scene root (the object Unity would load from the scene) and runs its first second.
		/// </summary>
		public void Boot()
		{
			// The pay line is the scene's one trigger.
			Host.SceneCollider("AddCoin", true);
			new GameObject("GameplayRoot").AddComponent<GameplayRoot>();
			Host.Run(1f);
		}

		/// <summary>
		/// Carries out one command; returns what it shows (print) or an error line, else null.
		/// </summary>
		public string Execute(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#"))
			{
				return null;
			}
			try
			{
				switch (parts[0])
				{
					case "wait":
						Host.Run(Number(parts[1]));
						return null;
					case "click":
						return Click(parts[1]);
					case "hold":
						return Hold(parts[1], Number(parts[2]));
					case "key":
						Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
						Host.Step();
						return null;
					case "collide":
						GameObject a = Host.Find(parts[1]);
						GameObject b = parts[2].StartsWith("#") ? Host.SceneCollider(parts[2].Substring(1)) : Host.Find(parts[2]);
						if (a == null || b == null)
						{
							return "not found: " + (a == null ? parts[1] : parts[2]);
						}
						Host.Collide(a, b);
						Host.Step();
						return null;
					case "move":
						GameObject obj = Host.Find(parts[1]);
						if (obj == null)
						{
							return "not found: " + parts[1];
						}
						obj.transform.position = new Vector3(Number(parts[2]), Number(parts[3]), Number(parts[4]));
						Host.Step();
						return null;
					case "print":
						return Print(parts[1]);
					case "quit":
						Quit();
						return null;
					default:
						return "unknown command: " + parts[0];
				}
			}
			catch (IndexOutOfRangeException)
			{
				return "missing argument: " + line;
			}
		}

		/// <summary>
		/// Unity's last messages before the program ends: the focus is lost, then the application quits.
		/// </summary>
		public void Quit()
		{
			if (m_Quit)
			{
				return;
			}
			m_Quit = true;
			Host.SendToAll("OnApplicationFocus", false);
			Host.SendToAll("OnApplicationQuit");
		}

		string Click(string path)
		{
			GameObject obj = Host.Find(path);
			if (obj == null || !obj.activeInHierarchy)
			{
				return "not found: " + path;
			}
			Button button = obj.GetComponent<Button>();
			Toggle toggle = obj.GetComponent<Toggle>();
			if ((button == null || !button.interactable) && (toggle == null || !toggle.interactable))
			{
				return "not a button: " + path;
			}
			Gesture gesture = new Gesture();
			gesture.pickedUIElement = obj;
			gesture.isOverGui = true;
			EasyTouch.RaiseTouchStart(gesture);
			if (button != null && button.interactable)
			{
				button.onClick.Invoke();
			}
			else if (toggle != null && toggle.interactable)
			{
				toggle.isOn = !toggle.isOn;
			}
			EasyTouch.RaiseTouchUp(gesture);
			Host.Step();
			return null;
		}

		/// <summary>
		/// Presses the pointer on the object at path (every IPointerDownHandler on it), runs seconds of
		/// frames, then lifts it.
		/// </summary>
		string Hold(string path, float seconds)
		{
			GameObject obj = Host.Find(path);
			if (obj == null || !obj.activeInHierarchy)
			{
				return "not found: " + path;
			}
			PointerEventData data = new PointerEventData(null);
			foreach (IPointerDownHandler handler in obj.GetComponentsInChildren<IPointerDownHandler>())
			{
				if (((Component)handler).gameObject == obj)
				{
					handler.OnPointerDown(data);
				}
			}
			Host.Run(seconds);
			foreach (IPointerUpHandler handler in obj.GetComponentsInChildren<IPointerUpHandler>())
			{
				if (((Component)handler).gameObject == obj)
				{
					handler.OnPointerUp(data);
				}
			}
			Host.Step();
			return null;
		}

		string Print(string path)
		{
			GameObject obj = Host.Find(path);
			if (obj == null)
			{
				return path + ": not found";
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(path).Append(obj.activeInHierarchy ? ": active" : ": inactive");
			foreach (Text text in obj.GetComponentsInChildren<Text>(false))
			{
				sb.Append("\n  ").Append(text.gameObject.name).Append(": ").Append(text.text);
			}
			return sb.ToString();
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
