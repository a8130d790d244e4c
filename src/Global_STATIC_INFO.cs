/*
 * Holds game-wide limits and tunables, plus a player save system built on PlayerPrefs. The static
 * constructor fills RecordsPD with named records, each pairing a load action that parses a stored
 * string into the shared UserData PD with a save function that turns a PD value back into a
 * string. UserData.Load and Save walk those records against PlayerPrefs. UseLocalData wires the
 * SavePD and LoadPD events, which route SavePlayerData and LoadPlayerData to them, and other code
 * can add or remove records by name.
 */
using UnityEngine;
using System.Collections.Generic;


public class GLOBAL_STATIC_INFO
{
    #region Public: - Константы

    public const int CountCars = 11;
    public const int CountSOLTAZOMissions = 5;

    /// <summary> Максимальное количество жизней у персонажа </summary>
    public static readonly int MaxPlayerHealth = 100;

    /// <summary> Максимальное количество брони у персонажа </summary>
    public static readonly int MaxPlayerArmor = 100;

    /// <summary> Максимальное количество SHARE </summary>
    public static readonly int MaxShareCount = 3;

    /// <summary> Максимальное количество денег </summary>
    public static readonly int MaxMoney = 9999999;

    /// <summary> Максимальное количество наборов здоровья и брони </summary>
    public static readonly int MaxInAppPackage = 999;

    /// <summary> Проверка на язык Русский </summary>
    public static readonly bool RUL = Application.systemLanguage == SystemLanguage.Russian;

    #endregion Public: - Константы


    #region Public: - Переменные    
    public static float MaxRenderSqrDistance = 2000000.0f;
    public static float MinRenderSqrDistance = -1;
    public static float DefaultRenderSqrDistance = 10000;

    /// <summary>
    /// MissionIDs and WeaponIDs supply the keys of the default dictionaries built in SetRecords;
    /// because DefDTmp runs inside the load lambdas, changes made to these arrays before Load take
    /// effect.
    /// </summary>
    public static int[] MissionIDs = new[] { 1, 2, 3, 4, 5, 6, 7, 8 };
    public static int[] WeaponIDs = new[] { 0, 1, 2, 3, 4, 5 };
    public static int[] ObjectIDs = new[] { 0, 1, 2 };

    public static readonly Dictionary<int, int> AddCountAmmo;

    /// <summary>
    /// Guards UseLocalData and UnUseLocalData so the local handlers are attached to SavePD and
    /// LoadPD at most once.
    /// </summary>
    static bool IsUseLocalData = false;

    public static bool ChangeTutorialOnGame = false;
    public static Color TutorialCarColor = Color.white;

    #endregion Public: - Переменные    



    #region Private: - Конструктор Класса (вызов перед запуском самого первого экземпляра класса или его статического члена)
    /// <summary>
    /// Static field initializers run before this body, so the ID arrays exist when SetRecords
    /// builds the records; AddCountAmmo is readonly and can only be assigned here.
    /// </summary>
    static GLOBAL_STATIC_INFO()
    {
        SetRecords();

        // Weapons 1 and 5 have no entry, so GetCountAmmo returns 0 for them.
        AddCountAmmo = new Dictionary<int, int>()
        {
            { 0, 34 },
            { 2, 16 },
            { 3, 60 },
            { 4, 10 }
        };
    }
    #endregion


    #region Public: - Загрузка/Сохранение данных

    /// <summary>
    /// Single shared save target; the record lambdas and the UserData properties read and write
    /// through this instance.
    /// </summary>
    public static UserData PD;

    public static event System.Action SavePD;
    public static event System.Action LoadPD;
    public static event System.Action PreSave;
    /// <summary>
    /// Starts with a no-op handler so UserData.Load can invoke it without a null check.
    /// </summary>
    public static event System.Action EndLoadPD = () => { };

    #endregion Public: - Загрузка/Сохранение данных


    #region Private: - Инициализация сохраняемых данных

