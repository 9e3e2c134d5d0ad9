// Part of the Unity player stand-in: the phone. It launches the game (the start scene, as Unity does), runs frames
// on the clock, turns typed commands into the taps and keys a device would send, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.UI.Components;
using LorvoVan.CrosswordBase.UI.Entities.Cells;
using LorvoVan.CrosswordBase.UI.Entities.Clues;
using LorvoVan.CrosswordBase.UI.Entities.Widgets;
using LorvoVan.CrosswordBase.UI.Scenes;
using UnityEngine;

namespace CrosswordPlayer
{
	public class Device
	{
		/// <summary>Game time that runs after each command, so its animations and callbacks can play out.</summary>
		public const float SettleSeconds = 1f;

		public const string Help =
			"tap HANDLER [true|false|FIELD|LABEL] | pack ID|TITLE|NUMBER | puzzle TITLE|NUMBER | cell ROW COL | clue across|down | " +
			"type LETTERS | toggle FIELD [on|off] | back | menu | wait SECONDS | pause | resume | screen | quit";

		/// <summary>Loads the start scene and lets the game run until its first screen settles.</summary>
		public void Launch(float seconds = 5f)
		{
			Player.SceneLoader = Scenes.Load;
			Player.LoadFirstScene(Scenes.Start);
			Player.Run(seconds);
		}

		/// <summary>Runs one typed command; false when the player should stop.</summary>
		public bool Execute(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#", StringComparison.Ordinal))
			{
				return true;
			}
			string argument = string.Join(" ", words.Skip(1));
			if (Touches.Contains(words[0].ToLowerInvariant()) && AdShowing)
			{
				Say("a fullscreen ad covers the screen: only the back key reaches it");
				Player.Run(SettleSeconds);
				return true;
			}
			switch (words[0].ToLowerInvariant())
			{
				case "quit":
					Player.SendQuit();
					return false;
				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						return Say("wait takes a number of seconds");
					}
					Player.Run(seconds);
					return true;
				case "screen":
					Console.Write(Screen());
					return true;
				case "pause":
					Player.SetPaused(true);
					return true;
				case "resume":
					Player.SetPaused(false);
					break;
				case "back":
					Player.PressKey(KeyCode.Escape);
					break;
				case "menu":
					Player.PressKey(KeyCode.Menu);
					break;
				case "tap":
					Tap(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : null);
					break;
				case "pack":
					TapThumbnail<UIPackThumbnail>(argument, t => new[] { t.PackMetadata.PackId, t.PackMetadata.Title, t.PackMetadata.Number.ToString() });
					break;
				case "puzzle":
					TapThumbnail<UIPuzzleThumbnail>(argument, t => new[] { t.PuzzleMetadata.PuzzleId, t.PuzzleMetadata.Title, t.PuzzleMetadata.PuzzleNumber.ToString() });
					break;
				case "cell":
					TapCell(words);
					break;
				case "clue":
					TapClue(argument);
					break;
				case "type":
					UIInput input = Reachable().OfType<UIInput>().FirstOrDefault(i => i.isSelected);
					if (input != null)
					{
						// A selected text field takes the phone's own keyboard.
						input.value += argument;
						Say(input.name + " = '" + input.value + "'");
						break;
					}
					foreach (char letter in argument.ToUpperInvariant().Where(char.IsLetter))
					{
						TypeLetter(letter);
					}
					break;
				case "toggle":
					Toggle(words.Length > 1 ? words[1] : string.Empty, words.Length > 2 ? words[2] : null);
					break;
				case "help":
					return Say(Help);
				default:
					return Say("unknown command '" + words[0] + "': " + Help);
			}
			Player.Run(SettleSeconds);
			return !Player.QuitRequested;
		}

		private static bool Say(string message)
		{
			Console.WriteLine("[Player] " + message);
			return true;
		}

		/// <summary>The commands that touch the screen or press the menu key.</summary>
		private static readonly HashSet<string> Touches = new HashSet<string> { "tap", "pack", "puzzle", "cell", "clue", "type", "toggle", "menu" };

		private static bool AdShowing
		{
			get { return Heyzap.HZFullscreenAd.All.Exists(ad => ad.Showing); }
		}

		/// <summary>The components that a touch reaches, the newest HUD first: those on the screen and, while a HUD's
		/// overlay takes the taps, only those of that HUD and of the HUDs above it.</summary>
		private static List<MonoBehaviour> Reachable()
		{
			var all = Player.SceneObjects.Where(Visible).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
			List<HUD> huds = all.OfType<HUD>().Where(h => !h.WasDismissed).ToList();
			// This ranking stands in for NGUI's hit order, which follows panel depth: a HUD ranks
			// first by its panel depth, then by its place in the list of undismissed HUDs, so of
			// two HUDs at depth 5 the one listed later is on top.
			Func<HUD, (int, int)> height = h => (h.Panel.depth, huds.IndexOf(h));
			HUD top = huds.Where(h => Visible(h.ScreenOverlay.gameObject)).OrderBy(height).LastOrDefault();
			if (top != null)
			{
				all = all.Where(b => HolderOf(b) is HUD hud && huds.Contains(hud) && height(hud).CompareTo(height(top)) >= 0).ToList();
			}
			all.Reverse();
			return all.Where(b => b is HUD).Concat(all.Where(b => !(b is HUD))).ToList();
		}

