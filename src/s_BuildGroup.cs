/*
 * Treats its buttons as an ordered build sequence and skips null entries. It reports the cheapest
 * unbuilt price, whether every button is built, and the index of the first unbuilt one.
 */
using UnityEngine;

/// <summary>
/// Class that controls building group with it's buttons.
/// </summary>
public class s_BuildGroup: MonoBehaviour
{
    public s_BuildButton[] buttons;

    public void SaveGroup() {

    }

    public int GetLowestBuildingPrice() {
        // Returns 99999 when no unbuilt button remains.
        int value = 99999;

        for (int count = buttons.Length, i = 0; i < count; i++) {
            // Null entries (killed buttons) are skipped, as in the other methods here.
            if (buttons[i] != null && !buttons[i].completed) {
                int cVal = buttons[i].price;
                if (cVal < value) {
                    value = cVal;
                }
            }
        }

        return value;
    }

    public bool IsCompleted()
    {
        // An empty or all-null array counts as completed.
        bool result = true;

        for (int count = buttons.Length, i = 0; i < count; i++) {
            if (buttons[i] != null) {
                if (!buttons[i].completed) {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

    public int GetActualIndex()
    {
        int maxIndx = buttons.Length;
        // buttons.Length is returned when all buttons are built, for example 3 for three completed
        // buttons.
        int actualIndex = maxIndx;

        for (int i = 0; i < maxIndx; i++) {
            if (buttons[i] != null) {
                if (!buttons[i].completed) {
                    actualIndex = i;
                    break;
                }
            }
        }

        return actualIndex;
    }
}
