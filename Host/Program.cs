using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	// The start: builds the game's scene and reads commands, one a line, as a player's taps.
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length > 0 && args[0] == "promot")
			{
				PromotExample.Run();
				return;
			}
			Start();
			Console.WriteLine("Game started. Commands: show | click PATH | hold PATH SECONDS | wait SECONDS | quit");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				if (words[0] == "quit") break;
				try
				{
					Console.WriteLine(Run(words));
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e.Message);
				}
			}
			UnityEngine.Object.Destroy(Scene.Root);
			EngineLoop.Step();
		}

		// Builds the scene and runs its first frames: the first may open a panel whose Start runs in
		// the next one, before any command.
		public static void Start()
		{
			PromotExample.EnsureServer();
			Scene.Build();
			EngineLoop.Step();
			EngineLoop.Step();
		}

		public static string Run(string[] words)
		{
			switch (words[0])
			{
				case "show":
					return Show();
				case "click":
					return Click(Find(words[1]));
				case "hold":
					return Hold(Find(words[1]), Seconds(words[2]));
				case "wait":
					EngineLoop.Run(Seconds(words[1]));
					return "waited " + words[1] + " s";
			}
			return "unknown command " + words[0];
		}

		static float Seconds(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		// A place as show prints it: under Root, else under an active top-level object (the SDK's views).
		static Transform Find(string path)
		{
			Transform t = Walk(Scene.Root.transform.Cast<Transform>(), path.StartsWith("Root/") ? path.Substring(5) : path)
				?? Walk(TopLevel(), path);
			if (t == null) throw new ArgumentException("no object at " + path);
			return t;
		}

		static Transform Walk(IEnumerable<Transform> level, string path)
		{
			Transform t = null;
			foreach (string part in path.Split('/'))
			{
				string[] name = part.Split('#');
				t = level.Where(c => c.name == name[0]).Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
				if (t == null) return null;
				level = t.Cast<Transform>();
			}
			return t;
		}

		static IEnumerable<Transform> TopLevel()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t != Scene.Root.transform);
		}

		// A tap on the button or toggle at that place; nothing happens on a hidden or disabled one.
		public static string Click(Transform t)
		{
			Button button = t.GetComponent<Button>();
			Toggle toggle = t.GetComponent<Toggle>();
			bool done = button != null ? button.Press() : toggle != null && toggle.Press();
			EngineLoop.Step();
			return (done ? "clicked " : "can't click ") + Wiring.Path(t);
		}

		public static string Hold(Transform t, float seconds)
		{
			LongPressEventTrigger trigger = t.GetComponent<LongPressEventTrigger>();
			if (trigger == null || !trigger.isActiveAndEnabled) return "can't hold " + Wiring.Path(t);
			trigger.OnPointerDown(new PointerEventData());
			EngineLoop.Run(seconds);
			trigger.OnPointerUp(new PointerEventData());
			EngineLoop.Step();
			return "held " + Wiring.Path(t) + " " + seconds + " s";
		}

		// The screen: the open panels, and every shown text and bar (how full) with its place; the
		// texts of the other active top-level objects follow, under their own top-level names.
		public static string Show()
		{
			var root = Scene.Root.transform;
			string panels = string.Join(", ", root.GetComponentsInChildren<ViewPanel>().Select(p => p.name));
			var texts = root.GetComponentsInChildren<Text>().Where(t => t.text != "")
				.Select(t => Wiring.Path(t.transform).Substring(5) + ": " + t.text)
				.Concat(root.GetComponentsInChildren<Image>().Where(i => i.name.EndsWith("Slider", StringComparison.OrdinalIgnoreCase))
				.Select(i => Wiring.Path(i.transform).Substring(5) + ": " + Mathf.RoundToInt(i.fillAmount * 100) + "%"))
				.Concat(TopLevel().SelectMany(top => top.GetComponentsInChildren<Text>()).Where(t => t.text != "")
				.Select(t => Wiring.Path(t.transform) + ": " + t.text));
			return "panels: " + (panels == "" ? "none" : panels) + "\n" + string.Join("\n", texts);
		}
	}
}