    /// <summary>
    /// Each record's name doubles as its PlayerPrefs key. Its load lambda parses the stored string
    /// with a fallback default, such as MaxPlayerHealth for PlayerHealth or 1 for Music and Sound,
    /// and CarTypes is parsed directly with no defaults.
    /// </summary>
    static void SetRecords()
    {
        PD = new UserData();

        RecordsPD = new List<RecordPD>(100)
        {
            new RecordPD("OpenWeapons",
                         arg1 => PD.OpenWeapons = FuncLoad(arg1, DefDTmp(WeaponIDs, 0)),
                         () => FuncSave(PD.OpenWeapons) ),

            new RecordPD("CountAmmoWeapons",
                         arg1 => PD.CountAmmoWeapons = FuncLoad(arg1, DefDTmp(WeaponIDs, 0)),
                         () => FuncSave(PD.CountAmmoWeapons) ),

            new RecordPD("CompletedMissions",
                         arg1 => PD.CompletedMissions = FuncLoad(arg1, DefDTmp(MissionIDs, 0)),
                         () => FuncSave(PD.CompletedMissions) ),

            new RecordPD("Money",
                         arg1 => PD.Money = FuncLoad(arg1, 0),
                         () => FuncSave(PD.Money) ),

            new RecordPD("PlayerHealth",
                         arg1 => PD.CurrentHealth = FuncLoad(arg1, MaxPlayerHealth),
                         () => FuncSave(PD.CurrentHealth) ),

            new RecordPD("PlayerArmor",
                         arg1 => PD.CurrentArmor = FuncLoad(arg1, 0),
                         () => FuncSave(PD.CurrentArmor) ),

            new RecordPD("HealthPackage",
                         arg1 => PD.CountHealthPackage = Hash(FuncLoad(arg1, int.MaxValue)),
                         () => FuncSave(Hash(PD.CountHealthPackage)) ),

            new RecordPD("ArmorPackage",
                         arg1 => PD.CountArmorPackage = Hash(FuncLoad(arg1, int.MaxValue)),
                         () => FuncSave(Hash(PD.CountArmorPackage)) ),

            new RecordPD("Music",
                         arg1 => PD.Music = FuncLoad(arg1, 1f),
                         () => FuncSave(PD.Music) ),

            new RecordPD("Sound",
                         arg1 => PD.Sound = FuncLoad(arg1, 1f),
                         () => FuncSave(PD.Sound) ),
          
            new RecordPD("WardrobeClothes",
                         arg1 => PD.Clothes = FuncLoad(arg1, DefDTmp(Array(4), -1)),
                         () => FuncSave(PD.Clothes) ),

            new RecordPD("ClothesOnHero",
                         arg1 => PD.ClothesOnHero = FuncLoad(arg1, DefDTmp(Array(4), -1)),
                         () => FuncSave(PD.ClothesOnHero) ),

            new RecordPD("CarTypes",
                         arg1 => PD.CarTypes = CombineAndParserData.ConvertStringTo_iiDict(arg1, '|'),
                         () => FuncSave(PD.CarTypes) ),
        };
    }

    // LOAD
    static int FuncLoad(string arg0, int arg1) => CombineAndParserData.StrToInt(arg0, arg1);
    static float FuncLoad(string arg0, float arg1) => CombineAndParserData.StrToFloat(arg0, arg1);
    static float FuncLoad(string arg0, long arg1) => CombineAndParserData.StrToLong(arg0, arg1);
    static Dictionary<int, int> FuncLoad(string arg0, Dictionary<int, int> arg1) => Choose_int_int_Dictionary(arg0, arg1);
    static Dictionary<int, long> FuncLoad(string arg0, Dictionary<int, long> arg1) => Choose_int_long_Dictionary(arg0, arg1);

    // SAVE
    static string FuncSave(int arg1) => arg1.ToString();
    static string FuncSave(float arg1) => arg1.ToString();
    static string FuncSave(Dictionary<int, int> arg1) => CombineAndParserData.Convert_iiDict_ToString(arg1, '|');
    static string FuncSave(Dictionary<int, long> arg1) => CombineAndParserData.Convert_ilDict_ToString(arg1, '|');

