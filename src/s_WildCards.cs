/*
 * Lays wild cards out in a fan of seven preset local slots, extrapolating past the last slot.
 * wildCards keeps the same order as the save data's wild card number list. CreateCard and
 * AddToDeck append to the end, RemoveCard deletes from both at the same index, GroupCardsLeft
 * closes gaps by re-slotting the cards, and SaveWildCardsToData rebuilds the save list from
 * scratch.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_WildCards : MonoBehaviour
{
    public bool isWildAnimationNow = false;

    /// <summary>
    /// Local offsets for slots 0 to 6. rotations below holds the matching z tilt for each slot,
    /// from 30 down to -30.
    /// </summary>
    private Vector3[] positions =
    {
        new Vector3( 0.29f,  -0.01f, 0f ),
        new Vector3( 0.47f,  -0.02f, -0.01f ),
        new Vector3( 0.64f,  -0.06f, -0.02f ),
        new Vector3( 0.8f,   -0.15f, -0.03f ),
        new Vector3( 0.95f,  -0.25f, -0.04f ),
        new Vector3( 1.08f,  -0.38f, -0.05f ),
        new Vector3( 1.19f,  -0.54f, -0.06f )
    };

    private Vector3[] rotations =
    {
        new Vector3( 0,  0, 30 ),
        new Vector3( 0,  0, 20 ),
        new Vector3( 0,  0, 10 ),
        new Vector3( 0,  0,  0 ),
        new Vector3( 0,  0, -10 ),
        new Vector3( 0,  0, -20 ),
        new Vector3( 0,  0, -30 )
    };

    private List<s_LevelCard> wildCards = new List<s_LevelCard>();


    public void CreateCard( TCardInfo iCardInfo, int iIndex )
    {
        Vector3 pos = GetPositionFor( iIndex );
        Vector3 rot = GetRotationFor( iIndex );
        s_Prefabs sPrefabs = s_Prefabs.instance;

        GameObject card = Instantiate( sPrefabs.pDeckCard, transform.position, Quaternion.identity );
        s_LevelCard lCard = card.GetComponent<s_LevelCard>();
        card.transform.parent = transform;
        card.transform.localPosition = pos;
        // y is forced to 90, while x and z come from the slot's rotation.
        card.transform.eulerAngles = new Vector3( rot.x, 90, rot.z );
        card.name = "wildCard";

        if(lCard!=null)
        {
            lCard.SaveCardTrStartPosLocal ();
            lCard.UpdateWildIndex( iIndex );
            lCard.AssignCardInfo( iCardInfo );
            lCard.RotateInstant( TCardStatus.WildInDeck, false );
            // Each new card animates out from slot 0 to its own slot.
            StartCoroutine( lCard.IStartWildAnim( positions[0], pos ) );
        }
        wildCards.Add( lCard );
    }

    /// <summary>
    /// Indices 0 to 6 read the table. Higher indices step past slot 6 by the gap between slots 5
    /// and 6, which is (0.11, -0.16, -0.01). Index 8 gives diffIndex 2, so the result is (1.41,
    /// -0.86, -0.08).
    /// </summary>
    private Vector3 GetPositionFor( int iIndex )
    {
        Vector3 result = new Vector3();

        if(iIndex<7)
        {
            result = positions[iIndex];
        }
        else
        {
            int diffIndex = iIndex-6;
            int lastIndex = positions.Length-1;
            Vector3 diff = positions[lastIndex] - positions[lastIndex-1];
            
            result = positions[lastIndex] + diff*diffIndex ; 
        }

        return result;
    }

    /// <summary>
    /// Same extrapolation as positions, with a step of -10 in z. Index 8 gives -30 - 20 = -50.
    /// </summary>
    private Vector3 GetRotationFor( int iIndex )
    {
        Vector3 result = new Vector3();
        
        if(iIndex<7)
        {
            result = rotations[iIndex];
        }
        else
        {
            int diffIndex = iIndex-6;
            int lastIndex = rotations.Length-1;
            Vector3 diff = rotations[lastIndex] - rotations[lastIndex-1];
            
            result = rotations[lastIndex] + diff*diffIndex ; 
        }
        
        return result;
    }

    public Vector3 GetLastPosition()
    {
        // The slot for the next card. Its local offset is added directly to the world position,
        // without applying this object's rotation or scale.
        return transform.position + GetPositionFor( wildCards.Count );
    }

    public Vector3 GetLastRotation()
    {
        return transform.eulerAngles + GetRotationFor( wildCards.Count );
    }

    public int GetLastIndex()
    {
        return wildCards.Count;
    }

    public void RemoveCard( s_LevelCard iLevCard )
    {
        // The card's place in the fan is its place in the save list; its sibling index is not, as
        // an undone board wild card is back under its group when it leaves the fan.
        int indx = wildCards.IndexOf( iLevCard );
        // The index is found before the card leaves wildCards, so both lists drop the same place.
        s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.RemoveAt( indx );
        wildCards.Remove( iLevCard );
    }

    public void AddToDeck( s_LevelCard iCard )
    {
        // The save list stores only card numbers, appended at the same end as wildCards so the two
        // orders match.
        s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Add( iCard.cardInfo.number );
        wildCards.Add( iCard );
    }

    /// <summary>
    /// After removals, renumbers the cards 0 to n-1 and animates each one into the slot for its new
    /// index.
    /// </summary>
    public void GroupCardsLeft()
    {
        int wildLeft = wildCards.Count;

        for(int i=0; i<wildLeft; i++)
        {
            wildCards[i].UpdateWildIndex( i );
            Vector3 p = GetPositionFor( i );
            Vector3 r = GetRotationFor( i );
            StartCoroutine( wildCards[i].IGroupWildAnim( p, r ) );
        }
    }

    public void SaveWildCardsToData()
    {
        int wildLeft = wildCards.Count;
        
        s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Clear();
        for(int i=0; i<wildLeft; i++)
        {
            s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Add( wildCards[i].cardInfo.number );
        }
    }
}
