// The scene builders: what each Unity scene file held, its root objects with their scripts, built from start/<Scene>.view
// and wired as views are (see README.md "Scenes and views"). The start registers them; the tests enter scenes through them.
// A scene file holds one section a root: "=== Name" (or "=== Parent/Name", placed under a root built before it), then the
// root's view lines ("- path" switches that object of the root off, as the scene saved it, as in any view file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
	public static class Scenes
	{
		// Registers a builder for each scene that Application.LoadLevel loads after the first.
		public static void Register()
		{
			// SplashScene's roots need neither linking nor preparing.
			Register("SplashScene", null);
			Register("TitleScene", roots =>
			{
				// the intro (nickname, area, reward) is its own root; TitleUI shows it after a new player's login
				roots["TitleScene"].GetComponent<TitleUI>().IntroUI = roots["IntroUI"];
			});
			Register("LobbyScene", null, (name, asset) =>
			{
				// the lobby's popups and menus start hidden; the main lobby and the post-count badges stand
				if (name == "UIControllerManager")
					foreach (var f in typeof(UIControllerManager).GetFields())
						if (typeof(ViewPresentation).IsAssignableFrom(f.FieldType) && f.Name != "MainLobbyVP" && f.Name != "PostCountManagerVP")
							asset.transform.Find(f.Name).gameObject.SetActive(false);
			});
			Register("GameScene", null, (name, asset) =>
			{
				// what the view form can't hold: playNotify's second tween (in and out), the table's art (missing art: blanks), and the
				// cushions' layer: one of their own, which the cue's cast (its mask ~NameToLayer("Ball"), a layer number) never leaves out
				if (name == "NotifyDisplayUI")
					asset.transform.Find("playNotify").gameObject.AddComponent<TweenPosition>();
				if (name != "AGGameManager")
					return;
				var table = asset.GetComponent<LordeTec.AGGameManager>();
				// 16 ball textures and 4 cushion ball textures, each a named placeholder.
				table.ballTextures = Enumerable.Range(0, 16).Select(i => (Texture2D)AssetSource.Placeholder(typeof(Texture2D), "ball" + i)).ToArray();
				table.cushionBallTextures = Enumerable.Range(0, 4).Select(i => (Texture2D)AssetSource.Placeholder(typeof(Texture2D), "cushionball" + i)).ToArray();
				foreach (var sprite in table.tableSpriteRender.Concat(table.tableCushionSpriteRender))
					sprite.sprite = Sprite.Create((Texture2D)AssetSource.Placeholder(typeof(Texture2D), sprite.name), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
				// The argument true includes colliders on inactive objects.
				foreach (var cushion in asset.GetComponentsInChildren<BoxCollider>(true))
					cushion.gameObject.layer = LayerMask.NameToLayer("Wall");
			});
		}

		static void Register(string name, Action<Dictionary<string, GameObject>> link, Action<string, GameObject> prepare = null)
		{
			UnityHost.RegisterScene(name, () =>
			{
				Console.WriteLine("== scene: " + name);
				// The view file is read from the build output when the scene loads, not when it is
				// registered.
				Build(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name + ".view")), link, prepare);
			});
		}

		// Builds every root of the scene file (each a prefab-like asset, then instantiated into the scene), then links them.
		static void Build(string text, Action<Dictionary<string, GameObject>> link, Action<string, GameObject> prepare)
		{
			var assets = new List<KeyValuePair<string, string>>();
			// The leading newline lets a first line "=== Name" split like the others. Skip(1)
			// drops whatever stands before it.
			foreach (string section in ("\n" + text).Split(new[] { "\n=== " }, StringSplitOptions.None).Skip(1))
			{
				int end = section.IndexOf('\n');
				// A header with no line after it gets an empty view.
				assets.Add(new KeyValuePair<string, string>(section.Substring(0, end < 0 ? section.Length : end).Trim(), end < 0 ? "" : section.Substring(end + 1)));
			}
			var roots = new Dictionary<string, GameObject>();
			foreach (var a in assets)
			{
				string name = a.Key.Substring(a.Key.LastIndexOf('/') + 1);
				GameObject asset = ViewWiring.Build(name, a.Value, "start/" + name);
				if (prepare != null)
					prepare(name, asset);
				// A parent must be an earlier section, or the lookup throws KeyNotFoundException.
				Transform parent = a.Key.Contains("/") ? roots[a.Key.Substring(0, a.Key.LastIndexOf('/'))].transform : null;
				GameObject root = UnityEngine.Object.Instantiate(asset, parent);
				root.name = name;
				// A later root with the same name replaces the earlier one here.
				roots[name] = root;
			}
			if (link != null)
				link(roots);
		}
	}
}
