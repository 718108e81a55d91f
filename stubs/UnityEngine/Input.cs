// Stand-in for the Unity engine (UnityEngine): Input set by the host, the main Camera, Screen and the mouse messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool held, pendingDown, pendingUp, frameDown, frameUp;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeyDown = new HashSet<KeyCode>(), pendingKeyUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> frameKeyDown = new HashSet<KeyCode>(), frameKeyUp = new HashSet<KeyCode>();
        static GameObject lastHit, downHit;

        public static Vector3 mousePosition { get { return mouse; } internal set { mouse = value; } }
        /// <summary>
        /// Only the left button (0) is tracked, so GetMouseButton, GetMouseButtonDown and
        /// GetMouseButtonUp give false for any other button here, while Unity also reports buttons
        /// 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && frameDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && frameUp; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return frameKeyDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return frameKeyUp.Contains(key); }

        internal static void SetButton(bool down)
        {
            if (down == held) return;
            held = down;
            if (down) pendingDown = true; else pendingUp = true;
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down == keys.Contains(key)) return;
            if (down) { keys.Add(key); pendingKeyDown.Add(key); }
            else { keys.Remove(key); pendingKeyUp.Add(key); }
        }

        internal static void BeginFrame()
        {
            frameDown = pendingDown; frameUp = pendingUp;
            pendingDown = pendingUp = false;
            frameKeyDown.UnionWith(pendingKeyDown); frameKeyUp.UnionWith(pendingKeyUp);
            pendingKeyDown.Clear(); pendingKeyUp.Clear();
        }

        internal static void EndFrame()
        {
            frameDown = frameUp = false;
            frameKeyDown.Clear(); frameKeyUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            held = pendingDown = pendingUp = false;
            keys.Clear(); pendingKeyDown.Clear(); pendingKeyUp.Clear();
            lastHit = downHit = null;
        }

        // Like Unity's: the topmost collider under the mouse (smallest z; ties: the last created) gets the OnMouse* messages.
        internal static void SendMouseEvents()
        {
            GameObject hit = null;
            var cam = Camera.main;
            if (cam != null)
            {
                Vector2 p = cam.ScreenToWorldPoint(mouse);
                Collider2D best = null;
                foreach (var c in Physics2D.OverlapPointAll(p))
                {
                    if (!c.enabled || !c.gameObject.inScene || !c.gameObject.activeInHierarchy || c.gameObject.layer == 2) continue;
                    if (best is null) { best = c; continue; }
                    float z = c.transform.position.z, bestZ = best.transform.position.z;
                    if (z < bestZ || (z == bestZ && c.serial > best.serial)) best = c;
                }
                if (!(best is null)) hit = best.gameObject;
            }

            if (frameDown)
            {
                if (hit != null) { downHit = hit; hit.SendMessage("OnMouseDown"); }
            }
            else if (!held)
            {
                if (downHit != null)
                {
                    var pressed = downHit;
                    downHit = null;
                    if (pressed == hit) pressed.SendMessage("OnMouseUpAsButton");
                    pressed.SendMessage("OnMouseUp");
                }
            }
            else if (downHit != null) downHit.SendMessage("OnMouseDrag");

            if (hit != null && hit == lastHit) hit.SendMessage("OnMouseOver");
            else
            {
                if (lastHit != null) lastHit.SendMessage("OnMouseExit");
                if (hit != null) { hit.SendMessage("OnMouseEnter"); hit.SendMessage("OnMouseOver"); }
            }
            lastHit = hit;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 in this stub, where Unity reports the size of
        /// the actual window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    // An orthographic camera looking along +z (its rotation is not taken into account).
    public class Camera : Behaviour
    {
        float size = 5f;

        public float orthographicSize { get { return size; } set { size = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.HierarchyOrder())
                {
                    if (go.tag != "MainCamera") continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / Screen.width - 0.5f) * 2f * size * aspect,
                c.y + (position.y / Screen.height - 0.5f) * 2f * size,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((position.x - c.x) / (2f * size * aspect) + 0.5f) * Screen.width,
                ((position.y - c.y) / (2f * size) + 0.5f) * Screen.height,
                position.z - c.z);
        }
    }
}
