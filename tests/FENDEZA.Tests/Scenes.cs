// Test helper: the project's scenes are engine assets that are not written, so Build puts in, as a scene
// loads, the objects that its windows look up: Root with Canvas, each window of the scene by name (UI
// windows on layer 5 with a CanvasGroup under Canvas, scene windows under Root; those opened on demand
// inactive), the children their views find, animations with clips, colliders on what a finger touches,
// and a "Main Camera". Also the steps the screen tests share: boot to the Courtyard, find, click, tap.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FENDEZA.Tests
{
    public static class Scenes
    {
        /// <summary>The windows of each scene (those that WindowsInfo lists for it), in the order built.</summary>
        static readonly Dictionary<string, string[]> windows = new Dictionary<string, string[]>
        {
            [ScenesInfo.Update] = new[] { "wUpdate" },
            [ScenesInfo.Loading] = new[] { "wLoading" },
            [ScenesInfo.Courtyard] = new[] { "wCourtyard", "wMenu", "wCrop", "wPlant", "wAlbum", "wEquipments", "wItems", "wMails", "wPopup", "wSound", "wStore", "wLoadingMask" },
            [ScenesInfo.House] = new[] { "wHouse", "wMenu", "wAlbum", "wEquipments", "wItems", "wPopup", "wSound", "wStore", "wLoadingMask" },
            [ScenesInfo.Sunset] = new[] { "wBack", "wLoadingMask" },
        };

        /// <summary>The windows opened on demand: built inactive.</summary>
        static readonly string[] hidden = { "wPlant", "wAlbum", "wEquipments", "wItems", "wMails", "wPopup", "wSound", "wStore" };

        /// <summary>What fills each window with the children its view finds; a window not here is left bare.</summary>
        static readonly Dictionary<string, Action<GameObject>> fill = new Dictionary<string, Action<GameObject>>
        {
            ["wCourtyard"] = Courtyard, ["wHouse"] = House, ["wMenu"] = Menu, ["wCrop"] = Crop, ["wPlant"] = PlantWindow,
            ["wLoadingMask"] = w => Anim(w, 0.5f), ["wEquipments"] = w => Add(w, "Btn_Mask", typeof(Button)),
            ["wSound"] = Sound, ["wStore"] = Store, ["wItems"] = Items, ["wAlbum"] = Album, ["wBack"] = Back,
        };

        public const int Plots = 3;

        /// <summary>A scene callback for Game.Boot: builds the scene of that name (nothing for Start).</summary>
        public static void Build(string scene)
        {
            if (!windows.TryGetValue(scene, out string[] names)) return;
            GameObject root = new GameObject("Root");
            GameObject canvas = Add(root, "Canvas", typeof(Canvas));
            canvas.layer = 5;
            if (scene == ScenesInfo.Courtyard || scene == ScenesInfo.House)
            {
                GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
                camera.AddComponent<Camera>();
                camera.transform.localPosition = new Vector3(0, 0, -10);
                Anim(camera, 2f);
            }
            foreach (string name in names)
            {
                bool scenery = name == "wCourtyard" || name == "wHouse";
                GameObject w = Add(scenery ? root : canvas, name);
                if (!scenery) w.AddComponent<CanvasGroup>();
                if (fill.TryGetValue(name, out Action<GameObject> f)) f(w);
                if (hidden.Contains(name)) w.SetActive(false);
            }
        }

        // ---- steps of the screen tests
        public static string Scene { get { return SceneManager.GetActiveScene().name; } }
        public static bool Open(string win) { return WindowsController.m_openWin.ContainsKey(win); }
        public static bool In(string scene, string win) { return Scene == scene && Open(win); }
        public static AudioSource Music { get { return AudioController.I.GetComponents<AudioSource>()[0]; } }
        public static AudioSource Effect { get { return AudioController.I.GetComponents<AudioSource>()[1]; } }

        /// <summary>A fresh player booted to the Courtyard (Developing mode), with or without its first-open intro.</summary>
        public static void ToCourtyard(bool firstOpen = false)
        {
            Game.Fresh();
            wCourtyardView.firstOpen = firstOpen;
            Game.Boot(Build);
            Game.RunUntil(() => In(ScenesInfo.Courtyard, "wCourtyard"));
        }

        /// <summary>Runs until the scene is in with that window open and its loading mask closed.</summary>
        public static void Arrive(string scene, string win) { Game.RunUntil(() => In(scene, win) && !Open("wLoadingMask"), 1200); }

        /// <summary>The object at that path under Root, active or not.</summary>
        public static GameObject Find(string path) { return WindowsController.Root.transform.Find(path).gameObject; }

        public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

        /// <summary>Clicks the button at that path and runs a frame.</summary>
        public static void Click(string path)
        {
            Get<Button>(path).onClick.Invoke();
            Engine.Frame();
        }

        /// <summary>Touches the scene where the object is, as a finger would, and runs the frame that sees it.</summary>
        public static void Tap(GameObject go)
        {
            Input.Press(go.transform.position);
            Engine.Frame();
        }

        // ---- scene windows
        static readonly string[] courtyardThings = { "Go_Boat", "Go_Swing", "Go_LotusLeaf", "Go_Bathing", "Go_Watering", "Go_Jump" };

        static void Courtyard(GameObject w)
        {
            for (int i = 0; i < courtyardThings.Length; i++)
                Touchable(w, courtyardThings[i], 10 * (i + 1), 0).AddComponent<Animator>().runtimeAnimatorController.animationClips =
                    Clips(courtyardThings[i].Split('_')[1] + "_Action");
            Anim(Touchable(w, "Go_First", 0, 0), 3f).gameObject.SetActive(false);
            Touchable(w, "Go_Background", 0, 0, 100).tag = "Background";
            GameObject lands = Add(w, "Go_CropLand");
            lands.transform.localPosition = new Vector3(0, -10, 0);
            for (int p = 1; p <= Plots; p++)
            {
                GameObject land = Touchable(lands, "Crop", 5 * p, 0);
                Add(land, "Image", typeof(SpriteRenderer));
                Add(land, "Seed").SetActive(false);
                GameObject mature = Add(land, "Mature");
                for (int c = 1; c <= 3; c++)
                    Add(mature, "Crop" + c, typeof(Animator)).GetComponent<Animator>().runtimeAnimatorController.animationClips = Clips("Crop" + c + "_Action");
                mature.SetActive(false);
            }
        }

        static void House(GameObject w)
        {
            w.layer = (int)UnityLayer.House;
            string[] animated = { "Go_Photo", "Go_Audio", "Go_Chair", "Go_Sleep", "Go_Sweep", "Go_Write" };
            for (int i = 0; i < animated.Length; i++)
                Touchable(w, animated[i], 10 * (i + 1), 0).AddComponent<Animator>().runtimeAnimatorController.animationClips =
                    Clips(animated[i].Split('_')[1] + "_Action");
            string[] sprites = { "Go_Drawer", "Go_Cupboard", "Go_Book" };
            for (int i = 0; i < sprites.Length; i++) Touchable(w, sprites[i], 10 * (i + 1), 10).AddComponent<SpriteRenderer>();
            foreach (Transform thing in w.transform) Add(thing.gameObject, "Part");   // a part below each, on its layer
            Touchable(w, "Go_Background", 0, 0, 100).tag = "Background";
        }

        // ---- UI windows
        static void Menu(GameObject w)
        {
            Anim(w, 1f);
            foreach (string b in new[] { "Btn_House", "Btn_Courtyard", "Btn_Three", "Btn_Equipments", "Btn_Store", "Go_Three/Btn_Setting", "Go_Three/Btn_Items", "Go_Three/Btn_Album" })
                Add(w, b, typeof(Button));
            Add(w, "Go_Seed/Num", typeof(Text));
        }

        static void Crop(GameObject w)
        {
            Anim(w, 1f);
            for (int p = 1; p <= Plots; p++) Add(w, "CropNotice/Notice" + p + "/Btn_PlantNotice", typeof(Button));
        }

        static void PlantWindow(GameObject w)
        {
            foreach (string b in new[] { "Btn_Exit", "Button_Left", "Button_Right" }) Add(w, b, typeof(Button));
            for (int i = 1; i <= 3; i++)
            {
                GameObject item = Add(w, "Grid_Seed/Seed" + i);
                Add(item, "Button_Plant", typeof(Button));
                Add(item, "Image", typeof(Image));
                Add(item, "Num", typeof(Text));
                Add(item, "Name", typeof(Text));
            }
        }

        static void Sound(GameObject w)
        {
            Add(w, "Btn_Mask", typeof(Button));
            Add(w, "Slider_Sound", typeof(Slider));
            Add(w, "Slider_Music", typeof(Slider));
        }

        static void Store(GameObject w)
        {
            Add(w, "Btn_Exit", typeof(Button));
            Grid(Add(w, "Store/Grid_Store", typeof(ToggleGroup)), 3);
        }

        static void Items(GameObject w)
        {
            Add(w, "Btn_Exit", typeof(Button));
            foreach (string b in new[] { "Treasure/Btn_TreasureResearch", "Treasure/Btn_TreasureDel", "Treasure/Btn_TreasureShare", "Treasure/Button_TreasureLeft",
                "Treasure/Button_TreasureRight", "Article/Btn_ArticleShare", "Article/Btn_ArticleDel", "Article/Button_ArticleLeft", "Article/Button_ArticleRight" })
                Add(w, "Bag/" + b, typeof(Button));
            ToggleGroup group = Add(w, "Bag/Toggle_Group", typeof(ToggleGroup)).GetComponent<ToggleGroup>();
            group.allowSwitchOff = true;
            Add(w, "Bag/Toggle_Treasure", typeof(Toggle)).GetComponent<Toggle>().group = group;
            Add(w, "Bag/Toggle_Article", typeof(Toggle)).GetComponent<Toggle>().group = group;
            Grid(Add(w, "Bag/Treasure/Grid_Treasure", typeof(ToggleGroup)), 9, "Num");
            Grid(Add(w, "Bag/Article/Grid_Article", typeof(ToggleGroup)), 9);
            Add(w, "Bag/Treasure/Grid_TreasurePoint");
            Add(w, "Bag/Article/Grid_ArticlePoint");
        }

        /// <summary>The album: rank tabs in a group, a grid of 3 cards a page for each rank, 8 page points, the big picture.</summary>
        static void Album(GameObject w)
        {
            foreach (string b in new[] { "Btn_Exit", "Btn_Share", "Btn_Del", "Button_Left", "Button_Right" }) Add(w, b, typeof(Button));
            ToggleGroup stars = Add(w, "Toggle_Group", typeof(ToggleGroup)).GetComponent<ToggleGroup>();
            stars.allowSwitchOff = true;
            foreach (string rank in new[] { "One", "Two", "Three" })
            {
                Add(w, "Toggle_" + rank + "Star", typeof(Toggle)).GetComponent<Toggle>().group = stars;
                Grid(Add(w, rank + "StarAlbum/Grid_" + rank + "Star", typeof(ToggleGroup)), 3);
            }
            Grid(Add(w, "Grid_Point", typeof(ToggleGroup), typeof(GridLayoutGroup)), 8);
            Add(w, "BigPicture", typeof(Image), typeof(Button)).SetActive(false);
        }

        static void Back(GameObject w)
        {
            Add(w, "Btn_Back", typeof(Button));
            Add(w, "Ani_BackLogo", typeof(Animator)).GetComponent<Animator>().runtimeAnimatorController.animationClips = Clips("BackLogo_Action");
        }

        // ---- building blocks
        /// <summary>The object at path under parent (made, with its layer, where missing), with these components added.</summary>
        static GameObject Add(GameObject parent, string path, params Type[] components)
        {
            Transform t = parent.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part) { layer = t.gameObject.layer }.transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            foreach (Type c in components) t.gameObject.AddComponent(c);
            return t.gameObject;
        }

        /// <summary>A thing to touch: a collider of size 1 at x, y (z behind the rest for a background).</summary>
        static GameObject Touchable(GameObject parent, string name, float x, float y, float z = 0)
        {
            GameObject go = new GameObject(name) { layer = parent.layer };
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, z);
            go.AddComponent<BoxCollider>().size = z > 0 ? new Vector3(1000, 1000, 1) : Vector3.one;
            return go;
        }

        /// <summary>An Animation playing one clip of that length.</summary>
        static Animation Anim(GameObject go, float length)
        {
            Animation a = go.AddComponent<Animation>();
            a.clip = new AnimationClip { name = go.name, length = length };
            return a;
        }

        static AnimationClip[] Clips(params string[] names) { return names.Select(n => new AnimationClip { name = n, length = 1f }).ToArray(); }

        /// <summary>n toggles of the grid's group, each with an Image and these texts.</summary>
        static void Grid(GameObject grid, int n, params string[] texts)
        {
            for (int i = 1; i <= n; i++)
            {
                GameObject item = Add(grid, "Item" + i, typeof(Toggle));
                item.GetComponent<Toggle>().group = grid.GetComponent<ToggleGroup>();
                Add(item, "Image", typeof(Image));
                foreach (string t in texts) Add(item, t, typeof(Text));
            }
        }
    }
}
