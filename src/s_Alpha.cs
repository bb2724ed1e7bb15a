/*
 * Fades every sprite and TextMeshPro text under the object together by scaling each one's recorded
 * alpha by one shared factor. The first set of Alpha gathers the renderers, inactive ones
 * included, and records their alphas; later sets only rewrite alpha, keeping each colour's red,
 * green and blue.
 */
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
    // Each renderer's alpha from before it was first faded.
    private Dictionary<Component, float> baseAlphas = new Dictionary<Component, float>();

    public float Alpha
    {
        get { return alpha; }
        set
        {
            if (!initialized)
            {
                sprites = GetComponentsInChildren<SpriteRenderer>(true);
                texts = GetComponentsInChildren<TextMeshPro>(true);
                foreach (SpriteRenderer lSprite in sprites)
                    baseAlphas.TryAdd(lSprite, lSprite.color.a);
                foreach (TextMeshPro lText in texts)
                    baseAlphas.TryAdd(lText, lText.color.a);
                initialized = true;
            }

            alpha = value;
            foreach (SpriteRenderer lSprite in sprites)
            {
                Color lColor = lSprite.color;
                // A sprite that started at 0.8 shows 0.4 when Alpha is 0.5.
                lSprite.color = new Color(lColor.r, lColor.g, lColor.b, baseAlphas[lSprite] * alpha);
            }
            foreach (TextMeshPro lText in texts)
            {
                Color lColor = lText.color;
                lText.color = new Color(lColor.r, lColor.g, lColor.b, baseAlphas[lText] * alpha);
            }
        }
    }
}
