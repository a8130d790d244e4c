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
        public static GameObject[] HitEffects;
        public static GameObject BloodPool;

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
    }
}
