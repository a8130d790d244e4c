/*
 * Shows one task: its description, a completion mark, and text greyed out once the task is
 * complete. Its position can be set by either overload.
 */
using UnityEngine;
using UnityEngine.UI;

public class TasksView : MonoBehaviour
{
    public Text DescriptionText;
    public Image CompleteImage;
    public Image TaskIcon;

    RectTransform rect;

    public TasksModel model;    

    public void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    public void SetModel(TasksModel __model)
    {
        model = __model;

        CompleteImage.gameObject.SetActive(model.isComplete);
        DescriptionText.text = model.Description;
        DescriptionText.color = (model.isComplete) ? Color.gray : Color.black;
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void SetPosition(Vector2 pos)
    {
        // The RectTransform is fetched lazily because this may be called before Awake has run.
        if (rect == null) rect = GetComponent<RectTransform>();
        rect.anchoredPosition = pos;
    }

    public void SetPosition(float pos)
    {
        if (rect == null) rect = GetComponent<RectTransform>();
        // Moves only horizontally and keeps the current y.
        rect.anchoredPosition = new Vector2(pos, rect.anchoredPosition.y);
    }
}
