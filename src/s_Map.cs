using UnityEngine;

public class s_Map : MonoBehaviour
{
    public static s_Map instance = null;

    // Off while a panel over it takes the input.
    public bool updateInput = true;

    void Awake()
    {
        instance = this;
    }
}