    /// <summary>
    /// Builds a dictionary with one entry per array element, each set to defaultArg; WeaponIDs with
    /// 0 gives {0:0, 1:0, ..., 5:0}. A repeated element would make Add throw.
    /// </summary>
    static Dictionary<T1, T2> DefDTmp<T1, T2>(T1[] arg1, T2 defaultArg)
    {
        var tmp = new Dictionary<T1, T2>();
        for (int i = 0; i < arg1.Length; i++) tmp.Add(arg1[i], defaultArg);
        return tmp;
    }
    /// <summary>
    /// Returns the inclusive range, so (3, 5) gives [3, 4, 5]; a reversed range such as (5, 3)
    /// gives an empty array.
    /// </summary>
    static int[] EnumFromTo(int nFrom, int nTo)
    {
            if (nTo < nFrom) return new int[0];

        var arr = new int[nTo - nFrom + 1];
        for (int n = nFrom; n <= nTo; n++) arr[n - nFrom] = n;

        return arr;
    }
    /// <summary>
    /// Returns 0..n-1, so Array(4) gives keys 0 to 3 for the clothes dictionaries, each defaulting
    /// to -1.
    /// </summary>
    static int[] Array(int n)
    {
        var arr = new int[n];
        for (int i = 0; i < n; i++) arr[i] = i;

        return arr;
    }
    /// <summary>
    /// Package counts are stored inverted as int.MaxValue - v, and the same subtraction on load
    /// undoes it. A count of 5 is written as 2147483642, and a parser result equal to the
    /// int.MaxValue default turns back into 0 packages. The package setters then clamp the result
    /// to 0..MaxInAppPackage.
    /// </summary>
    static int Hash(int v) => int.MaxValue - v;

    /// <summary>
    /// Overlays parsed values onto the defaults, updating only keys already present in arg1, so
    /// keys absent from the ID arrays are dropped. Example: defaults {0:0, 1:0} and parsed {1:1,
    /// 9:1} give {0:0, 1:1}. The defaults dictionary itself is modified and returned.
    /// </summary>
    static Dictionary<int, int> Choose_int_int_Dictionary(string arg0, Dictionary<int, int> arg1)
    {
        var tmp = CombineAndParserData.ConvertStringTo_iiDict(arg0, '|');

        if (tmp.Count > 0)
            foreach (var key in tmp.Keys)
            {
                if (arg1.ContainsKey(key))
                    arg1[key] = tmp[key];
            }

        return arg1;
    }
    static Dictionary<int, long> Choose_int_long_Dictionary(string arg0, Dictionary<int, long> arg1)
    {
        var tmp = CombineAndParserData.ConvertStringTo_int_long_Dictionary(arg0, '|');

        if (tmp.Count > 0)
            foreach (var key in tmp.Keys)
            {
                if (arg1.ContainsKey(key))
                    arg1[key] = tmp[key];
            }

        return arg1;
    }
    #endregion Private: - Инициализация сохраняемых данных

    #region Public: - Получения информации
    public static int GetCountAmmo(int weaponId)
    {
        if (AddCountAmmo.TryGetValue(weaponId, out int tempInt))
            return tempInt;
        else
            return 0;
    }

    #endregion Public: - Получения информации

    #region Public: - Загрузка/Сохранение PlayerPref

    /// <summary>
    /// Does nothing until a handler is subscribed, for example by UseLocalData.
    /// </summary>
    public static void SavePlayerData()
    {
        if (SavePD != null) SavePD();
    }

    public static void LoadPlayerData()
    {
        if (LoadPD != null) LoadPD();
    }

    static void LocalDataSave()
    {
        PD.Save();
    }

    static void LocalDataLoad()
    {
        PD.Load();
    }

    #endregion Public: - Загрузка/Сохранение PlayerPref

