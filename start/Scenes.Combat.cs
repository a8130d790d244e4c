// Weapons and combat in the level: the weapon HUD, the crosshairs, the sniper scope, the police
// stars, the hit effects, a rocket launcher and some characters to fight; and the prefabs of the
// ammo drop, the rocket and its explosion.
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary> The rocket the player's launcher fires, and the explosion it leaves. </summary>
        public static GameObject Rocket, Explosion;

        /// <summary> The impact effects by surface (0 wood, 1 metal, 2 other, 3 dirt, 4 sand, 5 flesh) and the blood pool. </summary>
        static GameObject[] HitEffects;
        static GameObject BloodPool;

        static partial void CombatResources()
        {
            EngineHost.RegisterResource("Prefab/PistolCash", EngineHost.Prefab("PistolCash", go =>
            {
                go.AddComponent<BoxCollider>().isTrigger = true;
                WeaponDropItem drop = go.AddComponent<WeaponDropItem>();
                drop.TypeWeapon = WeaponsKinds.PISTOL;
                drop.ammo = 17;
            }));
            Explosion = EngineHost.Prefab("Explosion", go =>
            {
                go.AddComponent<ParticleSystem>();
                go.AddComponent<ExplosionDamage>();
                go.AddComponent<ExplosionPhysicsForce>();
            });
            Rocket = EngineHost.Prefab("Rocket", go =>
            {
                // Its mass makes the launch impulse (0.05) a flight of 20 a second.
                Rigidbody body = go.AddComponent<Rigidbody>();
                body.mass = 0.0025f;
                body.useGravity = false;
                go.AddComponent<SphereCollider>().radius = 0.1f;
                go.AddComponent<RocketMove>().Explosion = Explosion;
            });

            HitEffects = new GameObject[6];
            for (int i = 0; i < HitEffects.Length; i++)
                HitEffects[i] = EngineHost.Prefab("Hit" + i, go => go.AddComponent<ParticleSystem>());
            BloodPool = EngineHost.Prefab("BloodPool", go => new GameObject("Blood", typeof(ParticleSystem)).transform.SetParent(go.transform, false));
        }

        /// <summary> The armed bandit, the unarmed thug, the policeman and the passer-by of the level. </summary>
        public static CharacterInfo Bandit, Thug, Cop, Passerby;

        static partial void BuildCombat()
        {
            CharacterInfo player = PlayerObject.GetComponent<CharacterInfo>();
            // Every gun is the player's; their rounds come from the player data.
            Arm(player, false, WeaponsSubTypes.GLOCK, WeaponsSubTypes.SHOTGUN, WeaponsSubTypes.M4, WeaponsSubTypes.CARABIN);
            Fighter(player);
            GameObject rocketStart = new GameObject("RocketStart");
            rocketStart.transform.SetParent(PlayerObject.transform, false);
            rocketStart.transform.localPosition = new Vector3(0f, 1.5f, 1f);
            RocketLauncher launcher = PlayerObject.AddComponent<RocketLauncher>();
            launcher.RocketPrefab = Rocket;
            launcher.PlayerTransform = PlayerObject.transform;
            launcher.StartPointTransform = rocketStart.transform;

            // The target's marker over it, facing the camera, and the crosshair that picks it.
            var marker = new GameObject("TargetCrosshair");
            TargetCrosshair targetView = marker.AddComponent<TargetCrosshair>();
            targetView.ParentForTargets = Child(marker, "TargetCorners");
            foreach (Vector2 corner in new[] { new Vector2(-20f, 20f), new Vector2(20f, 20f), new Vector2(-20f, -20f), new Vector2(20f, -20f) })
                ((RectTransform)Child(targetView.ParentForTargets, "Corner").transform).anchoredPosition = corner;
            FreeLookCam look = CameraRig.GetComponent<FreeLookCam>();
            PlayerCrosshair crosshair = new GameObject("PlayerCrosshair").AddComponent<PlayerCrosshair>();
            crosshair.Cam = look;
            crosshair.TargetView = targetView;

            // The weapon choice: previous, next, and the weapon in hand (which opens the weapons panel).
            ChooseWeaponController choose = Child(GamePanel, "WeaponChoice").AddComponent<ChooseWeaponController>();
            choose.AttackButton = GamePanel.GetComponent<UIGamePanel>().AttackButton;
            choose.UIPanelInGame = new UIPanelChooseWeaponInGame
            {
                ButtonsChooseWeapon = Elements(choose.gameObject, "PrevWeapon", "NextWeapon", "CurrentWeapon"),
                LabelCountAmmoInGame = Label(choose.gameObject, "AmmoText", ""),
                WeaponSprites = new Sprite[9]
            };
            for (int i = 0; i < 9; i++)
                choose.UIPanelInGame.WeaponSprites[i] = new Sprite { name = ((WeaponsSubTypes)i).ToString() };
            GameObject weaponsPanel = Child(Hud, "WeaponsPanel");
            weaponsPanel.AddComponent<Image>();
            choose.UIPanelInPause = new UIPanelChooseWeaponInPause
            {
                Panel = weaponsPanel,
                ButtonsWeapons = Elements(weaponsPanel, "Weapon0", "Weapon1", "Weapon2", "Weapon3", "Weapon4", "Weapon5", "Weapon6", "Weapon7", "Weapon8", "CloseWeapons"),
                LabelCountAmmo = Label(weaponsPanel, "WeaponsAmmoText", "")
            };
            weaponsPanel.SetActive(false);
            Button(GamePanel, "AimButton", 520f, -40f, UserInterfaceCallback.OnClickAim);
            Button(GamePanel, "RocketButton", 400f, -20f, launcher.StartLaunch);

            // The sniper scope: its camera at the player's eyes, its zoom slider and text.
            var scope = new GameObject("ScopeCamera");
            scope.transform.SetParent(PlayerObject.transform, false);
            scope.transform.localPosition = new Vector3(0f, 1.7f, 0.3f);
            SniperRifleControl sniper = new GameObject("SniperRifle").AddComponent<SniperRifleControl>();
            sniper.MainCamera = look.cam;
            sniper.FirstCamera = scope.AddComponent<Camera>();
            sniper.FirstCamera.enabled = false;
            sniper.LookCam = look;
            sniper.Crosshair = crosshair;
            sniper.TargetCrosshair = targetView;
            GameObject scopeUi = Child(Hud, "SniperScope");
            sniper.SniperRifleUI = scopeUi.AddComponent<SniperRifleUI>();
            sniper.SniperRifleUI.ZoomRifleSlider = UiAt(scopeUi, "ZoomSlider", 560f, 0f, 200f).AddComponent<Slider>();
            sniper.SniperRifleUI.ZoomText = Label(scopeUi, "ZoomText", "");

            // The police stars, the hurt enemy's health, hit effects and the shots' noise.
            UIStarsBar stars = UiAt(GamePanel, "StarsBar", 0f, 320f, 250f).AddComponent<UIStarsBar>();
            stars.StarOn = new Sprite { name = "StarOn" };
            stars.StarOff = new Sprite { name = "StarOff" };
            stars.StarsImages = new Image[5];
            for (int i = 0; i < 5; i++)
                stars.StarsImages[i] = UiAt(stars.gameObject, "Star" + (i + 1), i * 50f - 100f, 0f, 40f).AddComponent<Image>();
            EnemyHealthController enemyHealth = Child(Hud, "EnemyHealth").AddComponent<EnemyHealthController>();
            enemyHealth.HealthSlider = UiAt(enemyHealth.gameObject, "EnemyHealthSlider", 0f, 0f, 100f).AddComponent<Slider>();
            BulletHitPoolController hits = new GameObject("BulletHits").AddComponent<BulletHitPoolController>();
            hits.HitPrefabs = HitEffects;
            hits.BloodPoolPrefab = BloodPool;
            new GameObject("Shoots").AddComponent<ShootsController>();

            // Characters to fight, ahead of the player, and a box of pistol rounds on the way.
            Bandit = Npc("Bandit", new Vector3(-4f, 0f, 12f), "AI");
            Arm(Bandit, true, WeaponsSubTypes.GLOCK);
            Bandit.gameObject.AddComponent<BanditCtrl>();
            Thug = Npc("Thug", new Vector3(4f, 0f, 12f), "AI");
            Thug.gameObject.AddComponent<BanditCtrl>();
            Cop = Npc("Policeman", new Vector3(0f, 0f, 20f), "AI");
            Arm(Cop, true, WeaponsSubTypes.GLOCK);
            Cop.gameObject.AddComponent<Policeman>();
            Passerby = Npc("Passerby", new Vector3(-8f, 0f, 4f), "Victim");
            GameObject ammo = Object.Instantiate(GlobalPrefabInfo.Get("PistolCash"), new Vector3(-4f, 0.5f, 2f), Quaternion.identity);
            ammo.name = "PistolAmmo";
        }

        /// <summary> A character of the level to fight, on the characters' layer (not the ground's), with a fist. </summary>
        static CharacterInfo Npc(string name, Vector3 position, string tag)
        {
            CharacterInfo npc = Character(name, position);
            npc.gameObject.tag = tag;
            npc.gameObject.layer = 8;
            npc.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            Fighter(npc);
            return npc;
        }

        /// <summary> Gives the character these guns; with one in hand at start, its rounds never end. </summary>
        static void Arm(CharacterInfo character, bool inHand, params WeaponsSubTypes[] guns)
        {
            WeaponsData data = character.GetComponent<WeaponsData>();
            foreach (WeaponsSubTypes gun in guns)
            {
                var pw = new PropertiesWeapon { Type = (WeaponsKinds)(int)gun, SubType = gun, UnlimitAmmo = inHand };
                data.CurrentWeapons.Add(pw);
                data.AvailableWeapons.Add(pw);
            }
            if (inHand)
                character.GetComponent<Weapon>().CurrentTypeWeapon = guns[0];
        }

        /// <summary> The right fist, a small trigger in front of the chest, and the get-up state (1 s) that ends a knock-down. </summary>
        static void Fighter(CharacterInfo character)
        {
            EngineHost.SetStateClip(character.GetComponent<Animator>(), "FallBack", 2, 1f, new AnimatorStateEvents { TypeEvent = 1 });
            var fist = new GameObject("Fist");
            fist.transform.SetParent(character.transform, false);
            fist.transform.localPosition = new Vector3(0.2f, 1.3f, 0.9f);
            SphereCollider hand = fist.AddComponent<SphereCollider>();
            hand.radius = 0.3f;
            hand.isTrigger = true;
            fist.AddComponent<Fist>();
        }

        /// <summary> Touch elements (UIPointerDownUpElements), one image each, in the order of their ids. </summary>
        static UIPointerDownUpElements Elements(GameObject parent, params string[] names)
        {
            var elements = Child(parent, parent.name + "Buttons").AddComponent<UIPointerDownUpElements>();
            elements.Elements = new UIPointerDownUpElements.Element[names.Length];
            for (int i = 0; i < names.Length; i++)
                elements.Elements[i] = new UIPointerDownUpElements.Element { Image = UiAt(elements.gameObject, names[i], i * 60f, 0f, 50f).AddComponent<Image>() };
            return elements;
        }
    }
}
