using UnityEngine;
using UISystem;
using System.Collections.Generic;
using CSVData;
using Gameplay;

/// <summary>
/// 雇佣兵数据管理器
/// </summary>
public class CharacterMacenaryData
{
    /// <summary>
    /// Registers, once, the replies to the mercenary requests.
    /// </summary>
    public CharacterMacenaryData()
    {
        RegisterReplies();
    }

    /// <summary>
    /// The three team slots, in team order.
    /// </summary>
    public static readonly EEquipPos[] TeamPositions = { EEquipPos.PetPos1, EEquipPos.PetPos2, EEquipPos.PetPos3 };

    /// <summary>
    /// The mercenary EXP card families, smallest first.
    /// </summary>
    private static readonly EEquipExpFamily[] ExpCardFamilies = { EEquipExpFamily.E_EquipExp_LittleMercenary, EEquipExpFamily.E_EquipExp_MediumMercenary, EEquipExpFamily.E_EquipExp_BigMercenary };

    private static bool mRepliesRegistered;

    /// <summary>
    /// ULid and level of the mercenary whose level-up waits for its answer (0 for none).
    /// </summary>
    private uint mLevelUpUlid;
    private uint mLevelUpOldLevel;

    /// <summary>
    /// ULid of the mercenary whose star-up waits for its answer (0 for none); the star is part
    /// of the ULid, so the answer names the new one.
    /// </summary>
    private uint mStarUpUlid;

    private static CharacterMacenaryData Current
    {
        get { return GameContext<CharacterMacenaryData>.instance; }
    }

    private static void RegisterReplies()
    {
        if (mRepliesRegistered)
        {
            return;
        }
        mRepliesRegistered = true;
        NetworkDispatcher.GetInstance().Register<PlayerGradePacket>(p => { if (Current != null) Current.OnLevelUp(p); });
        NetworkDispatcher.GetInstance().Register<PlayerRankPacket>(p => { if (Current != null) Current.OnStarUp(p); });
        NetworkDispatcher.GetInstance().Register<PlayerUlidListPacket>(p => { if (Current != null) Current.OnCompUp(p); });
        NetworkDispatcher.GetInstance().Register<PlayerUlidSetPacket>(p => { if (Current != null) RefreshWindows(null); });
    }

    /// <summary>
    /// The mercenaries the character owns.
    /// </summary>
    public List<EquipItem> GetMercenaries()
    {
        return GameContext.GetInstance().GetEquips().GetItemsByOrder(EEquipOrder.E_EquipOrder_Pet);
    }

    /// <summary>
    /// The mercenary in a team slot, or null.
    /// </summary>
    public EquipItem GetMercenaryByPos(EEquipPos pos)
    {
        return GameContext.GetInstance().GetOnEquipItemByPos(pos);
    }

    /// <summary>
    /// The first mercenary EXP card the character holds, smallest family first, or null.
    /// </summary>
    public EquipItem GetExpCard()
    {
        foreach (EEquipExpFamily family in ExpCardFamilies)
        {
            EquipItem card = GameContext.GetInstance().GetEquips().GetFamilyFrontItem(family);
            if (card != null)
            {
                return card;
            }
        }
        return null;
    }

    /// <summary>
    /// Highest level a mercenary may reach: the lower of the player's level limit and its star's
    /// limit, as the equipment level-up reckons it.
    /// </summary>
    public uint GetLevelLimit(EquipItem mercenary)
    {
        uint limit = (uint)(GameContext<InventoryData>.instance.Level * FARMING_STRING.LEVEL_MULTIPLE_SWITCH);
        EquipStarUpCsv.EquipStarUpData star = EquipStarUpCsv.Instance.GetEquipStarUpData(mercenary.Star);
        return star != null && star.EquipLevelLimit < limit ? star.EquipLevelLimit : limit;
    }

    /// <summary>
    /// Pieces the next star asks for, or 0 when the mercenary has the highest star.
    /// </summary>
    public uint GetStarUpPieces(EquipItem mercenary)
    {
        EquipStarUpCsv.EquipStarUpData next = EquipStarUpCsv.Instance.GetEquipStarUpData(mercenary.Star + 1);
        return next != null ? next.StarUpPieces : 0;
    }

