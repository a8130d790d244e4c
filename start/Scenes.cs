// The start's scenes: a builder per build index that LoadMenu.cs loads (0 the menu, 2 the main
// level, 3 the tutorial), creating the objects a scene file would hold, with their inspector
// fields set. Scene files are not written; art is a blank placeholder.
using UnityEngine;

namespace GameStart
{
    public static partial class Scenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene(0, Menu);
            EngineHost.RegisterScene(2, Level);
            EngineHost.RegisterScene(3, Tutorial);
        }

        /// <summary> Scene 0: LoadMenu with its menu panel and loading panel. </summary>
        public static void Menu()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            GameObject menuPanel = Child(canvas, "MenuPanel");
            GameObject loadingPanel = Child(canvas, "LoadingPanel");
            LoadMenu menu = new GameObject("LoadMenu").AddComponent<LoadMenu>();
            menu.MenuPanel = menuPanel;
            menu.LoadingPanel = loadingPanel.AddComponent<UIPanelLoading>();
        }

        /// <summary> Scene 2: the main level. </summary>
        public static void Level()
        {
            new GameObject("Level");
        }

        /// <summary> Scene 3: the tutorial level. </summary>
        public static void Tutorial()
        {
            new GameObject("Tutorial");
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
