using System.Collections;
using UnityEngine;

/// <summary>
/// A building of the building screen: its object, the preview that a hover shows, and the parts
/// (s_BuildingFadeObject) that stand once it is completed.
/// </summary>
public class s_Building : MonoBehaviour
{
    public GameObject previewObj;
    public bool hideOriginalObjOnPreview = false;
    public GameObject buildingObj;
    public GameObject[] hideObjectsOnPreview;

    // Fade-ins per second.
    public float fadeSpeed = 1f;

    private bool completed = false;

    public bool Completed
    {
        get { return completed; }
        set
        {
            completed = value;
            foreach (s_BuildingFadeObject lPart in buildingObj.GetComponentsInChildren<s_BuildingFadeObject>(true))
                lPart.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Shows the finished building; the parts whose flag says so fade in.
    /// </summary>
    public void Build()
    {
        Completed = true;
        foreach (s_BuildingFadeObject lPart in buildingObj.GetComponentsInChildren<s_BuildingFadeObject>(true))
        {
            if (lPart.doFadeAnimation)
                StartCoroutine(IFadeIn(lPart));
        }
    }

    private IEnumerator IFadeIn(s_BuildingFadeObject iPart)
    {
        s_Alpha lAlpha = iPart.GetComponent<s_Alpha>();
        if (lAlpha == null)
            lAlpha = iPart.gameObject.AddComponent<s_Alpha>();

        float t = 0f;
        while (t < 1f)
        {
            lAlpha.Alpha = t;
            t += Time.deltaTime * fadeSpeed;
            yield return null;
        }
        lAlpha.Alpha = 1f;
    }
}