    private static void Notify(StaticText.TextType text)
    {
        BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(text));
    }

    /// <summary>
    /// Feeds one mercenary EXP card to a mercenary. Refused here, with a notice, at the level
    /// limit, without a card, or short of the card's coins.
    /// </summary>
    public bool LevelUp(EquipItem mercenary)
    {
        if (mercenary.GetLv() >= GetLevelLimit(mercenary))
        {
            Notify(StaticText.TextType.ST_MercenaryIsAchieveMaxLevel);
            return false;
        }
        EquipItem card = GetExpCard();
        if (card == null)
        {
            Notify(StaticText.TextType.EQUIP_ENHANCE_LACK_MAT);
            return false;
        }
        if (GameContext<InventoryData>.instance.IsCoinShort((int)card.ItemMoneyValue))
        {
            return false;
        }
        PlayerUlidAckPacket2 request = new PlayerUlidAckPacket2();
        request.Count = mercenary.Ulid;
        request.UlidList = new SPlayerUlidNode[1];
        request.UlidList[0].mUlid = card.Ulid;
        request.UlidList[0].mCount = 1;
        mLevelUpUlid = mercenary.Ulid;
        mLevelUpOldLevel = mercenary.GetLv();
        ChatRequester.EquipLevelUp(request);
        return true;
    }

    /// <summary>
    /// Raises a mercenary's star with its pieces. Refused here, with a notice, at the highest
    /// star, below its star's level limit, or short of pieces.
    /// </summary>
    public bool StarUp(EquipItem mercenary)
    {
        uint pieces = GetStarUpPieces(mercenary);
        if (pieces == 0)
        {
            Notify(StaticText.TextType.ST_StarUpAddLevelIsMax);
            return false;
        }
        EquipStarUpCsv.EquipStarUpData star = EquipStarUpCsv.Instance.GetEquipStarUpData(mercenary.Star);
        if (star != null && mercenary.GetLv() < star.EquipLevelLimit)
        {
            Notify(StaticText.TextType.ST_MStarUpNeedLevelUpTo);
            return false;
        }
        if (mercenary.equipSoulNum < pieces)
        {
            Notify(StaticText.TextType.ST_StarUpPiecesNotEnough);
            return false;
        }
        mStarUpUlid = mercenary.Ulid;
        ChatRequester.RequestEquipStarUp(mercenary);
        return true;
    }

    /// <summary>
    /// Raises one component (hole, from 1) of a mercenary a level, for the coins of that level.
    /// Refused here, with a notice, when the component has reached the mercenary's level.
    /// </summary>
    public bool CompUp(EquipItem mercenary, uint hole)
    {
        uint level = mercenary.GetComponentLevel(hole);
        if (level >= mercenary.GetLv())
        {
            Notify(StaticText.TextType.ST_MercenaryPartsIsMaxLevel);
            return false;
        }
        if (GameContext<InventoryData>.instance.IsCoinShort((int)ItemLevelExp.Instance.GetUnitMaterialCostByLevel(level + 1)))
        {
            return false;
        }
        ChatRequester.RequestEquipCompUp(mercenary, hole);
        return true;
    }

    /// <summary>
    /// A level-up is done (Value the item): the popup shows the old and new level.
    /// </summary>
    private void OnLevelUp(PlayerGradePacket reply)
    {
        if (mLevelUpUlid == 0 || reply.Value != mLevelUpUlid)
        {
            return;
        }
        mLevelUpUlid = 0;
        EquipItem mercenary = GameContext.GetInstance().GetEquips().GetItem(reply.Value);
        RefreshWindows(mercenary);
        if (mercenary != null && mercenary.GetLv() > mLevelUpOldLevel)
        {
            BehaviourLocator<MercenaryLevelUp, MercenaryLevelUpBhvr>.GetInstance().ShowLevelUp(mercenary, mLevelUpOldLevel);
        }
    }

    /// <summary>
    /// A star-up is done (Value the new ULid): the item under the old ULid is gone.
    /// </summary>
    private void OnStarUp(PlayerRankPacket reply)
    {
        if (mStarUpUlid == 0)
        {
            return;
        }
        EquipStore store = GameContext.GetInstance().GetEquips();
        EquipItem old = store.GetItem(mStarUpUlid);
        if (old != null && mStarUpUlid != reply.Value)
        {
            store.ChangeCount(mStarUpUlid, -(int)old.Count);
        }
        mStarUpUlid = 0;
        RefreshWindows(store.GetItem(reply.Value));
    }

    /// <summary>
    /// A component upgrade is done (UlidList the item).
    /// </summary>
    private void OnCompUp(PlayerUlidListPacket reply)
    {
        EquipItem mercenary = reply.UlidList == null || reply.UlidList.Length == 0 ? null : GameContext.GetInstance().GetEquips().GetItem((uint)reply.UlidList[0]);
        if (mercenary is EquipmentItem)
        {
            RefreshWindows(mercenary);
        }
    }

    /// <summary>
    /// Shows a changed mercenary on the open mercenary windows.
    /// </summary>
    private static void RefreshWindows(EquipItem mercenary)
    {
        BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.GetInstance().Refresh(mercenary);
        BehaviourLocator<MercenaryStarUp, MercenaryStarUpBhvr>.GetInstance().Refresh(mercenary);
        BehaviourLocator<MercenaryInfo2, MercenaryInfoBhvr>.GetInstance().Refresh();
        BehaviourLocator<Mercenary, UISystem.MercenaryBhvr>.GetInstance().Refresh();
    }
}
