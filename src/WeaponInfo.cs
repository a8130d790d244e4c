public class WeaponInfo : IdentifierClass
// info about weapon
{
   // max count of ammo 
   public int MaxCountAmmoInCage;
   // max count of ammo outside the cage
   public int MaxCountAmmo;
   // time for reload mag
   public float ReloadTime;
   // time between shots
   public float BetweenShots;
   // damage in other
   public int DamageInOther;
   // damage in body
   public int DamageInBody;
   // max distance
   public float MaxDistance;

   /// <summary>
   /// ID and Type start at int.MinValue and Name starts empty, so an entry that never gets them set
   /// through an initializer can be told apart from a real one.
   /// </summary>
   public WeaponInfo
   (       // count of ammo in cage
           int cage,
           // count of ammo
           int ammo,
           // damage
           int dmgO,
           int dmgB,
           // reload behaviour
           float reload,
           float time,
           // max distance
           float dist)
   {
      this.ID = int.MinValue;
      this.Type = int.MinValue;
      this.Name = string.Empty;
      this.MaxCountAmmoInCage = cage;
      this.MaxCountAmmo = ammo;
      this.MaxDistance = dist;
      this.DamageInOther = dmgO;
      this.DamageInBody = dmgB;
      this.ReloadTime = reload;
      this.BetweenShots = time;
   }
}
