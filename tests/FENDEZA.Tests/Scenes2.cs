// Test helper: the objects of each scene that its windows look up (the scenes are engine assets, not
// written), put in as the scene loads. One builder a window; Put lays out a scene's Root, Root/Canvas,
// main camera and windows, the windows that the scene doesn't open by default inactive.
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA.Tests
{
    public static class Scenes2
    {
        /// <summary>For Engine.SceneLoading: puts in the objects of the named scene.</summary>
        public static void Put(string scene)
        {
            if (scene == "Start") return;
            Transform root = Go(null, "Root").transform, canvas = Go(root, "Canvas", 5).transform;
            canvas.gameObject.AddComponent<Canvas>();
            MainCamera();
            switch (scene)
            {
                case "Update": Ui(canvas, "wUpdate"); break;
                case "Loading": Ui(canvas, "wLoading"); break;
                case "Courtyard":
                    wCourtyard(root); wMenu(canvas); wCrop(canvas); wLoadingMask(canvas);
                    Hidden(Ui(canvas, "wPlant"), wAlbum(canvas), wEquipments(canvas), wItems(canvas), Ui(canvas, "wMails"),
                        Ui(canvas, "wPopup"), wSound(canvas), wStore(canvas));
                    break;
                case "House":
                    wHouse(root); wMenu(canvas); wLoadingMask(canvas);
                    Hidden(wAlbum(canvas), wEquipments(canvas), wItems(canvas), Ui(canvas, "wPopup"), wSound(canvas), wStore(canvas));
                    break;
                case "Sunset": wBack(canvas); wLoadingMask(canvas); break;
            }
        }

        // ---- windows
        public static GameObject wCourtyard(Transform root)
        {
            GameObject w = Go(root, "wCourtyard");
            string[] touchables = { "Go_Boat", "Go_Swing", "Go_LotusLeaf", "Go_Bathing", "Go_Watering", "Go_Jump" };
            for (int i = 0; i < touchables.Length; i++) Touchable(Animator(w.transform, touchables[i]).gameObject, 100 * (i + 1));
            GameObject first = Go(w.transform, "Go_First");
            Clip(first, 1f);
            Touchable(first, -100);
            first.SetActive(false);
            GameObject land = Go(Go(w.transform, "Go_CropLand").transform, "Crop");
            Touchable(land, -300);
            Add<SpriteRenderer>(land.transform, "Image");
            Transform mature = Go(land.transform, "Mature").transform;
            for (int i = 1; i <= 3; i++) Animator(mature, "Go_Crop" + i);
            Go(land.transform, "Seed");
            return w;
        }

        public static GameObject wMenu(Transform canvas)
        {
            GameObject w = Ui(canvas, "wMenu");
            Clip(w, 1f);
            foreach (string b in new[] { "Btn_House", "Btn_Courtyard", "Btn_Three", "Btn_Equipments", "Btn_Store" }) Add<Button>(w.transform, b);
            Transform three = Go(w.transform, "Go_Three").transform;
            foreach (string b in new[] { "Btn_Setting", "Btn_Items", "Btn_Album" }) Add<Button>(three, b);
            Add<Text>(Go(w.transform, "Go_Seed").transform, "Num");
            return w;
        }

        public static GameObject wCrop(Transform canvas)
        {
            GameObject w = Ui(canvas, "wCrop");
            Clip(w, 1f);
            Add<Button>(Go(Go(w.transform, "CropNotice").transform, "Notice").transform, "Btn_PlantNotice");
            return w;
        }

        public static GameObject wLoadingMask(Transform canvas)
        {
            GameObject w = Ui(canvas, "wLoadingMask");
            Clip(w, 0.5f);
            return w;
        }

        public static GameObject wSound(Transform canvas)
        {
            GameObject w = Ui(canvas, "wSound");
            Add<Button>(w.transform, "Btn_Mask");
            Add<Slider>(w.transform, "Slider_Sound");
            Add<Slider>(w.transform, "Slider_Music");
            return w;
        }

        /// <summary>The bag: two tabs in a group, each page a grid of 9 slots (image, count) and its buttons.</summary>
        public static GameObject wItems(Transform canvas)
        {
            GameObject w = Ui(canvas, "wItems");
            Add<Button>(w.transform, "Btn_Exit");
            Transform bag = Go(w.transform, "Bag").transform;
            ToggleGroup tabs = Add<ToggleGroup>(bag, "Toggle_Group");
            Add<Toggle>(bag, "Toggle_Treasure").group = tabs;
            Add<Toggle>(bag, "Toggle_Article").group = tabs;
            foreach (string page in new[] { "Treasure", "Article" })
            {
                Transform p = Go(bag, page).transform;
                Grid(p, "Grid_" + page, 9, true);
                Go(p, "Grid_" + page + "Point");
                Add<Button>(p, "Button_" + page + "Left");
                Add<Button>(p, "Button_" + page + "Right");
                Add<Button>(p, "Btn_" + page + "Share");
                Add<Button>(p, "Btn_" + page + "Del");
            }
            Add<Button>(bag.Find("Treasure"), "Btn_TreasureResearch");
            return w;
        }

        public static GameObject wStore(Transform canvas)
        {
            GameObject w = Ui(canvas, "wStore");
            Add<Button>(w.transform, "Btn_Exit");
            Grid(Go(w.transform, "Store").transform, "Grid_Store", 6, false);
            return w;
        }

        /// <summary>The album: rank tabs in a group, a grid of 3 cards a page for each rank, 8 page points and the big picture.</summary>
        public static GameObject wAlbum(Transform canvas)
        {
            GameObject w = Ui(canvas, "wAlbum");
            foreach (string b in new[] { "Btn_Exit", "Btn_Share", "Btn_Del", "Button_Left", "Button_Right" }) Add<Button>(w.transform, b);
            ToggleGroup tabs = Add<ToggleGroup>(w.transform, "Toggle_Group");
            foreach (string rank in new[] { "OneStar", "TwoStar", "ThreeStar" })
            {
                Add<Toggle>(w.transform, "Toggle_" + rank).group = tabs;
                Grid(Go(w.transform, rank + "Album").transform, "Grid_" + rank, 3, false);
            }
            Grid(w.transform, "Grid_Point", 8, false).gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(40, 40);
            GameObject big = Go(w.transform, "BigPicture", 5);
            big.AddComponent<Image>();
            big.AddComponent<Button>();
            big.SetActive(false);
            return w;
        }

        /// <summary>The house: touchable objects on layer 9 (House), each with a part below it, at x = 100, 200 ...</summary>
        public static GameObject wHouse(Transform root)
        {
            GameObject w = Go(root, "wHouse", 9);
            string[] animated = { "Go_Photo", "Go_Audio", "Go_Chair", "Go_Sleep", "Go_Sweep", "Go_Write" };
            string[] sprites = { "Go_Drawer", "Go_Cupboard", "Go_Book" };
            for (int i = 0; i < animated.Length; i++) Touchable(Animator(w.transform, animated[i]).gameObject, 100 * (i + 1));
            for (int i = 0; i < sprites.Length; i++) Touchable(Add<SpriteRenderer>(w.transform, sprites[i]).gameObject, -100 * (i + 1));
            foreach (Transform t in w.transform) Go(t, "Part", 9);
            return w;
        }

        public static GameObject wBack(Transform canvas)
        {
            GameObject w = Ui(canvas, "wBack");
            Add<Button>(w.transform, "Btn_Back");
            Animator(w.transform, "Ani_BackLogo");
            return w;
        }

        public static GameObject wEquipments(Transform canvas)
        {
            GameObject w = Ui(canvas, "wEquipments");
            Add<Button>(w.transform, "Btn_Mask");
            return w;
        }

        // ---- parts
        /// <summary>The camera tagged MainCamera, with the clip of the courtyard's first-open intro.</summary>
        public static GameObject MainCamera()
        {
            GameObject cam = Go(null, "Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Clip(cam, 1f);
            return cam;
        }

        /// <summary>A UI window: on layer 5 with a CanvasGroup.</summary>
        static GameObject Ui(Transform canvas, string name)
        {
            GameObject w = Go(canvas, name, 5);
            w.AddComponent<CanvasGroup>();
            return w;
        }

        static void Hidden(params GameObject[] windows) { foreach (GameObject w in windows) w.SetActive(false); }

        static GameObject Go(Transform parent, string name, int layer = -1)
        {
            GameObject go = new GameObject(name);
            go.layer = layer >= 0 ? layer : parent != null ? parent.gameObject.layer : 0;
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        static T Add<T>(Transform parent, string name) where T : Component { return Go(parent, name).AddComponent<T>(); }

        /// <summary>n toggles in one group, each with an Image (and a Num text when num).</summary>
        static Transform Grid(Transform parent, string name, int n, bool num)
        {
            ToggleGroup group = Add<ToggleGroup>(parent, name);
            for (int i = 0; i < n; i++)
            {
                Toggle t = Add<Toggle>(group.transform, "Item" + i);
                t.group = group;
                Add<Image>(t.transform, "Image");
                if (num) Add<Text>(t.transform, "Num");
            }
            return group.transform;
        }

        static void Clip(GameObject go, float length) { go.AddComponent<Animation>().clip = new AnimationClip { name = go.name, length = length }; }

        /// <summary>An Animator whose controller holds the clip of its action state, named as the views name it
        /// ("Go_Photo" plays "Photo_Action"), half a second long.</summary>
        static Animator Animator(Transform parent, string name)
        {
            Animator a = Add<Animator>(parent, name);
            a.runtimeAnimatorController.animationClips = new[] { new AnimationClip { name = name.Split('_')[1] + "_Action", length = 0.5f } };
            return a;
        }

        /// <summary>A collider for touches, its object at (x, 0).</summary>
        static void Touchable(GameObject go, float x)
        {
            go.transform.localPosition = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        }
    }
}
