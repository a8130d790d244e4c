/*
 * Shows a bar for the Healther on this object: each OnChangeHealth sets Value to current/max,
 * clamped to 0..1, which resizes and recolors Foreground. LateUpdate keeps GO at Target plus the
 * offset from GO's parent that Init recorded, unless StaticSlider is set.
 */
using UnityEngine;

public class SliderForUnit : MonoBehaviour
{
    public Transform Background;
    public Transform Foreground;
    public Transform Target;
    public Transform GO;
    public bool StaticSlider;

    private float halfSizeSlider;
    private float scaleSlider;
    private SpriteRenderer SR;
    private Vector3 defaultPos, defPosForBack;
    private bool isInit;

    private Healther healther;
    
    /// <summary>
    /// Moves GO up to Target's parent; Disable puts it back under Target.
    /// </summary>
    public void Active()
    {
        GO.parent = Target.parent;
    }

    public void Disable()
    {
        GO.parent = Target;
    }

    private void Awake()
    {
        Init();
        healther = GetComponent<Healther>();
        healther.OnChangeHealth += ChangeValue;
    }

    private void ChangeValue(int current, int max)
    {
        Value = (float) current/max;
    }

    private float val = 1f;
    public float Value
    {
        get { return val; }
		set
		{
			if (value >= 0)
			{
				if (value > 1f)
					val = 1f;
				else
					val = value;
			}
			else
				val = 0f;
			ChangeSlider();
		}
    }

    public void Init()
    {
        defaultPos = GO.position - GO.parent.position;
        SR = Foreground.GetComponent<SpriteRenderer>();
        halfSizeSlider = SR.sprite.bounds.size.x / 2f;
        scaleSlider = Foreground.localScale.x;
        defPosForBack = Foreground.localPosition;
        isInit = true;
    }

    void LateUpdate()
    {
        if(StaticSlider)
            return;
        if (Target != null) 
        {
            GO.position = Target.position + defaultPos;
        }
    }

    private void ChangeSlider()
    {
        if(!isInit)
            Init();

        // Shifts Foreground left by half the sprite width times the missing fraction and scales it
        // by val, so with a Foreground scale of 1 the left edge stays fixed: half width 1 and val
        // 0.5 give x -0.5 and scale 0.5.
        var temp = -halfSizeSlider * (1f - val);
        defPosForBack.x = temp;
        Foreground.localPosition = defPosForBack;

        temp = scaleSlider * val;
        Foreground.localScale = new Vector3(temp, 1f, 1f);

        if (val > 0.66f)
            SR.color = Color.green;
        else if (val > 0.33f)
            SR.color = Color.yellow;
        else
            SR.color = Color.red;
    }
}