    #region Public: - Методы
    /// <summary>
    /// Subscribes the PD Save and Load handlers; a second call adds nothing because of
    /// IsUseLocalData.
    /// </summary>
    public static void UseLocalData()
    {
        if (!IsUseLocalData)
        {
            IsUseLocalData = true;
            SavePD += LocalDataSave;
            LoadPD += LocalDataLoad;
        }
    }

    /// <summary>
    /// Reverses UseLocalData; afterwards SavePlayerData and LoadPlayerData reach PD only through
    /// other subscribed handlers.
    /// </summary>
    public static void UnUseLocalData()
    {
        if (IsUseLocalData)
        {
            IsUseLocalData = false;
            SavePD -= LocalDataSave;
            LoadPD -= LocalDataLoad;
        }
    }

    /// <summary>
    /// Reads a PlayerPrefs key directly, bypassing the record list.
    /// </summary>
    public static string GetElement(string name, string defaultValue)
    {
        return PlayerPrefs.GetString(name, defaultValue);
    }


    #endregion Public: - Методы

    #region Private: - Methods and Static: var
    static List<RecordPD> RecordsPD;
    /// <summary>
    /// One persisted value. Name is the PlayerPrefs key, ForLoad receives the stored string,
    /// ForSave produces the string to store, and IsDelete makes saving remove the key instead.
    /// </summary>
    private class RecordPD
    {
        public string Name;
        public System.Action<string> ForLoad;
        public System.Func<string> ForSave;
        public bool IsDelete;

        public RecordPD(string _name, System.Action<string> forLoad, System.Func<string> forSave, bool isDelete = false)
        {
            Name = _name;
            ForLoad = forLoad;
            ForSave = forSave;
            IsDelete = isDelete;
        }
    }
    /// <summary>
    /// Searches from the end with a case-insensitive ordinal comparison and returns the index or
    /// -1; "money" finds the "Money" record.
    /// </summary>
    static int GetIdRecord(string name)
    {
        for (int i = RecordsPD.Count - 1; i >= 0; i--)
            if (string.Compare(RecordsPD[i].Name, name, System.StringComparison.OrdinalIgnoreCase) == 0)
                return i;
        return -1;
    }

    static bool CheckIsNull(string _name)
    {
        if (string.IsNullOrEmpty(_name)) return true;
        return false;
    }

    public static void RemoveRecord(string name)
    {
        int id = GetIdRecord(name);
        if (id == -1) return;

        RecordsPD.RemoveAt(id);
    }

    /// <summary>
    /// Ignores a null or empty name and a name already present (compared case-insensitively), so an
    /// existing record is never replaced; remove it first to change its handlers.
    /// </summary>
    public static void AddSaveRecord(string _name,
                              System.Action<string> _Load,
                              System.Func<string> _Save,
                              bool isDelete = false)
    {
        if (CheckIsNull(_name)) return;
        if (GetIdRecord(_name) == -1)
            RecordsPD.Add(new RecordPD(_name, _Load, _Save, isDelete));
    }
    #endregion

    #region Public: - Данные пользователя
    /// <summary>
    /// Dictionary fields start null and are filled by the record load lambdas; AvailableObjects,
    /// CarSkins, QuestGiverTimers and ShareCount have no record here and are not loaded or saved by
    /// it.
    /// </summary>
    public class UserData
    {
        public UserData()
        {
        }
        public Dictionary<int, int> CompletedMissions;
        public Dictionary<int, int> OpenWeapons;
        public Dictionary<int, int> AvailableObjects;
        public Dictionary<int, int> CountAmmoWeapons;

        public Dictionary<int, int> CarTypes;
        public Dictionary<int, int> CarSkins;

        public Dictionary<int, int> Clothes;
        public Dictionary<int, int> ClothesOnHero;

        public Dictionary<int, long> QuestGiverTimers;

        int countHealthPackage;  // Наборы для увеличения здоровья
        int countArmorPackage;  // Наборы для увеличения брони

        int currentHealth;    // Текущее здоровья

        int currentArmor;      // Текущее брони        

        int shareCount;     // Количество SHARE

        int money;          // Количество денег

        int carCountCap;    // Предел машин
        int clothesCountCap;// Предел одежды

