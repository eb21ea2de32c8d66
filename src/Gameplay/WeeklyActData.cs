using CSVData;
using System.Collections;
using UISystem;
using UnityEngine;

namespace Gameplay
{
	public sealed partial class WeeklyActData : BehaviourLocator<WeeklyActData, WeeklyActFBBhvr>
	{
		public enum DifficutyLevel
		{
			Easy,
			Hard,
			Elite
		}

		private enum Day
		{
			ToDay = 1,
			Tomorrow,
			TheDayAfterTomorrow
		}

		private DifficutyLevel currentDifficulty;

		private DifficutyLevel selectedDifficulty;

		private OutlandData outlandData;

		private EquipItem rewardItem;

		private int stageLevel;

		private int remainCount;

		private WeeklyActData.Day day = WeeklyActData.Day.ToDay;

		/// <summary>
		/// Waits for the end of the frame so the toggle state has settled. It refreshes if the
		/// selected toggle is on, and otherwise sends it a message.
		/// </summary>
		private IEnumerator DifficultyToggleRoutine()
		{
			yield return new WaitForEndOfFrame();
			if (GetBhvr().DifficultyToggles[(int)selectedDifficulty].value)
			{
				Refresh();
			}
			else
			{
				UITools.SendMessage(GetBhvr().DifficultyToggles[(int)selectedDifficulty].gameObject, StringTable.Get(41833), (SendMessageOptions)ConstantTable.GetInt(239499));
			}
		}

		/// <summary>
		/// After a constant-table delay, refreshes with the stored outland data and stage level.
		/// </summary>
		private IEnumerator DelayedRefreshRoutine()
		{
			yield return new WaitForSeconds(ConstantTable.GetFloat(239523));
			Refresh(outlandData, stageLevel);
		}

		/// <summary>Whether a weekly activity stage is being played.</summary>
		public bool IsPlayingCarnival;

		/// <summary>Shows the stored stage again for the selected difficulty.</summary>
		private void Refresh()
		{
			Refresh(outlandData, stageLevel);
		}

		/// <summary>Shows a stage; the selected difficulty becomes the current one.</summary>
		private void Refresh(OutlandData data, int level)
		{
			outlandData = data;
			stageLevel = level;
			currentDifficulty = selectedDifficulty;
			if (data == null)
			{
				return;
			}
			remainCount = data.EnterLimit - GameContext.GetInstance().OutlandCompleteTimes(data.OutlandId);
			UITools.FillLabel(GetBhvr().StageName, data.OutlandName);
			UITools.FillLabel(GetBhvr().RemainCount, remainCount);
			UITools.FillLabel(GetBhvr().CostEnergy, data.CostEnergy);
		}

		public override void AddBehaviour(UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			GetBhvr().RegisterMessage(WeeklyActFBBhvr.GroupKey.OnHide, CloseWindow);
			GetBhvr().RegisterMessageOneMessage(WeeklyActFBBhvr.GroupKey.OnDifficultyClick, OnDifficultyClick);
			GetBhvr().RegisterMessage(WeeklyActFBBhvr.GroupKey.OnBegin, OnBegin);
		}

		/// <summary>
		/// Opens back in the hall on the difficulty last chosen, once its toggle has settled.
		/// </summary>
		public override void OpenWindow()
		{
			base.OpenWindow();
			IsPlayingCarnival = false;
			outlandData = StageOf(selectedDifficulty);
			stageLevel = outlandData != null ? outlandData.UnlockByLevel : 0;
			CoroutineUtil.StartCoroutine(DifficultyToggleRoutine());
		}

		/// <summary>
		/// The weekly stage of a difficulty: the weekly outland at its place (Easy first).
		/// </summary>
		private static OutlandData StageOf(DifficutyLevel difficulty)
		{
			return Outland.Instance.GetOutlandDataList(EOutlandType.WeeklyChallenge).Find(o => o.Index == (int)difficulty + 1);
		}

		private void OnDifficultyClick(int index)
		{
			OutlandData data = StageOf((DifficutyLevel)index);
			if (data == null)
			{
				return;
			}
			selectedDifficulty = (DifficutyLevel)index;
			Refresh(data, data.UnlockByLevel);
		}

		/// <summary>
		/// Begins the shown stage's level; with its entries used up today, or short of energy, the
		/// character is told so.
		/// </summary>
		private void OnBegin()
		{
			if (outlandData == null || currentDifficulty != selectedDifficulty)
			{
				return;
			}
			CharacterDataHub hub = GameContext.GetInstance();
			if (remainCount <= 0)
			{
				BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_OutlandEnterLimit_CountLimit));
				return;
			}
			if (hub.GetCoin(ECoinFamily.E_CoinFamily_Energy) < outlandData.CostEnergy)
			{
				BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_EnergyShort));
				return;
			}
			GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
			param.OutlandId = outlandData.OutlandId;
			param.MainCid = hub.Cid;
			IsPlayingCarnival = true;
			CloseWindow();
			GameFlow.GoToNextBattle(param);
		}
	}
}
