using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A card of the level screen: on the board, in the deck, on the open pile or in the wild fan.
/// Its coroutines move it over time and end where their caller says; isAnimating is true while
/// one of them runs.
/// </summary>
public class s_LevelCard : s_Card
{
    public TCardInfo cardInfo;
    public TCardStatus status = TCardStatus.Closed;
    public bool Clickable = false;

    public int groupIndex = 0;
    // index counts down from the top of the group, indexInGroup up from its bottom.
    public int index = 0;
    public int indexInGroup = 0;
    public int wildIndex = 0;

    public int money = 0;
    public int mana = 0;
    public int z = 0;

    public List<s_LevelCard> blockLinks = new List<s_LevelCard>();

    public bool fixedCard = false;
    public bool forceRotated = false;

    public bool isAnimating = false;
    public bool isRotating = false;
    public bool isTurnedOver = false;

    public SpriteRenderer iconRend;
    public SpriteRenderer freezedRend_front;
    public SpriteRenderer freezedRend_back;
    public SpriteRenderer webRend;
    public GameObject lockedObj;
    public GameObject burnedObj;
    public GameObject rootsObj;
    public GameObject wallObj;
    public GameObject armorObj;
    public GameObject manaObj;
    public GameObject moneyObj;

    // Seconds that one move of a card takes.
    public float moveTime = 0.3f;

    private Vector3 startPos;
    private Vector3 startPosLocal;

    /// <summary>
    /// Takes the kind, and the number and suit unless this is a fixed card, which keeps its own.
    /// The obstacles on the card stay as they are.
    /// </summary>
    public void AssignCardInfo(TCardInfo iCardInfo)
    {
        if (!fixedCard)
        {
            cardInfo.number = iCardInfo.number;
            cardInfo.suit = iCardInfo.suit;
        }
        cardInfo.kind = iCardInfo.kind;
        UpdateCard();
    }

    /// <summary>
    /// Items carry no number: a card takes one from the pool unless it is fixed or an item.
    /// </summary>
    public bool ForNumberGeneration()
    {
        return !fixedCard && !isItem();
    }

    private bool isItem()
    {
        switch (cardInfo.kind)
        {
            case TCardKind.Torch:
            case TCardKind.Key:
            case TCardKind.Wild:
            case TCardKind.Fire:
            case TCardKind.Hummer:
            case TCardKind.Water:
            case TCardKind.Scythe:
                return true;
        }
        return false;
    }

    public void CreateResources()
    {
        manaObj.SetActive(mana > 0);
        moneyObj.SetActive(money > 0);
    }

    public void SaveStartPos()
    {
        startPos = transform.position;
    }

    public void SaveCardTrStartPosLocal()
    {
        startPosLocal = transform.localPosition;
    }

    /// <summary>
    /// Shows a board card as its status says: a closed card face down, an opened one face up.
    /// </summary>
    public void InitializeLevelCard()
    {
        isTurnedOver = false;
        RotateInstant(status, status == TCardStatus.Closed);
        UpdateCard();
    }

    public void UpdateZ(int iZ)
    {
        z = iZ;
        Vector3 lPos = transform.localPosition;
        transform.localPosition = new Vector3(lPos.x, lPos.y, -iZ * 0.01f);
    }

    public override void UpdateCard()
    {
        freezedRend_front.gameObject.SetActive(cardInfo.freezed);
        freezedRend_back.gameObject.SetActive(cardInfo.freezed);
        webRend.gameObject.SetActive(cardInfo.wrapped);
        lockedObj.SetActive(cardInfo.locked > 0);
        burnedObj.SetActive(cardInfo.burned);
        rootsObj.SetActive(cardInfo.rooted > 0);
        wallObj.SetActive(cardInfo.wall > 0);
        armorObj.SetActive(isArmored());
        iconRend.gameObject.SetActive(isItem());
    }

    /// <summary>
    /// On the board, free and face up; with iIgnoreObstacles false, also held by no lock, burn,
    /// block, wall, web, roots or armor.
    /// </summary>
    public bool isAvaliable(bool iIgnoreObstacles)
    {
        if (!gameObject.activeSelf || (status != TCardStatus.Opened) || !Clickable)
            return false;
        if (iIgnoreObstacles)
            return true;
        return (cardInfo.locked <= 0) && !cardInfo.burned && !isBlocked() && (cardInfo.wall <= 0)
            && !cardInfo.wrapped && (cardInfo.rooted <= 0) && !isArmored();
    }

    public bool isArmored()
    {
        return cardInfo.armor.suits != 0;
    }

