/*
 * Keeps three floats that stored level and card data use in place of a Vector3, and gives them
 * back as a Vector3.
 */
using UnityEngine;

/// <summary>
/// A Vector3 that BinaryFormatter can store.
/// </summary>
[System.Serializable]
public class s_vectorData
{
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// Leaves all three at 0; s_cardData uses the other constructor for a scale of 1, 1, 1.
    /// </summary>
    public s_vectorData()
    {
    }

    public s_vectorData(float iX, float iY, float iZ)
    {
        x = iX;
        y = iY;
        z = iZ;
    }

    public Vector3 vector
    {
        // Vector3 is a struct, so changing the result leaves x, y and z unchanged.
        get { return new Vector3(x, y, z); }
    }
}
