// Stand-in for the Unity engine (UnityEngine): the host's side of the engine, used by play/ and tests (not a Unity API).
using System;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        // An empty scene with only the Main Camera; time 0, no input, no tweens, invokes or coroutines.
        public static void Reset()
        {
            Engine.Reset();
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
        }

        // Names a user layer, as the project's tag manager does.
        public static void SetLayer(int layer, string name) { LayerMask.layers[name] = layer; }

        // Objects created until EndScene are the loaded scene: no Awake/OnEnable yet.
        public static void BeginScene() { Engine.loading = true; }
        // Awake (+OnEnable) of every active scene object's components, in creation order.
        public static void EndScene() { Engine.EndScene(); }

        // go and its hierarchy are an asset: never awakened, updated, rendered, clicked or found. Mark it before EndScene.
        public static void MarkPrefab(GameObject go) { go.prefab = true; }

        public static void Step() { Engine.Step(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / 0.02f - 1e-3);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Step();
        }

        public static GameObject Find(string path) { return Engine.FindPath(path); }

        // The mouse in world units (z 0), through the main camera.
        public static Vector3 MouseWorld
        {
            get
            {
                var cam = Camera.main;
                Vector3 p = cam == null ? Input.mousePosition : cam.ScreenToWorldPoint(Input.mousePosition);
                return new Vector3(p.x, p.y, 0f);
            }
            set
            {
                var cam = Camera.main;
                Vector3 p = cam == null ? value : cam.WorldToScreenPoint(value);
                Input.mousePosition = new Vector3(p.x, p.y, 0f);
            }
        }

        // Left button; GetMouseButtonDown/Up are true during the next Step only.
        public static void SetMouseButton(bool down) { Input.SetButton(down); }
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

        // The active scene, one object a line, indented by level: name, world position, local rotation and scale (where
        // not 0 and 1), sprite alpha (below 1), hidden renderer.
        public static string Render()
        {
            var text = new StringBuilder();
            foreach (var go in Engine.HierarchyOrder())
            {
                if (go.GetComponent<Camera>() != null && go.transform.childCount == 0) continue;
                int depth = 0;
                for (Transform t = go.transform.parent; !(t is null); t = t.parent) depth++;
                Vector3 p = go.transform.position, s = go.transform.localScale;
                text.Append(' ', depth * 2).Append(go.name).Append(" (").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(')');
                Vector3 r = go.transform.localRotation.eulerAngles;
                r = new Vector3(Mathf.DeltaAngle(0, r.x), Mathf.DeltaAngle(0, r.y), Mathf.DeltaAngle(0, r.z));
                if (!Near(r.x, 0f) || !Near(r.y, 0f))
                    text.Append(" rotation (" + F(r.x) + ", " + F(r.y) + ", " + F(r.z) + ")");
                else if (!Near(r.z, 0f))
                    text.Append(" rotation " + F(r.z));
                if (!Near(s.x, 1f) || !Near(s.y, 1f))
                    text.Append(Near(s.x, s.y) ? " scale " + F(s.x) : " scale (" + F(s.x) + ", " + F(s.y) + ")");
                var sprite = go.GetComponent<SpriteRenderer>();
                if (sprite != null && sprite.color.a < 0.995f) text.Append(" alpha ").Append(F(sprite.color.a));
                var renderer = go.GetComponent<Renderer>();
                if (renderer != null && !renderer.enabled) text.Append(" hidden");
                text.Append('\n');
            }
            return text.ToString();
        }

        static bool Near(float a, float b) { return Math.Abs(a - b) < 0.005f; }
        static string F(float v) { return (Math.Abs(v) < 0.005f ? 0f : v).ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