		private static HUD HolderOf(Component component)
		{
			for (Transform t = component.transform; t != null; t = t.parent)
			{
				HUD hud = t.GetComponent<HUD>();
				if (hud != null)
				{
					return hud;
				}
			}
			return null;
		}

		/// <summary>On the screen: not destroyed, active, and neither the object nor a parent faded out.</summary>
		private static bool Visible(UnityEngine.Object target)
		{
			GameObject go = target is Component c && c != null ? c.gameObject : target as GameObject;
			if (go == null || !go.activeInHierarchy)
			{
				return false;
			}
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (Faded(t.gameObject))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The object's own widget or panel is faded out.</summary>
		private static bool Faded(GameObject go)
		{
			UIWidget widget = go.GetComponent<UIWidget>();
			UIPanel panel = go.GetComponent<UIPanel>();
			return widget != null && widget.alpha <= 0.01f || panel != null && panel.alpha <= 0.01f;
		}

		/// <summary>The control that the prefab wires to a handler: the holder's field that the handler names
		/// (OnBtAboutClicked: BtAbout), or the longest one that begins that name; null when there is none.</summary>
		private static UnityEngine.Object Control(MonoBehaviour target, string handler)
		{
			string name = Regex.Replace(handler, "^(On|Handle)|(Clicked|Tapped|Tap|ValueChanged|Changed)$", string.Empty);
			FieldInfo field = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Where(f => name.StartsWith(f.Name, StringComparison.Ordinal) && (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)))
				.OrderByDescending(f => f.Name.Length).FirstOrDefault();
			return field == null ? null : field.GetValue(target) as UnityEngine.Object;
		}

