/*
 * Moves a cursor object to the mouse in world space and tracks what the player is carrying: a key,
 * torch, fire, burning torch, water, scythe or asteroid. Pick hides the clicked board card, shows
 * the matching held sprite at the card icon's pose, and keeps the card in savedCard. A torch and a
 * fire picked one after the other combine into a burning torch that holds both cards. The Release
 * methods finish a carry: they reset the player's move timer, take the saved card off the board
 * and recalculate what is clickable. UnPick hides every held sprite and can optionally put the
 * saved cards back.
 */
using UnityEngine;

public class s_Cursor : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start. Until then the static helpers see no instance and return None or do
    /// nothing.
    /// </summary>
    public static s_Cursor instance = null;
    public Transform tr = null;
    public GameObject cursorObj = null;
    public GameObject pickedObjects = null;
    public Transform pickedKeyTr = null;
    public Transform pickedTorchTr = null;
    public Transform pickedFireTr = null;
    public Transform pickedBurningTorch = null;
    public Transform pickedAsteroid = null;
    public Transform pickedWaterTr = null;
    public Transform pickedScytheTr = null;
    /// <summary>
    /// What the cursor holds now. Pick only takes a single item while this is None.
    /// </summary>
    public TPickedObject picked = TPickedObject.None;
    /// <summary>
    /// The board card taken by the last Pick. It is hidden, not destroyed, so Release or UnPick can
    /// finish or undo the move.
    /// </summary>
    public s_LevelCard savedCard = null;
    /// <summary>
    /// Holds the first card of a torch and fire pair once they are combined. While it is non-null,
    /// no further combining happens.
    /// </summary>
    public s_LevelCard savedCard_additional = null;

    /// <summary>
    /// ScreenToWorldPoint returns a Vector3. Storing it in a Vector2 drops z, so UpdatePosition
    /// places the cursor at z = 0.
    /// </summary>
    private Vector2 mPos = new Vector2 ();

    public static void SetPickedObjectsVisibility ( bool value )
    {
        if (instance != null && instance.pickedObjects != null)
        {
            instance.pickedObjects.SetActive (value);
        }
    }

    public static TPickedObject GetPickedObjectStatus ()
    {
        TPickedObject status = TPickedObject.None;

        if (instance != null)
        {
            status = instance.picked;
        }

        return status;
    }

	void Start () 
	{
        instance = this;
        // Initial visibility comes from the saved cursor setting.
        SetVisible( s_SaveData.cursor );
	}

    public void UpdatePosition (Vector3 v)
    {
        tr.position = v;
    }

    public void SetVisible (bool value)
    {
        cursorObj.SetActive (value);
    }

	void Update () 
	{
        mPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
        UpdatePosition (mPos);
	}

    // ===========================================
    public void PickBonus(int iKind)
    {
        // pick bonuses :)

        // asteroids need to be picked
        if(iKind==3 && picked==TPickedObject.None)
        {
            // Only kind 3 does anything, and only with empty hands. Any other call leaves the
            // state unchanged.
            pickedAsteroid.gameObject.SetActive( true );
            picked = TPickedObject.Asteroid;
        }
    }

    /// <summary>
    /// The branch order matters. The combine test comes before the plain torch and fire branches,
    /// because those require empty hands and would otherwise ignore a torch clicked while holding
    /// fire.
    /// </summary>
    public void Pick ( s_LevelCard iCard )
    {
        if (iCard.cardInfo.kind == TCardKind.Key)
        {//pick key

            // A key click with something already held is ignored, although HideCursor at the end
            // still runs.
            if (picked == TPickedObject.None)
            {
                s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_pickKey );
                savedCard = iCard;

                pickedKeyTr.gameObject.SetActive (true);
                Transform cTr = iCard.iconRend.transform;
                // The held sprite starts at the icon's position and rotation, so it appears to
                // lift off the card.
                pickedKeyTr.position = cTr.position;
                pickedKeyTr.rotation = cTr.rotation;

                picked = TPickedObject.Key;
                iCard.gameObject.SetActive( false );
            }
        }
        else if( isConnectingTorchAndFire(iCard) )
        {//cursor bicycle
            s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_moveBurnedTorch );		
            // Holding fire and clicking a torch moves the fire to savedCard_additional and the
            // torch to savedCard, so both cards are carried together.
            savedCard_additional = savedCard;
            savedCard = iCard;
            pickedBurningTorch.gameObject.SetActive( true );
            // The cursor light starts pulsing while the burning torch is carried.
            s_CursorLight.instance.BurnedLight( true );
            
            Transform cTr = iCard.iconRend.transform;
            pickedBurningTorch.position = cTr.position;
            pickedBurningTorch.rotation = cTr.rotation;
            
            picked = TPickedObject.BurningTorch;
            iCard.gameObject.SetActive( false );
            // The single torch and fire sprites give way to the one burning torch sprite.
            pickedTorchTr.gameObject.SetActive( false );
            pickedFireTr.gameObject.SetActive( false );
        }
        else if (iCard.cardInfo.kind == TCardKind.Torch)
        {//pick torch
            
            if (picked == TPickedObject.None)
            {
                s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_pickTorch );
                savedCard = iCard;
                
                pickedTorchTr.gameObject.SetActive (true);
                Transform cTr = iCard.iconRend.transform;
                pickedTorchTr.position = cTr.position;
                pickedTorchTr.rotation = cTr.rotation;
                
                picked = TPickedObject.Torch;
                iCard.gameObject.SetActive( false );
            }
        }
        else if (iCard.cardInfo.kind == TCardKind.Fire)
        {//pick fire
            
            if (picked == TPickedObject.None)
            {
                s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_pickFire );
                savedCard = iCard;
                
                pickedFireTr.gameObject.SetActive (true);
                Transform cTr = iCard.iconRend.transform;
                pickedFireTr.position = cTr.position;
                pickedFireTr.rotation = cTr.rotation;
                
                picked = TPickedObject.Fire;
                iCard.gameObject.SetActive( false );
            }
        }
        else if (iCard.cardInfo.kind == TCardKind.Water)
        {//pick water
            
            if (picked == TPickedObject.None)
            {
                s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_pickWater );
                savedCard = iCard;
                
                pickedWaterTr.gameObject.SetActive (true);
                Transform cTr = iCard.iconRend.transform;
                // Water and scythe copy only the icon's position, not its rotation.
                pickedWaterTr.position = cTr.position;
                
                picked = TPickedObject.Water;
                iCard.gameObject.SetActive( false );
            }
        }
        else if (iCard.cardInfo.kind == TCardKind.Scythe)
        {//pick scythe
            
            if (picked == TPickedObject.None)
            {
                s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_card_pickScythe );
                savedCard = iCard;
                
                pickedScytheTr.gameObject.SetActive (true);
                Transform cTr = iCard.iconRend.transform;
                pickedScytheTr.position = cTr.position;
                
                picked = TPickedObject.Scythe;
                iCard.gameObject.SetActive( false );
            }
        }
        
        // Runs after every Pick, including ignored clicks.
        s_Common.HideCursor();
    }

    /// <summary>
    /// True only when exactly one card is held and the clicked card is the other half of a torch
    /// and fire pair. Holding a torch and clicking fire gives true; holding a torch and clicking
    /// another torch gives false.
    /// </summary>
    private bool isConnectingTorchAndFire(s_LevelCard iCard)
    {
        // A burning torch already holds both cards of its pair.
        if(savedCard!=null && savedCard_additional==null)
        {
            if(iCard.cardInfo.kind==TCardKind.Torch && savedCard.cardInfo.kind==TCardKind.Fire)
                return true;
            if(iCard.cardInfo.kind==TCardKind.Fire && savedCard.cardInfo.kind==TCardKind.Torch)
                return true;
        }
        return false;
    }

    // отпускаем key
    public void ReleasePickedKey()
    {
        // Each release resets the player's move timer to the move time constant.
        s_Player.time = s_Const.moveTime;
        
        if(savedCard!=null)
        {
            savedCard.iconRend.gameObject.SetActive( true );
        }
        // picked is left as Key, and the held sprite is not hidden here; UnPick does that.
        picked = TPickedObject.Key;
        savedCard.gameObject.SetActive( false );
        // The released card is marked DeckOpened and stays inactive.
        savedCard.status = TCardStatus.DeckOpened;
        savedCard = null;
        
        // The board changed, so clickable objects are recalculated.
        s_Level.instance.RecalculateClickableObjects( false );
    }

    // отпускаем soon-burning torch+fire
    public void ReleaseBurningTorch()
    {
        s_Player.time = s_Const.moveTime;

        s_Audio.instance.StopSfx( s_Audio.instance.sfx.sfx_card_moveBurnedTorch );
        // The undo entry is recorded while both cards are still saved and before their statuses
        // change below, so it captures the state to return to. savedCard (the second card picked)
        // is the entry's card, and the first card is its partner.
        s_Game.instance.sUndo.Add( savedCard, savedCard_additional, false );

        if(savedCard!=null)
        {
            savedCard.iconRend.gameObject.SetActive( true );
            savedCard.gameObject.SetActive( false );
            savedCard.status = TCardStatus.DeckOpened;
        }

        if(savedCard_additional!=null)
        {
            savedCard_additional.iconRend.gameObject.SetActive( true );
            savedCard_additional.gameObject.SetActive( false );
            savedCard_additional.status = TCardStatus.DeckOpened;
        }

        savedCard = null;
        savedCard_additional = null;
        
        s_Level.instance.RecalculateClickableObjects( false );

        // The pulse stops once the pair is released. picked is not reset here.
        s_CursorLight.instance.BurnedLight( false );
    }


    // отпускаем water
    public void ReleasePickedWater()
    {
        s_Player.time = s_Const.moveTime;
        
        if(savedCard!=null)
        {
            savedCard.iconRend.gameObject.SetActive( true );
        }
        // As with the key, picked keeps the item kind after release.
        picked = TPickedObject.Water;
        savedCard.gameObject.SetActive( false );
        savedCard.status = TCardStatus.DeckOpened;
        savedCard = null;
        
        s_Level.instance.RecalculateClickableObjects( false );
    }

    // отпускаем scythe
    public void ReleasePickedScythe()
    {
        s_Player.time = s_Const.moveTime;
        
        if(savedCard!=null)
        {
            savedCard.iconRend.gameObject.SetActive( true );
        }
        picked = TPickedObject.Scythe;
        // The scythe card is removed with InstantKill instead of being marked DeckOpened.
        savedCard.InstantKill();
        savedCard = null;
        
        s_Level.instance.RecalculateClickableObjects( false );
    }

    /// <summary>
    /// restoreSaved true returns the saved cards to the board as Opened and active. False just
    /// forgets them, leaving them hidden.
    /// </summary>
    public void UnPick(bool restoreSaved)
    {
        // Stops the burning-torch sound even when no torch was carried.
        s_Audio.instance.StopSfx( s_Audio.instance.sfx.sfx_card_moveBurnedTorch );

        pickedKeyTr.gameObject.SetActive (false);
        pickedTorchTr.gameObject.SetActive (false);
        pickedFireTr.gameObject.SetActive (false);
        pickedBurningTorch.gameObject.SetActive (false);
        pickedAsteroid.gameObject.SetActive (false);
        pickedWaterTr.gameObject.SetActive (false);
        pickedScytheTr.gameObject.SetActive (false);
        // Restores the cursor look chosen in the save data.
        s_Common.ChangeCursor( s_SaveData.cursor );
        s_CursorLight.instance.BurnedLight( false );
        picked = TPickedObject.None;

        if (savedCard != null)
        {
            if(restoreSaved)
            {
                savedCard.status = TCardStatus.Opened;
                savedCard.gameObject.SetActive( true );
                // Recalculated once per restored card, so twice for a torch and fire pair.
                s_Level.instance.RecalculateClickableObjects( false );
            }
            savedCard = null;
        }

        if (savedCard_additional != null)
        {
            if(restoreSaved)
            {
                savedCard_additional.status = TCardStatus.Opened;
                savedCard_additional.gameObject.SetActive( true );
                s_Level.instance.RecalculateClickableObjects( false );
            }
            savedCard_additional = null;
        }
    }
}
