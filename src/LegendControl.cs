/*
 * Slides a legend panel between two anchored positions, x = 131 (state 0) and x = -131 (state 1),
 * both at y = -80. SetPanel flips the state, swaps the button sprite and starts the move, and
 * Update then steps the panel toward the target and snaps it there. OnEnable resets the panel to
 * state 0 every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendControl : MonoBehaviour {

    /// <summary>
    /// Indexed by the panel state, so it needs exactly the two entries for states 0 and 1.
    /// </summary>
    private Vector3[] positions = new Vector3[] { new Vector3(131,-80,0f), new Vector3(-131, -80, 0f) };

    private Button WrapButton;
    private int currenPanelState;    
    private float speed = 20;
    private bool isMove;

    public Sprite[] LegendButtonSprites;
    public RectTransform currentRect;
    
    void Awake()
    {
        // Without a Button on this object the panel cannot be toggled, so it is hidden instead.
        WrapButton = GetComponent<Button>();
        if (WrapButton != null)
        {
            WrapButton.onClick.AddListener(SetPanel);
        }
        else
        {
            currentRect.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        DisablePanel();
    }

    private void OnDisable()
    {
       
    }

    void Update ()
    {
        // The panel moves a fixed 20 units per frame, not scaled by frame time. Once it passes the
        // target x, it snaps to the exact position, so any overshoot is removed.
        if (isMove)
        {
            if(currenPanelState == 1)
            {
                currentRect.Translate(-speed,0,0);
                if(currentRect.anchoredPosition.x <= positions[currenPanelState].x)
                {
                    currentRect.anchoredPosition = positions[currenPanelState];
                    isMove = false;
                }
            }
            else
            {
                currentRect.Translate(speed, 0, 0);
                if (currentRect.anchoredPosition.x >= positions[currenPanelState].x)
                {
                    currentRect.anchoredPosition = positions[currenPanelState];
                    isMove = false;
                }
            }
        }
    }

    public void SetPanel()
    {
        currenPanelState = currenPanelState == 0 ? 1 : 0;
        // LegendButtonSprites is indexed by the new state, so it needs at least two sprites.
        WrapButton.image.sprite = LegendButtonSprites[currenPanelState];
        isMove = true;
    }

    public void DisablePanel()
    {
        currentRect.anchoredPosition = positions[0];
        currenPanelState = 0;
        if (WrapButton != null)
        {
            // The null check lets DisablePanel run when Awake found no Button.
            WrapButton.image.sprite = LegendButtonSprites[currenPanelState];
        }
        isMove = false;
    }    
}
