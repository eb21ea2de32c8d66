using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UITools = UISystem.UITools;

namespace Gameplay
{
	//主界面场景帧处理
	public sealed partial class MainCharImageView : BehaviourLocator<MainCharImageView,UISystem.MainCharImageBhvr>
	{
		//初始连接服务器数据
		public bool IsLoaded = false;
		//基础通讯协议数据块
		public bool IsPaused = false;
		//服务器推送数据返回时
		public bool IsDirty = false;
		//是否刷新经验
		public bool IsShown = false;
		public string Title = "";
		public bool IsRefreshing = false;
		public bool IsLocked = false;
		public static int InstanceCount;
		/// <summary>
		/// Waits until the end of the current frame before calling ClearDirty, so the call sees this
		/// frame's finished layout.
		/// </summary>
		private IEnumerator EndOfFrameRefresh()
		{
			yield return new WaitForEndOfFrame();
			ClearDirty();
		}
		/// <summary>
		/// Sets the 3D camera depth once, one frame after start.
		/// </summary>
		IEnumerator SetCameraDepthRoutine()
		{
			yield return new WaitForEndOfFrame();
			// IsPaused is read after the wait, so pausing during that frame cancels the depth
			// change.
			if (IsPaused)
			{
				yield break;
			}
			if (MercenaryInfo2.GetInstance().isActive)
			{
				// InstanceCount moves the depth up or down from 4. With InstanceCount 1 the depth
				// is 5 here and 3 in the other branch.
				GetBhvr().Camera3D.depth = 4 + InstanceCount;
				HideBackPicture();
			}
			else
			{
				GetBhvr().Camera3D.depth = 4 - InstanceCount;
				ShowBackPicture();
			}
		}

		/// <summary>Opens the window.</summary>
		public void ShowWindow()
		{
		    IsShown = true;
		    OpenWindow();
		}

		/// <summary>The refresh asked for is done.</summary>
		private void ClearDirty()
		{
		    IsDirty = false;
		}

		/// <summary>The mercenary info window is open over this view: the view's back picture is hidden.</summary>
		private void HideBackPicture()
		{
		    GetBhvr().BackPicture.alpha = 0f;
		}

		/// <summary>The view stands alone: its back picture shows.</summary>
		private void ShowBackPicture()
		{
		    GetBhvr().BackPicture.alpha = 1f;
		}
	}
}
