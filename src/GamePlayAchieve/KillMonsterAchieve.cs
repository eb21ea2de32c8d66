/*
 * Counts the kills that meet the row's conditions and becomes achieved on the kill that reaches
 * the target count. Kills are fed in through the killing callback registered on Start, and each
 * one must hit an enemy-team monster, made by an attacker type other than NPC_Npc or Other, and
 * match any required head kill, monster id and weapon. With a time limit set, Tick fails the
 * achievement once the timer passes the limit. There is no OnFinish override, so ending the run
 * before the count is met leaves it Failed.
 */
using UnityEngine;
using CSVData;
using GameBase;
using Gameplay;

namespace GamePlayAchieve
{
    public class KillMonsterAchieve : BaseAchieve
    {
        public enum KillWeaponType
        {
            Invalid = 0,
            Weapon01 = 1,
            Weapon02 = 2,
            Weapon03 = 3,
            Weapon04 = 4,
            Weapon05 = 5,
            Weapon06 = 6,
            Weapon07 = 7,
        }

        protected int mAchieveCount;
        private float mAchieveTime;

        protected bool mNeedHeadKilling;
        protected int mEnemyId;
        protected KillWeaponType mWeaponType;

        protected int mCurCount;
        private float mTimer;

        private ItemType GetMappingType(KillWeaponType type)
        {
            if (type == KillWeaponType.Weapon01)
                return ItemType.CT_Dh;
            if (type == KillWeaponType.Weapon02)
                return ItemType.CT_Fs;
            if (type == KillWeaponType.Weapon03)
                return ItemType.CT_Yyj;
            if (type == KillWeaponType.Weapon04)
                return ItemType.CT_Cj;
            if (type == KillWeaponType.Weapon05)
                return ItemType.CT_Xjp;
            if (type == KillWeaponType.Weapon06)
                return ItemType.CT_Pcq;
            if (type == KillWeaponType.Weapon07)
                return ItemType.CT_Qk;
            return ItemType.CT_Max;
        }

        protected override void LoadStaticData(CSVTable at)
        {
            // Target count defaults to 1, and a time of 0 means no time limit.
            mAchieveCount = CastUtil.ParseInt(at[mAchieveId]["achieve_reward"], 1);
            mAchieveTime = CastUtil.ParseFloat(at[mAchieveId]["time"], 0);
            mNeedHeadKilling = (CastUtil.ParseInt(at[mAchieveId]["head"], 0) == 1);
            mEnemyId = CastUtil.ParseInt(at[mAchieveId]["monster"], 0);
            // The weapon column holds a KillWeaponType value; 0 (Invalid) means any weapon.
            mWeaponType = (KillWeaponType)CastUtil.ParseInt(at[mAchieveId]["weapon"], 0);
        }

        protected override void OnStart()
        {
            if (mGamePlay != null)
            {
                mGamePlay.GameLevel.KillingHost.RegistKillingEvent(KillAINotify);
            }
        }

        protected override void OnTick()
        {
            if (mAchieveTime > 0f)
            {
                if (mTimer < mAchieveTime)
                {
                    mTimer += TimeSource.GetDeltaTime(false);
                    // The limit must be strictly passed, so the first frame that takes the timer
                    // above it fails the achievement.
                    if (mTimer > mAchieveTime)
                    {
                        SetAchieved(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only on the kill that completes the count and true in every other case.
        /// </summary>
        protected bool KillAINotify(AttackerType attackerType, PawnBase attacker, PawnBase suffer, int weaponTypeId, bool isHeadKilling)
        {
            // Kills after the target or after the time limit have no effect.
            if (mCurCount >= mAchieveCount || (mAchieveTime > 0f && mTimer >= mAchieveTime))
                return true;

            if ((attackerType == AttackerType.NPC_Npc) || (attackerType == AttackerType.Other))  // 队友和自己的伤害不计入统计
                return true;

            if (suffer is GameAI.AIPawn)
            {
                GameAI.AIPawn tmpMon = suffer as GameAI.AIPawn;
                if (!tmpMon.IsEnemyTeam())                                  // 必须是杀死敌对阵营的怪物
                    return true;
                if (!tmpMon.IsMonster)                                      // 必须是怪物类型(不是建筑)
                    return true;

                if (mNeedHeadKilling && !isHeadKilling)                     // 爆头
                    return true;
                // Monster id 0 accepts any monster.
                if (mEnemyId != 0)
                {
                    if (mEnemyId != tmpMon.NpcId)                           // 指定怪物Id(怪物当主角家族NpcId，怪物ID使用AIId)
                        return true;
                }
                if (mWeaponType != KillWeaponType.Invalid)
                {
                    if (GetMappingType(mWeaponType) != ItemTypeUtil.ParseItemType(weaponTypeId))        // 指定使用武器类型
                        return true;
                }

                mCurCount += 1;
                // Checking equality is enough because the guard at the top stops counting once the
                // target is reached; with achieve_reward 5, the fifth matching kill completes it.
                if (mCurCount == mAchieveCount)
                {
                    SetAchieved(true, true);
                    return false;
                }
            }

            return true;
        }
    }
}
