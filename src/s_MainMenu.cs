using UnityEngine;

public class s_MainMenu : MonoBehaviour
{
    public static s_MainMenu instance = null;

    // Off while a panel over it takes the input.
    public bool updateInput = true;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        s_Awards.CheckForNewAwards(null);
    }
}
