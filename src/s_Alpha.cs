using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Fades the sprites and texts under it together, each from the alpha it had when first faded.
/// </summary>
public class s_Alpha : MonoBehaviour
{
    public bool initialized = false;

    private float alpha = 1f;
    private SpriteRenderer[] sprites;
    private TextMeshPro[] texts;
    private List<float> baseAlphas = new List<float>();

    public float Alpha
    {
        get { return alpha; }
        set
        {
            if (!initialized)
            {
                sprites = GetComponentsInChildren<SpriteRenderer>(true);
                texts = GetComponentsInChildren<TextMeshPro>(true);
                baseAlphas.Clear();
                foreach (SpriteRenderer lSprite in sprites)
                    baseAlphas.Add(lSprite.color.a);
                foreach (TextMeshPro lText in texts)
                    baseAlphas.Add(lText.color.a);
                initialized = true;
            }

            alpha = value;
            int lIndex = 0;
            foreach (SpriteRenderer lSprite in sprites)
            {
                Color lColor = lSprite.color;
                lSprite.color = new Color(lColor.r, lColor.g, lColor.b, baseAlphas[lIndex++] * alpha);
            }
            foreach (TextMeshPro lText in texts)
            {
                Color lColor = lText.color;
                lText.color = new Color(lColor.r, lColor.g, lColor.b, baseAlphas[lIndex++] * alpha);
            }
        }
    }
}
