// The start's scenes: a builder per build index that LoadMenu.cs loads (0 the menu, 2 the main
// level, 3 the tutorial), creating the objects a scene file would hold, with their inspector
// fields set, and the prefabs Resources.Load asks for. Scene files are not written; art is a blank
// placeholder. Each area of the game builds its part in its own file (Scenes.<Area>.cs).
using UnityEngine;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The UI root of the loaded level, made before the areas fill it. </summary>
        public static GameObject Canvas;

        public static void Register()
        {
            EngineHost.RegisterScene(0, Menu);
            EngineHost.RegisterScene(2, Level);
            EngineHost.RegisterScene(3, Tutorial);
            // The shops' models first: the catalogue loads its weapon models once, when first used.
            ShopResources();
            PlayerResources();
            CombatResources();
            VehicleResources();
            UiResources();
            MissionResources();
            SideMissionResources();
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
            Canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            BuildPlayer(false);
            BuildCombat();
            BuildVehicles();
            BuildShops();
            BuildUi();
            BuildMission2();
            BuildSideMissions();
        }

        /// <summary> Scene 3: the tutorial level. </summary>
        public static void Tutorial()
        {
            Canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            BuildPlayer(true);
            BuildTutorial();
        }

        // Each area's part, in its own file.
        static partial void PlayerResources();
        static partial void CombatResources();
        static partial void VehicleResources();
        static partial void ShopResources();
        static partial void UiResources();
        static partial void MissionResources();
        static partial void SideMissionResources();
        static partial void BuildPlayer(bool tutorial);
        static partial void BuildCombat();
        static partial void BuildVehicles();
        static partial void BuildShops();
        static partial void BuildUi();
        static partial void BuildMission2();
        static partial void BuildSideMissions();
        static partial void BuildTutorial();

        /// <summary> A UI object under the parent, with a RectTransform. </summary>
        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
