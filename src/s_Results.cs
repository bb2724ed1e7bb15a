using UnityEngine;

/// <summary>
/// The results panel with the stars that the level gave.
/// </summary>
public class s_Results : MonoBehaviour
{
    public int stars = 0;
    public GameObject[] starObjs = new GameObject[0];

    public void Open(int iStars)
    {
        stars = iStars;
        gameObject.SetActive(true);
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_results_open);

        int lCount = starObjs.Length;
        for (int i = 0; i < lCount; i++)
        {
            starObjs[i].SetActive(i < iStars);
        }
    }
}
