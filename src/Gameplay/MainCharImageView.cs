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
		/// Waits until the end of the current frame before calling kdo, so the call sees this
		/// frame's finished layout.
		/// </summary>
		private IEnumerator EndOfFrameRefresh()
		{
			yield return new WaitForEndOfFrame();
			kdo();
		}
		/// <summary>
		/// Sets the 3D camera depth once, one frame after start.
		/// </summary>
		IEnumerator CameraDepthLoop()
		{
			yield return new WaitForEndOfFrame();
			// IsPaused is read after the wait, so pausing during that frame cancels the depth
			// change.
			if (IsPaused)
			{
				yield break;
			}
			if (MercenaryInfo2.GetTaskProgressBar().jhr())
			{
				// InstanceCount moves the depth up or down from 4. With InstanceCount 1 the depth
				// is 5 here and 3 in the other branch.
				GetTaskProgressBar().Camera3D.depth = 4 + InstanceCount;
				kdq();
			}
			else
			{
				GetTaskProgressBar().Camera3D.depth = 4 - InstanceCount;
				nzk();
			}
		}

		/// <summary>The window's Bhvr (the static GetTaskProgressBar of the base gives the window).</summary>
		public new UISystem.MainCharImageBhvr GetTaskProgressBar()
		{
		    return GetBhvr();
		}

		/// <summary>The window's Bhvr (the static Get of the base gives the window).</summary>
		public new UISystem.MainCharImageBhvr Get()
		{
		    return GetBhvr();
		}

		/// <summary>Whether the window is open.</summary>
		public bool IsOpen()
		{
		    return isActive;
		}

		/// <summary>Opens the window.</summary>
		public void ShowWindow()
		{
		    IsShown = true;
		    OpenWindow();
		}

		/// <summary>The refresh asked for is done.</summary>
		private void kdo()
		{
		    IsDirty = false;
		}

		/// <summary>The mercenary info window is open over this view: the view's back picture is hidden.</summary>
		private void kdq()
		{
		    GetTaskProgressBar().BackPicture.alpha = 0f;
		}

		/// <summary>The view stands alone: its back picture shows.</summary>
		private void nzk()
		{
		    GetTaskProgressBar().BackPicture.alpha = 1f;
		}
	}
}
