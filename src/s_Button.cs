using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A button of the menus: a box of size around its position that knows when the mouse is over it;
/// a click on it, while it is not disabled, calls what the scene wired to onClick.
/// </summary>
public class s_Button : MonoBehaviour
{
    public s_Caption caption;
    public Vector2 size = new Vector2(1f, 0.5f);
    public bool isOver = false;
    public UnityEvent onClick = new UnityEvent();

    public bool Disabled { get; set; }

    public void Update()
    {
        bool lOver = Contains(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (lOver && !isOver)
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_over);
        isOver = lOver;
        if (lOver && !Disabled && Input.GetButtonDown("Fire1"))
            onClick.Invoke();
    }

    public bool Contains(Vector2 iPosition)
    {
        Vector3 lCenter = transform.position;
        return (Mathf.Abs(iPosition.x - lCenter.x) <= size.x / 2f) && (Mathf.Abs(iPosition.y - lCenter.y) <= size.y / 2f);
    }

    /// <summary>
    /// True when the mouse is over an active button under iRoot.
    /// </summary>
    public static bool UpdateCursor(Vector2 iMousePos, GameObject iRoot)
    {
        foreach (s_Button lButton in iRoot.GetComponentsInChildren<s_Button>())
        {
            if (lButton.gameObject.activeInHierarchy && lButton.Contains(iMousePos))
                return true;
        }
        return false;
    }

    public void AssignTextData(string iText)
    {
        caption.AssignText(iText);
    }
}
