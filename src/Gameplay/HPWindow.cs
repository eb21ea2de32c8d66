using System.Collections.Generic;
using CSVData;
using GameBase;
using GameUpdate;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the HP bar, paired with HPBhvr.
    /// </summary>
    public sealed class HPWindow : BehaviourLocator<HPWindow, UISystem.HPBhvr>
    {
        /// <summary>
        /// Fraction moved per step as the shown HP approaches targetHp.
        /// </summary>
        private float hpStep = 0.02f;
        protected int currentHp;
        private float targetHp = 0;
        private float hpTimer = 0;

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.HPBhvr.GroupKey.ShowPause, ShowPause);
            GetBhvr().RegisterMessage(UISystem.HPBhvr.GroupKey.OnFriendBtnClick, OnFriendBtnClick);
        }

        /// <summary>
        /// The friend button calls the player's friends to help, once a level: at each of the
        /// level's friend points (FriendAiPos) one friend, in the friend list's order, comes as an
        /// AIassistantPlayer with its main weapon once its info is known.
        /// </summary>
        private void OnFriendBtnClick()
        {
            GameBase.GamePlay play = GameFlow.GetInstance().GetGamePlay();
            if (play == null || play.GameLevel.GetActors<GameAI.AIassistantPlayer>().Count > 0)
            {
                return;
            }
            List<uint> friends = new List<uint>(GameContext.GetInstance().GetFriends().Keys);
            int index = 0;
            foreach (FriendAiPos point in FriendAiPos.SpawnPointHost.Values)
            {
                if (index >= friends.Count)
                {
                    break;
                }
                FriendAiPos at = point;
                BaseData.PlayerFullInfo friend = GameContext.GetInstance().GetFriendProperty(friends[index++], cid => CallFriend(play, at, GameContext.GetInstance().GetFriendProperty(cid, null)));
                if (friend != null)
                {
                    CallFriend(play, at, friend);
                }
            }
        }

        /// <summary>The friend comes at the point, while the level it was called to still runs.</summary>
        private static void CallFriend(GameBase.GamePlay play, FriendAiPos point, BaseData.PlayerFullInfo friend)
        {
            if (friend != null && point != null && play == GameFlow.GetInstance().GetGamePlay())
            {
                GameAI.AIPawn.CreateAssistantPlayer(play.GameLevel, point.transform.position, point.transform.rotation, friend.mCid, ItemTypeUtil.ItemULidToTypeId(friend.mMainWeapon));
            }
        }

        /// <summary>
        /// While open in a level: the bars follow the player's HP. The red bar and the text jump to
        /// it; the white bar (and currentHp) moves towards it by hpStep of the maximum a step, so a
        /// loss shows as a white stretch that shrinks.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            UISystem.HPBhvr bhvr = GetBhvr();
            PawnBase pawn = GameFlow.GetMyPlayer();
            if (bhvr == null || !isActive || pawn == null || pawn.MaxHealth <= 0f)
            {
                return;
            }
            targetHp = pawn.Health;
            bhvr.HPText.text = (int)targetHp + "/" + (int)pawn.MaxHealth;
            bhvr.HPProgressBar.value = targetHp / pawn.MaxHealth;
            bhvr.HPProgressBarRed.value = bhvr.HPProgressBar.value;
            hpTimer += Time.deltaTime;
            if (currentHp != (int)targetHp && hpTimer >= hpStep)
            {
                hpTimer = 0;
                float step = hpStep * pawn.MaxHealth;
                currentHp = (int)(currentHp < targetHp ? Mathf.Min(targetHp, currentHp + step) : Mathf.Max(targetHp, currentHp - step));
            }
            bhvr.HPWhiteProgressBar.value = currentHp / pawn.MaxHealth;
        }

        /// <summary>The pause button opens the pause menu, as Escape does in a level.</summary>
        private void ShowPause()
        {
            BehaviourLocator<PauseView, PauseBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Opens or closes the health display.</summary>
        public void SetVisible(bool visible)
        {
            if (visible)
            {
                OpenWindow();
            }
            else
            {
                CloseWindow();
            }
        }

        /// <summary>Shows or hides the danger effect (the player is in range of a missile or projectile).</summary>
        public void ShowDangerEffect(bool inDanger)
        {
            UISystem.HPBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.SetActive(bhvr.DangerEffect, inDanger);
            }
        }

        /// <summary>Starts the ash effect over the display.</summary>
        public void StartAshEffect()
        {
            UISystem.HPBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.SetActive(bhvr.AshAlpha.gameObject, true);
                bhvr.AshAlpha.ResetToBeginning();
                bhvr.AshAlpha.enabled = true;
            }
        }

        /// <summary>Ends the ash effect.</summary>
        public void EndAshEffect()
        {
            UISystem.HPBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.SetActive(bhvr.AshAlpha.gameObject, false);
            }
        }
    }
}
