/*
 * Weapon category data whose ViewStats reports damage, range and magazine size as fractions of
 * MaxStats, labelled by the shared StatsName.
 */
using UnityEngine;

public class WeaponData : TemplateData<WeaponInfo>
{
    public static string[] StatsName;

    public WeaponData(int ID, WeaponInfo maxStats, WeaponInfo[] items)
    {
        Init(ID, maxStats, items);
    }

    public override Stats[] ViewStats(WeaponInfo info)
    {
        // A non-positive maximum gives 0 instead of dividing by it. For example, Glock body damage
        // 15 against the default maximum of 100 gives 0.15.
        return new Stats[] {
            new Stats { Name = StatsName[0], Value = MaxStats.DamageInBody > 0 ? (float)info.DamageInBody / MaxStats.DamageInBody : 0f },
            new Stats { Name = StatsName[1], Value = MaxStats.MaxDistance > 0f ? info.MaxDistance / MaxStats.MaxDistance : 0f },
            new Stats { Name = StatsName[2], Value = MaxStats.MaxCountAmmoInCage > 0 ? (float)info.MaxCountAmmoInCage / MaxStats.MaxCountAmmoInCage : 0f }
        };
    }
}
