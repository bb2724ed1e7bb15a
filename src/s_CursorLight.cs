using UnityEngine;

public class s_CursorLight : MonoBehaviour
{
    public static s_CursorLight instance = null;

    public Transform tr = null;
    public Vector2 min;
    public Vector2 max;

    private float defaultIntensity;
    private Light light;
    private Vector2 v = new Vector2 (0, 0);

    private bool isBurned = false;
    private float lightCounter = 0;
    
    void Start ()
    {
        instance = this;
        light = GetComponent<Light>();
        defaultIntensity = light.intensity;
    }

    void Update ()
    {
        // Clamps the light to the min..max box so it stays over the board.
        v = Camera.main.ScreenToWorldPoint (Input.mousePosition);

        if (v.x > max.x)
        {
            v.x = max.x;
        }
        else if (v.x < min.x)
        {
            v.x = min.x;
        }

        if (v.y > max.y)
        {
            v.y = max.y;
        }
        else if (v.y < min.y)
        {
            v.y = min.y;
        }

        tr.position = new Vector3 (v.x, v.y, tr.position.z);

        if(isBurned)
        {
            // The counter wraps at about pi, so sin stays between 0 and 1. The intensity then
            // flickers between default+1.5 and default+1.83, about 3.7 times a second.
            lightCounter += Time.deltaTime*11.5f;
            
            if(lightCounter >= 3.14f)
            {
                lightCounter = 0;
            }
            
            float sinValue = Mathf.Sin( lightCounter );
            light.intensity = defaultIntensity + 1.5f + sinValue*0.33f;
        }
    }

    /// <summary>
    /// Resets the intensity whether the light is switched on or off, so flicker always starts from
    /// the base value.
    /// </summary>
    public void BurnedLight(bool iValue)
    {
        isBurned = iValue;
        lightCounter = 0;
        light.intensity = defaultIntensity;
    }
}