    public bool isBlocked()
    {
        return cardInfo.blocked > 0;
    }

    public void UnBlock()
    {
        if (cardInfo.blocked > 0)
        {
            cardInfo.blocked--;
            UpdateCard();
        }
    }

    public void FreeArmor(int iSuit)
    {
        int lSuit = 1 << iSuit;
        if ((cardInfo.armor.suits & lSuit) != 0)
        {
            cardInfo.armor.suits &= ~lSuit;
            s_Audio.instance.PlaySfx(isArmored() ? s_Audio.instance.sfx.sfx_armor_suiteExp : s_Audio.instance.sfx.sfx_armor_explosion);
            UpdateCard();
        }
    }

    public void UnwrapWeb()
    {
        if (cardInfo.wrapped)
        {
            cardInfo.wrapped = false;
            webRend.color = new Color(1f, 1f, 1f, 0f);
            UpdateCard();
        }
    }

    /// <summary>
    /// Takes one root off; a card whose last root goes counts as unrooted in the profile.
    /// </summary>
    public void UnrootCard()
    {
        if (cardInfo.rooted > 0)
        {
            cardInfo.rooted--;
            if (cardInfo.rooted == 0)
                s_Player.saveData.data[s_Player.saveData.difficulty].cardsUnrooted++;
            UpdateCard();
        }
    }

    /// <summary>
    /// Takes the card off the board and destroys it outright.
    /// </summary>
    public void InstantKill()
    {
        s_Level.instance.RemoveFromGroups(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Moves the deck's next card onto the open pile, face up.
    /// </summary>
    public void OpenFromDeckInstant()
    {
        s_Deck lDeck = s_Game.instance.sDeck;
        lDeck.deckCards.Remove(this);
        lDeck.topCards.Add(this);
        transform.localPosition = lDeck.topOffset;
        RotateInstant(TCardStatus.DeckOpened, false);
        lDeck.SortTopDeck();
    }

    /// <summary>
    /// Sets the status and turns the card face down (iClosed) or face up at once.
    /// </summary>
    public void RotateInstant(TCardStatus iStatus, bool iClosed)
    {
        status = iStatus;
        Vector3 lAngles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(lAngles.x, iClosed ? 180f : 0f, lAngles.z);
    }

    public void UpdateWildIndex(int iIndex)
    {
        wildIndex = iIndex;
        UpdateZ(200 + iIndex);
    }

    // Moves the card's world position (or its local one) from iFrom to iTo over moveTime.
    private IEnumerator IMove(Vector3 iFrom, Vector3 iTo, bool iLocal)
    {
        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime / moveTime);
            Vector3 lPos = Vector3.Lerp(iFrom, iTo, t);
            if (iLocal)
                transform.localPosition = lPos;
            else
                transform.position = lPos;
            yield return null;
        }
    }

    /// <summary>
    /// Deals the card in: after iDelay it flies from iFrom to where SaveStartPos found it.
    /// </summary>
    public IEnumerator IStartAnimation(float iDelay, Vector3 iFrom)
    {
        isAnimating = true;
        Vector3 lTarget = startPos;
        transform.position = iFrom;
        if (iDelay > 0f)
            yield return new WaitForSeconds(iDelay);
        yield return IMove(iFrom, lTarget, false);
        isAnimating = false;
    }

