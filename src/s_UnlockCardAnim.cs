/*
 * An animation-event callback that ends a card's unlock animation: it clears the animating flag,
 * removes one lock level, redraws the card and notifies the tutorial.
 */
using UnityEngine;

public class s_UnlockCardAnim : MonoBehaviour
{
    public s_LevelCard parentCard = null;

    public void FinishAnim ()
    {
        parentCard.isAnimating = false;
        parentCard.cardInfo.locked--;
        parentCard.UpdateCard ();

        s_Tutorial.CheckForTutorialAction (TTutorialAction.WaitForCardUnlock);
    }
}
