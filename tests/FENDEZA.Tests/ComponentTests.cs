// The scene components, put into a scene as it loads (as its asset would hold them) and run
// through the engine's Awake/Start and a second scene load.
using Origami.RenvoRo.Effect;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using Xunit;

namespace FENDEZA.Tests
{
    public class ComponentTests
    {
        [Fact]
        public void SceneComponentsSetCameraLayersShadersAtlasesAndSurviveALoad()
        {
            Game.Fresh();
            Camera camera = null;
            Canvas canvas = null;
            SpriteRenderer top = null, deep = null;
            RendererLayer layer = null;
            Shader loose = new Shader { name = "Sprites/Default" };
            var material = new Material(loose);
            GameObject kept = null, scenery = null;
            // Runs when House loads and builds its objects as the scene asset would. Effect has an
            // inactive Child, and that child's Glow carries the second renderer.
            Engine.SceneLoading += name =>
            {
                if (name != "House") return;
                camera = new GameObject("Main Camera").AddComponent<Camera>();
                canvas = new GameObject("Canvas").AddComponent<Canvas>();
                canvas.gameObject.AddComponent<FindCamera>();

                var root = new GameObject("Effect");
                top = root.AddComponent<SpriteRenderer>();
                var child = new GameObject("Child");
                child.transform.SetParent(root.transform);
                child.SetActive(false);
                var grandchild = new GameObject("Glow");
                grandchild.transform.SetParent(child.transform);
                deep = grandchild.AddComponent<SpriteRenderer>();
                // The null slot checks that shader resetting passes over empty material slots.
                deep.sharedMaterials = new[] { material, null };
                layer = root.AddComponent<RendererLayer>();
                layer._layer = 4;
                root.AddComponent<EditorResetShader>();

                kept = new GameObject("Keeper");
                kept.AddComponent<DontDestroyOnLoad>();
                kept.AddComponent<FENDEZA.SpriteAtlasManager>();
                scenery = new GameObject("Scenery");
            };
            SceneManager.LoadScene("House");
            // Runs at most five frames, until FindCamera has given the canvas a world camera.
            Engine.Run(() => canvas != null && canvas.worldCamera != null, 5);

            Assert.Same(camera, canvas.worldCamera);
            // RendererLayer's order of 4 also reaches Glow, even though Glow sits under the
            // inactive Child.
            Assert.Equal((4, 4), (top.sortingOrder, deep.sortingOrder));
            // Setting Layer later updates both renderers at once.
            layer.Layer = 9;
            Assert.Equal((9, 9), (top.sortingOrder, deep.sortingOrder));
            // The material's shader is replaced by the one Shader.Find returns for its name, not
            // the loose instance the material was made with.
            Assert.Same(Shader.Find("Sprites/Default"), material.shader);
            Assert.NotSame(loose, material.shader);
            bool answered = false;
            // The game's SpriteAtlasManager on Keeper accepts the request, but its callback has
            // not been called by the time RequestAtlas returns.
            Assert.True(UnityEngine.U2D.SpriteAtlasManager.RequestAtlas("Plants", a => answered = true));
            Assert.False(answered);

            SceneManager.LoadScene("Sunset");
            Engine.Run(() => SceneManager.GetActiveScene().name == "Sunset", 5);
            // Keeper survives the Sunset load through its DontDestroyOnLoad component, while
            // Scenery is destroyed with House.
            Assert.True(kept);
            Assert.False(scenery);
        }
    }
}
