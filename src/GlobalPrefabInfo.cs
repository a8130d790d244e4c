/*
 * Maps short prefab keys to paths under a Resources folder and loads the matching GameObject. Get
 * passes the key to GetPath, whose switch returns a fixed path for each known key, or a Cars path
 * for a key made of Car plus an integer. An unknown key yields an empty path and an error report.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalPrefabInfo
{
    #region Private: - Static: vars
    static Dictionary<string, int> MapIDs;
    #endregion

    #region Public: - Static: methods
    public static GameObject Get(string indexer)
    {
        // The as cast gives null when the loaded asset is not a GameObject.
        return Resources.Load(GetPath(indexer)) as GameObject;
    }
    #endregion

    #region Private: - Static: methods
    static string GetPath(string name)
    {

        // Example: "Car7" matches no literal key, Substring(3) is "7", which parses, so the result
        // is "Cars/Car7". "Car" alone leaves an empty suffix that fails to parse and falls through
        // to the empty string.
        var t = name switch
        {
            "AIUnit" => "Prefab/AIUnit",
            "SliderHP" => "Prefab/SliderHP",
            "MiniGame" => "Prefab/MiniGame",
            "Money" => "Prefab/Money",
            "CheckPoint" => "Prefab/MiniMisCheckPoint",
            "Man" => "Prefab/TaxiMan",

            "LookTut" => "Prefab/LookTut",
            "WalkTut" => "Prefab/WalkTut",
            "WalkTut2" => "Prefab/WalkTut2",
            "TargTut" => "Prefab/TargTut",
            "ShootTut" => "Prefab/ShootTut",
            "ShootTut3" => "Prefab/ShootTut3",
            "MoveTut" => "Prefab/MoveTut",
            "JumpTut" => "Prefab/JumpTut",

            "TargetMarker" => "Prefab/Targeter",
            "PistolCash" => "Prefab/PistolCash",
            "CheckPointArrow" => "Prefab/CheckPointArrow",
            "IconMiniMap" => "Map/IconMiniMap",
            "IconMap" => "Map/IconMap",
            "TakenMoneyView" => "Prefab/TakenMoneyView",
            "Icon" => "Temp/Icon",
            "QuestGiverNPC_0" => "NPC/Prefabs/QuestGiverNPC_0",
            "Mission_TutorMainLevel" => "GameRailsBeginPlay/Prefabs/Mission_TutorMainLevel",
            _ when name.StartsWith("Car") && int.TryParse(name.Substring(3), out _) => "Cars/" + name,
            _ => string.Empty
        };

        if (string.IsNullOrEmpty(t))
            EditorDebugError.AnyError(typeof(GlobalPrefabInfo), "GetPath's name not exist. If Cars, check \"public const int CountCars\"", true);

        return t;
    }
    #endregion
}
