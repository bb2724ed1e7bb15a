using UnityEngine;

/// <summary>
/// A tutorial on screen: its steps wait for the player's actions one by one.
/// </summary>
public class s_Tutorial : MonoBehaviour
{
    public static s_Tutorial instance = null;

    public TTutorialAction[] steps = new TTutorialAction[0];
    public int step = 0;

    void OnEnable()
    {
        instance = this;
    }

    /// <summary>
    /// The tutorial on screen goes on when its step waits for this action, and closes after its
    /// last step.
    /// </summary>
    public static void CheckForTutorialAction(TTutorialAction iAction)
    {
        s_Tutorial lTutorial = instance;
        if (lTutorial != null && lTutorial.gameObject.activeInHierarchy && lTutorial.step < lTutorial.steps.Length)
        {
            if (lTutorial.steps[lTutorial.step] == iAction)
            {
                lTutorial.step++;
                if (lTutorial.step >= lTutorial.steps.Length)
                    lTutorial.gameObject.SetActive(false);
            }
        }
    }
}
