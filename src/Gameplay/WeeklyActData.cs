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
		}
	}
}