		private static void Tap(string handler, string argument)
		{
			// NGUI's UICamera raycasts the colliders under a screen point and sends OnClick to
			// what it hits; here no point is tested. The first reachable component with a public
			// method of that name gets the call, unless the control the handler names, or a
			// component passed as its argument, is not visible.
			foreach (MonoBehaviour target in Reachable())
			{
				MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
				bool labelledToggle = method != null && method.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(bool), typeof(string) });
				if (method == null || (method.GetParameters().Length > 1 && !labelledToggle))
				{
					continue;
				}
				object[] args = null;
				if (labelledToggle)
				{
					// A toggle of a group, turned on, hands over its label.
					args = new object[] { true, argument };
				}
				else if (method.GetParameters().Length == 1)
				{
					Type type = method.GetParameters()[0].ParameterType;
					FieldInfo named = argument == null ? null : target.GetType().GetField(argument, BindingFlags.Public | BindingFlags.Instance);
					args = new[] { type == typeof(bool) ? (object)(argument != "false") : named != null ? named.GetValue(target) : type == typeof(GameObject) ? (object)target.gameObject : null };
				}
				if (Control(target, handler) is UnityEngine.Object control && !Visible(control) || args != null && args[0] is Component tapped && !Visible(tapped))
				{
					continue;
				}
				Say("tap " + target.GetType().Name + "." + handler);
				Invoke(() => method.Invoke(target, args));
				return;
			}
			Say("nothing on the screen handles '" + handler + "'");
		}

		private static void TapThumbnail<T>(string name, Func<T, string[]> names) where T : UIThumbnailBase
		{
			T thumbnail = Reachable().OfType<T>().FirstOrDefault(t => names(t).Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));
			if (thumbnail == null)
			{
				Say("no " + typeof(T).Name + " '" + name + "' on the screen");
				return;
			}
			Invoke(thumbnail.HandleTap);
		}

		private static void TapCell(string[] words)
		{
			int row, column;
			if (words.Length < 3 || !int.TryParse(words[1], out row) || !int.TryParse(words[2], out column))
			{
				Say("cell takes a row and a column");
				return;
			}
			UIWhiteSquareCell cell = Reachable().OfType<UIWhiteSquareCell>().FirstOrDefault(c => c.Row == row && c.Column == column);
			if (cell == null)
			{
				Say("no white cell at " + row + " " + column);
				return;
			}
			Invoke(cell.HandleTap);
		}

		private static void TapClue(string which)
		{
			if (which != "across" && which != "down")
			{
				Say("clue takes across or down");
				return;
			}
			UIClue clue = Reachable().OfType<UIClue>().FirstOrDefault(c => c.name == (which == "across" ? "UIBigAcrossClue" : "UIBigDownClue"));
			if (clue == null)
			{
				Say("no " + which + " clue on the screen");
				return;
			}
			Invoke(clue.HandleTap);
		}

		private static void TypeLetter(char letter)
		{
			UIKeyboardButton key = Reachable().OfType<UIKeyboardButton>()
				.FirstOrDefault(k => k.GetComponentsInChildren<UILabel>().Any(l => l.text == letter.ToString()));
			if (key == null)
			{
				Say("no key '" + letter + "' on the screen");
				return;
			}
			Invoke(key.HandleClick);
			Player.Frame();
		}

		private static void Toggle(string fieldName, string state)
		{
			foreach (MonoBehaviour owner in Reachable())
			{
				FieldInfo field = owner.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
				if (field != null && field.GetValue(owner) is UIToggle toggle && Visible(toggle))
				{
					Invoke(() => toggle.value = state == null ? !toggle.value : state == "on");
					Say(fieldName + " = " + (toggle.value ? "on" : "off"));
					return;
				}
			}
			Say("no toggle '" + fieldName + "' on the screen");
		}

		private static void Invoke(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}

		/// <summary>The active labels, toggles and buttons, in screen order, and the board during a game.</summary>
		public static string Screen()
		{
			var text = new StringBuilder("---- screen ----\n");
			foreach (GameObject go in Player.SceneObjects.Where(go => go.activeInHierarchy && go.transform.parent == null))
			{
				Describe(go, text);
			}
			GameplayBase gameplay = Player.SceneObjects.Where(Visible).Select(go => go.GetComponent<GameplayBase>()).FirstOrDefault(g => g != null);
			if (gameplay != null)
			{
				Board(gameplay, text);
			}
			return text.Append("----------------\n").ToString();
		}

		private static void Describe(GameObject go, StringBuilder text)
		{
			if (!go.activeSelf || Faded(go))
			{
				return;
			}
			if (go.GetComponent<UIKeyboardButton>() != null)
			{
				return;
			}
			HUD hud = go.GetComponent<HUD>();
			if (hud != null)
			{
				text.Append("(").Append(hud.GetType().Name).Append(")\n");
			}
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text))
			{
				text.Append(Path(go)).Append(": ").Append(label.text.Replace("\n", " | ")).Append('\n');
			}
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				text.Append(Path(go)).Append(": [").Append(toggle.value ? "x" : " ").Append("]\n");
			}
			else if (go.GetComponent<UIButton>() != null || go.name.StartsWith("Bt", StringComparison.Ordinal))
			{
				text.Append(Path(go)).Append(": (button)\n");
			}
			else if (Builder.Marks.Contains(go.name))
			{
				text.Append(Path(go)).Append(": (shown)\n");
			}
			else if (go.GetComponent<UIWidget>() is UIBasicSprite bar && go.name.EndsWith("ProgressFill", StringComparison.Ordinal))
			{
				text.Append(Path(go)).Append(": ").Append(Mathf.RoundToInt(bar.fillAmount * 100)).Append("% filled\n");
			}
			foreach (Transform child in go.transform)
			{
				Describe(child.gameObject, text);
			}
		}

		private static string Path(GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent == null ? go.name : parent.name + "/" + go.name;
		}

		private static void Board(GameplayBase gameplay, StringBuilder text)
		{
			List<UIWhiteSquareCell> cells = gameplay.UIWhiteSquareCells.Where(c => c != null && c.gameObject.activeInHierarchy).ToList();
			if (cells.Count == 0)
			{
				return;
			}
			int rows = cells.Max(c => c.Row) + 1, columns = cells.Max(c => c.Column) + 1;
			var board = new char[rows, columns];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					board[r, c] = '#';
				}
			}
			foreach (UIWhiteSquareCell cell in cells)
			{
				string letter = cell.LbLetter.gameObject.activeSelf ? cell.LbLetter.text : null;
				board[cell.Row, cell.Column] = string.IsNullOrEmpty(letter) || letter == " " ? '.' : letter[0];
			}
			UIWhiteSquareCell selected = cells.FirstOrDefault(c => c.SpHighlightOverlay.color.Equals(c.Appearance.SelectedAcross) || c.SpHighlightOverlay.color.Equals(c.Appearance.SelectedDown));
			text.Append("board:");
			if (selected != null)
			{
				text.Append(" (selected ").Append(selected.Row).Append(' ').Append(selected.Column)
					.Append(selected.SpHighlightOverlay.color.Equals(selected.Appearance.SelectedAcross) ? " across)" : " down)");
			}
			text.Append('\n');
			for (int r = 0; r < rows; r++)
			{
				text.Append("  ");
				for (int c = 0; c < columns; c++)
				{
					text.Append(board[r, c]).Append(' ');
				}
				text.Append('\n');
			}
		}
	}
}
