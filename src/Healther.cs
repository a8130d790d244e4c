/*
 * Keeps a character's health and armor, each clamped between zero and its maximum, and reports
 * every change through events. Damage goes to armor first and only the excess reaches health,
 * after which the death check compares health against zero and raises death or resurrection. Death
 * is announced to this object's listeners and, through a static event, to listeners of every
 * instance, together with the last damage source.
 */
using UnityEngine;

public class Healther : MonoBehaviour
{
    public int Health;
    public int Armor;
    public bool isLived;
    public bool isInvulnerable;
    public bool Immortal;

    private ParticleSystem Blood;
    private GameObject bloodGo;
    public event System.Action<GameObject> OnDeath;
    public event System.Action OnResurrection;
    public static event System.Action<InfoAboutDeathUnit> GlobalOnDeath;
    private InfoAboutDeathUnit infoDeath;
    private GameObject lastDmgSource;
    public bool isWoman;

    public event System.Action<Healther> CommonChange;
    public event System.Action<int, int> OnChangeArmor; // current ARMOUR, armour of parametr
    public event System.Action<int, int> OnChangeHealth; // current HP, hp of parametr
    public event System.Action<int> TakenDamage;

    /// <summary>
    /// Health at zero on a living unit marks it dead and fires the death events once; any non-zero
    /// health on a dead unit brings it back and fires OnResurrection.
    /// </summary>
    private void OnCheckedDeath()
    {
        if(_healthPoints == 0)
        {
            if(isLived == true)
            {
                isLived = false;
                if(OnDeath != null) OnDeath(gameObject);
                if(GlobalOnDeath != null)
                {
                    // Setting HP directly does not touch lastDmgSource, so such a death reports
                    // whatever source the previous TakeDamage call recorded.
                    infoDeath.Killer = lastDmgSource;
                    GlobalOnDeath(infoDeath);
                }
            }
        }
        else if(isLived == false)
        {
            isLived = true;
            if(OnResurrection != null) OnResurrection();
         }
    }

    private int _healthPoints;
    public int HP
    {
        get { return _healthPoints; }
        set
        {
            OnHP(value);
            OnCheckedDeath();
        }
    }
    private void OnHP(int value)
    {
        // Clamps to 0..Health, so with Health 100 a value of 150 stores 100; the events fire only
        // when the stored value actually changes.
        if(value < 0) value = 0;
        else if(value > Health) value = Health;

        if(value != _healthPoints)
        {
            _healthPoints = value;
            if(OnChangeHealth != null) OnChangeHealth(_healthPoints, Health);
            if(CommonChange != null) CommonChange(this);
        }
    }

    private int _armorPoints;
    public int ARMOR
    {
        get { return _armorPoints; }
        set
        {
            OnArmor(value);
        }
    }
    private void OnArmor(int value)
    {
        if(value < 0) value = 0;
        else if(value > Armor) value = Armor;

        if(value != _armorPoints)
        {
            _armorPoints = value;
            if(OnChangeArmor != null) OnChangeArmor(_armorPoints, Armor);
            if(CommonChange != null) CommonChange(this);
        }
    }

    private void Awake()
    {
        Blood = transform.GetComponentInChildren<ParticleSystem>(true);
        if(Blood)
        {
            bloodGo = Blood.gameObject;
            bloodGo.SetActive(false);
        }
        infoDeath = new InfoAboutDeathUnit() {
            Victim = gameObject,
            Killer = null
        };
    }

    public void SetMaxHP()
    {
        HP = Health;
    }
    public void SetMaxARMOR()
    {
        ARMOR = Armor;
    }
    private void OnEnable()
    {
        if(Blood) bloodGo.SetActive(false);
    }

    public void Set_Health_Armor(int hp = -1, int armor = -1)
    {
        // A non-positive hp means full health, and the default armor of -1 clamps to zero.
        HP = (hp <= 0) ? Health : hp;
        ARMOR = armor;
    }

    public void TakeDamage(int dmg, bool ignoreArmor = false, GameObject dmgSource = null)
    {
        if(isInvulnerable || isLived == false) return;
        // Immortal units still go through the events, the death check and the blood effect, just
        // with zero damage.
        dmg = (Immortal) ? 0 : dmg;

        lastDmgSource = dmgSource;

        if(ignoreArmor)
        {
            OnHP(_healthPoints - dmg);
            if(TakenDamage != null) TakenDamage(dmg);
            OnCheckedDeath();
        }
        else
        {
            // Armor is read before it is reduced: with 30 armor and 50 damage, armor drops to 0
            // and health loses the remaining 20.
            int armor = _armorPoints;
            OnArmor(_armorPoints - dmg);

            if(dmg > armor)
            {
                OnHP(_healthPoints - (dmg - armor));
            }

            if(TakenDamage != null) TakenDamage(dmg);
            OnCheckedDeath();
        }

        if(Blood) bloodGo.SetActive(true);
    }

    public void TakeDamage(int dmg, bool ignoreArmor, Vector3 location)
    {
        TakeDamage(dmg, ignoreArmor, null);
        // This overload records no damage source, and the blood effect is moved to the hit point
        // after it has been switched on.
        if(Blood) Blood.transform.position = location;
    }
}