    /// <summary>
    /// Turns a free closed card face up over time.
    /// </summary>
    public IEnumerator IOpen()
    {
        isRotating = true;
        status = TCardStatus.Opened;
        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime / moveTime);
            Vector3 lAngles = transform.eulerAngles;
            transform.eulerAngles = new Vector3(lAngles.x, 180f * (1f - t), lAngles.z);
            yield return null;
        }
        isRotating = false;
    }

    /// <summary>
    /// The hint that a move was missed: the card jumps up and back.
    /// </summary>
    public IEnumerator ISkipedAnim(bool iSound)
    {
        isAnimating = true;
        if (iSound)
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_skipedMove);
        Vector3 lPos = transform.position;
        Vector3 lUp = lPos + new Vector3(0f, 0.1f, 0f);
        yield return IMove(lPos, lUp, false);
        yield return IMove(lUp, lPos, false);
        isAnimating = false;
    }

    /// <summary>
    /// At the level's end: after iDelay the card flies up off the screen and hides.
    /// </summary>
    public IEnumerator IFinishAnim(float iDelay)
    {
        isAnimating = true;
        if (iDelay > 0f)
            yield return new WaitForSeconds(iDelay);
        yield return IMove(startPos, startPos + new Vector3(0f, 10f, 0f), false);
        gameObject.SetActive(false);
        isAnimating = false;
    }

    /// <summary>
    /// The web grows over the card.
    /// </summary>
    public IEnumerator IWrap()
    {
        isAnimating = true;
        webRend.gameObject.SetActive(true);
        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime / moveTime);
            webRend.color = new Color(1f, 1f, 1f, t);
            yield return null;
        }
        isAnimating = false;
    }

    /// <summary>
    /// The roots grow over the card.
    /// </summary>
    public IEnumerator IRoot()
    {
        isAnimating = true;
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_rootsHit);
        rootsObj.SetActive(true);
        float t = 0f;
        while (t < 1f)
        {
            t = Mathf.Min(1f, t + Time.deltaTime / moveTime);
            rootsObj.transform.localScale = new Vector3(t, t, 1f);
            yield return null;
        }
        isAnimating = false;
    }

    /// <summary>
    /// Takes an opened wild card off the board into the wild fan's next slot, with its undo entry.
    /// </summary>
    public IEnumerator IMatchWildCard()
    {
        isAnimating = true;
        s_WildCards lWildCards = s_Game.instance.sWildCards;
        s_Game.instance.sUndo.Add(this, null, false);
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_card_pickWild);

        Vector3 lFrom = transform.position;
        Vector3 lTo = lWildCards.GetLastPosition();
        Vector3 lRotation = lWildCards.GetLastRotation();
        int lIndex = lWildCards.GetLastIndex();

        s_Level.instance.RemoveFromGroups(this);
        transform.parent = lWildCards.transform;
        status = TCardStatus.WildInDeck;
        lWildCards.AddToDeck(this);
        UpdateWildIndex(lIndex);

        yield return IMove(lFrom, lTo, false);
        transform.eulerAngles = lRotation;
        isAnimating = false;
    }

    /// <summary>
    /// Undo of a board card: back to its place in the group, face up.
    /// </summary>
    public IEnumerator IUndoLevelCard(TUndoMove iMove)
    {
        isAnimating = true;
        gameObject.SetActive(true);
        transform.localScale = iMove.scale;
        UpdateZ(iMove.z);
        yield return IMove(transform.position, iMove.position, false);
        transform.rotation = iMove.rotation;
        RotateInstant(TCardStatus.Opened, false);
        isAnimating = false;
    }

    /// <summary>
    /// Undo of a deck card: back onto the closed deck, face down.
    /// </summary>
    public IEnumerator IUndoDeckCard(TUndoMove iMove)
    {
        isAnimating = true;
        transform.localScale = iMove.scale;
        UpdateZ(iMove.z);
        yield return IMove(transform.position, iMove.position, false);
        transform.rotation = iMove.rotation;
        RotateInstant(TCardStatus.DeckClosed, true);
        isAnimating = false;
    }

    /// <summary>
    /// Undo of a wild card: back into the fan at iPosition with iRotation.
    /// </summary>
    public IEnumerator IUndoWildCard(TUndoMove iMove, Vector3 iPosition, Vector3 iRotation)
    {
        isAnimating = true;
        UpdateWildIndex(s_Game.instance.sWildCards.GetLastIndex());
        transform.localScale = iMove.scale;
        yield return IMove(transform.position, iPosition, false);
        transform.eulerAngles = iRotation;
        RotateInstant(TCardStatus.WildInDeck, false);
        isAnimating = false;
    }

    /// <summary>
    /// A new wild card moves from the fan's first slot to its own (local positions).
    /// </summary>
    public IEnumerator IStartWildAnim(Vector3 iFrom, Vector3 iTo)
    {
        yield return IWildMove(iFrom, iTo, transform.eulerAngles);
    }

    /// <summary>
    /// A wild card moves to its new slot when the fan is packed again.
    /// </summary>
    public IEnumerator IGroupWildAnim(Vector3 iPosition, Vector3 iRotation)
    {
        yield return IWildMove(transform.localPosition, iPosition, new Vector3(iRotation.x, transform.eulerAngles.y, iRotation.z));
    }

    private IEnumerator IWildMove(Vector3 iFrom, Vector3 iTo, Vector3 iRotation)
    {
        isAnimating = true;
        s_WildCards lWildCards = s_Game.instance.sWildCards;
        lWildCards.isWildAnimationNow = true;
        yield return IMove(iFrom, iTo, true);
        transform.eulerAngles = iRotation;
        isAnimating = false;
        lWildCards.isWildAnimationNow = false;
    }
}