        float sound;          // Звук
        float music;          // Музыка

        /// <summary>
        /// Clamps to 0..1, so 1.5 is stored as 1 and -0.2 as 0; the value lives on the shared PD
        /// instance.
        /// </summary>
        public float Sound
        {
            get { return PD.sound; }
            set { PD.sound = (value > 1f) ? 1f : ((value < 0f) ? 0f : value); }
        }

        public float Music
        {
            get { return PD.music; }
            set { PD.music = (value > 1f) ? 1f : ((value < 0f) ? 0f : value); }
        }

        public int ShareCount
        {
            get { return PD.shareCount; }
            set { PD.shareCount = value > MaxShareCount ? MaxShareCount : value < 0 ? 0 : value; }
        }

        public int CountHealthPackage
        {
            get { return PD.countHealthPackage; }
            set { PD.countHealthPackage = value > MaxInAppPackage ? MaxInAppPackage : value < 0 ? 0 : value; }
        }

        public int CountArmorPackage
        {
            get { return PD.countArmorPackage; }
            set { PD.countArmorPackage = value > MaxInAppPackage ? MaxInAppPackage : value < 0 ? 0 : value; }
        }

        public int CurrentHealth
        {
            get { return PD.currentHealth; }
            set { PD.currentHealth = value > MaxPlayerHealth ? MaxPlayerHealth : value < 0 ? 0 : value; }
        }

        public int CurrentArmor
        {
            get { return PD.currentArmor; }
            set { PD.currentArmor = value > MaxPlayerArmor ? MaxPlayerArmor : value < 0 ? 0 : value; }
        }

        /// <summary>
        /// Clamped to 0..MaxMoney, so a sum above 9999999 stops there and a negative result becomes
        /// 0.
        /// </summary>
        public int Money
        {
            get { return PD.money; }
            set { PD.money = value > MaxMoney ? MaxMoney : value < 0 ? 0 : value; }
        }

        /// <summary>
        /// Visits records from last to first, giving each load action the stored string, or an
        /// empty string when the key is absent. It then runs FilterData on the loaded values,
        /// stores the running app version under "VersionGame" and raises EndLoadPD.
        /// </summary>
        public void Load()
        {
            for (int i = RecordsPD.Count - 1; i >= 0; i--)
            {
                var r = RecordsPD[i];
                if (r.ForLoad != null)
                    r.ForLoad(PlayerPrefs.GetString(r.Name, string.Empty));
            }

            FilterData();
            PlayerPrefs.SetString("VersionGame", Application.version);

            EndLoadPD();
        }

        /// <summary>
        /// PreSave runs first so subscribers can push current state into PD before it is
        /// serialized. Records flagged IsDelete have their key removed, the rest are written, and
        /// PlayerPrefs.Save flushes everything.
        /// </summary>
        public void Save()
        {
            if (PreSave != null)
                PreSave();

            for (int i = RecordsPD.Count - 1; i >= 0; i--)
            {                
                var r = RecordsPD[i];

                if (r.IsDelete)
                    PlayerPrefs.DeleteKey(r.Name);
                else if (r.ForSave != null)
                    PlayerPrefs.SetString(r.Name, r.ForSave());
            }

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Writes or deletes one record found by case-insensitive name and flushes at once; an
        /// unknown name or a record without ForSave does nothing.
        /// </summary>
        public void SaveOneElement(string name)
        {
            int id = GetIdRecord(name);
            if (id == -1) return;
            var t = RecordsPD[id];

            if (t.IsDelete)
            {
                PlayerPrefs.DeleteKey(t.Name);
                return;
            }
            if (t.ForSave == null) return;

            PlayerPrefs.SetString(t.Name, t.ForSave());
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Resets a loaded health of 0 to MaxPlayerHealth, so a load never leaves CurrentHealth at
        /// 0.
        /// </summary>
        void FilterData()
        {
            if (PD.CurrentHealth == 0)
                PD.CurrentHealth = MaxPlayerHealth;
        }
    }
    #endregion Public: - Данные пользователя
}
