// The start's input: each stdin command is delivered the way Unity's input and event system would
// deliver it, then frames run. Tests drive the game through the same commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameStart
{
    public class Commands
    {
        public const float FrameTime = 1f / 30f;
        readonly TextWriter output;

        public Commands(TextWriter output) { this.output = output; }

        public void Frame() { EngineHost.Step(FrameTime); }

        public void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary> Runs one command line; false when it is not understood. </summary>
        public bool Run(string line)
        {
            string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return true;
            switch (a[0])
            {
                case "wait": Wait(Float(a[1])); return true;
                case "tap": return Tap(a[1]);
                case "key":
                    EngineHost.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), a[2] == "down");
                    Frame();
                    return true;
                case "stick": return Stick(Float(a[1]), Float(a[2]));
                case "touch": return Touch(Float(a[1]), Float(a[2]));
                case "press": return Press(a[1], a[2] == "down");
                case "slide": return Slide(a[1], Float(a[2]));
                case "show": Show(); return true;
                case "where": Where(a[1]); return true;
                default:
                    output.WriteLine("unknown command: " + line);
                    return false;
            }
        }

        static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Find(string name) =>
            EngineHost.Objects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);

        /// <summary> Pointer down, up and click on the named object, as a finger's tap reaches it. </summary>
        public bool Tap(string name)
        {
            GameObject go = Find(name);
            if (go == null) { output.WriteLine("no active object named " + name); return true; }
            var data = new PointerEventData { pointerPress = go, pointerEnter = go, position = Screen(go) };
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Button button = go.GetComponent<Button>();
            if (button && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
            Frame();
            return true;
        }

        /// <summary> A finger held down on the named object, or lifted from it. </summary>
        public bool Press(string name, bool down)
        {
            GameObject go = Find(name);
            if (go == null) { output.WriteLine("no active object named " + name); return true; }
            var data = new PointerEventData { pointerPress = go, pointerEnter = go, position = Screen(go) };
            if (down) Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            else Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Frame();
            return true;
        }

        /// <summary> Drags the named slider to the value. </summary>
        public bool Slide(string name, float value)
        {
            Slider slider = Find(name)?.GetComponent<Slider>();
            if (slider == null) { output.WriteLine("no active slider named " + name); return true; }
            slider.value = value;
            Frame();
            return true;
        }

        /// <summary> The handlers of the first object from go up its parents that has any, as Unity's event system runs them. </summary>
        static void Execute<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<T>();
                foreach (T h in handlers) call(h);
                if (handlers.Length > 0) return;
            }
        }

        static Vector2 Screen(GameObject go) => new Vector2(go.transform.position.x, go.transform.position.y);

        /// <summary> A finger on the object named Joystick, dragged by x and y of its radius; 0 0 lets go. </summary>
        public bool Stick(float x, float y)
        {
            GameObject go = Find("Joystick");
            if (go == null) { output.WriteLine("no active joystick"); return true; }
            Vector2 centre = Screen(go);
            float radius = go.transform is RectTransform rt ? rt.sizeDelta.x * 0.5f : 1f;
            var data = new PointerEventData { pointerPress = go, position = centre };
            if (x == 0f && y == 0f)
                foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            else
            {
                foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                data.delta = new Vector2(x, y) * radius;
                data.position = centre + data.delta;
                foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
            }
            Frame();
            return true;
        }

        Vector2? touchDown;

        /// <summary> A finger on the active touch pad area (the object named TouchPad), x and y pixels from where it went down; 0 0 lifts it. </summary>
        public bool Touch(float x, float y)
        {
            GameObject go = Find("TouchPad");
            if (go == null) { output.WriteLine("no active touch pad"); return true; }
            Vector2 down = touchDown ?? Screen(go);
            var data = new PointerEventData { pointerPress = go, pointerEnter = go, position = down };
            if (x == 0f && y == 0f)
            {
                if (touchDown == null) return true;
                EngineHost.SetTouch(0, down, false);
                Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                touchDown = null;
            }
            else
            {
                if (touchDown == null)
                {
                    touchDown = down;
                    EngineHost.SetTouch(0, down, true);
                    Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                    Frame();
                }
                EngineHost.SetTouch(0, down + new Vector2(x, y), true);
            }
            Frame();
            return true;
        }

        /// <summary> Prints the scene and every text the active UI shows, with its object's path. </summary>
        public void Show()
        {
            output.WriteLine("scene " + EngineHost.ActiveScene);
            foreach (GameObject go in EngineHost.Objects())
                foreach (Text t in go.GetComponents<Text>())
                    if (t.isActiveAndEnabled && t.text.Length > 0)
                        output.WriteLine(Path(go.transform) + ": " + t.text);
        }

        /// <summary> Prints every object of that name, shown or hidden, with its path, place and tag. </summary>
        public void Where(string name)
        {
            foreach (GameObject go in EngineHost.Objects())
                if (go.name == name)
                    output.WriteLine(Path(go.transform) + " at " + go.transform.position + (go.activeInHierarchy ? "" : " hidden") + ", tag " + go.tag);
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
