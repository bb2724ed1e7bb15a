using TMPro;

/// <summary>
/// A text of the menus.
/// </summary>
public class s_Caption : TextMeshPro
{
    public void AssignText(string iText)
    {
        text = iText;
    }
}
