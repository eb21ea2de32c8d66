/*
 * Queues WWW downloads with a cap on active requests, keeping waiting items in order and one
 * callback per URL. AddToDownloadLst starts or parks an item. Tick runs each frame: it hands
 * finished requests to their callbacks, restarts stalled ones, fails items after repeated stalls
 * and then starts waiting items. All state is static and shared, and Clear empties the lists and
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameUpdate
{
	public class UpdateHelper
	{
		public static List<DownloadItem> m_WaitLst = new List<DownloadItem>();
		public static List<DownloadItem> m_DownloadLst = new List<DownloadItem>();
		public static Dictionary<string, Action<DownloadItem>> m_callbackDic = new Dictionary<string, Action<DownloadItem>>();
        public static int MaxDownloadCnt = 5;


		public static void AddToDownloadLst(DownloadItem item, Action<DownloadItem> callback)
		{
			// Starts the item while the active count is at most MaxDownloadCnt, so six can be
			// active, whereas Tick refills only below five.
			if (m_DownloadLst.Count > MaxDownloadCnt)
				m_WaitLst.Add(item);
			else
			{
				item.WWW = new WWW(item.Url);
				item.StartTime = DateTime.Now;
				m_DownloadLst.Add(item);
			}

			// A duplicate URL logs an error and keeps the first callback; the later item with that
			// URL completes without one.
			if (m_callbackDic.ContainsKey(item.Url))
			{
				Debug.LogError("m_callbackDic add redundant:" + item.Url);
			}
			else
			{
				m_callbackDic.Add(item.Url, callback);
			}
		}

		public static bool IsAllFinish()
		{
			return m_WaitLst.Count == 0 && m_DownloadLst.Count == 0;
		}

		public static void Tick()
		{
			if (IsAllFinish())
				return;

			for (int i = 0; i < m_DownloadLst.Count; )
			{
				if (m_DownloadLst[i].WWW.isDone)
				{
					DownloadItem param = m_DownloadLst[i];
					Action<DownloadItem> callback = null;

					if (m_callbackDic.ContainsKey(param.Url))
					{
						callback = m_callbackDic[param.Url];
						m_callbackDic.Remove(param.Url);
					}
					m_DownloadLst.RemoveAt(i);


					if (callback != null)
						callback(param);
				}
				else
				{
					// The stall timer restarts whenever bytesDownloaded grows.
					if (m_DownloadLst[i].WWW.bytesDownloaded > m_DownloadLst[i].DownloadedSize)
					{
						m_DownloadLst[i].StartTime = DateTime.Now;
					}
					m_DownloadLst[i].DownloadedSize = m_DownloadLst[i].WWW.bytesDownloaded;

					// After 30 seconds with no new bytes, a fresh WWW is made for the same URL, up
					// to three retries. The item then fails with ErrorMsg set and goes to its
					// callback.
					if ((DateTime.Now - m_DownloadLst[i].StartTime).TotalSeconds > 30)
					{
						if (m_DownloadLst[i].DownloadNum < 3)  //重连3次
						{
							m_DownloadLst[i].DownloadNum += 1;
							m_DownloadLst[i].WWW.Dispose();
							m_DownloadLst[i].DownloadedSize = 0;
							m_DownloadLst[i].WWW = new WWW(m_DownloadLst[i].Url);
							m_DownloadLst[i].StartTime = DateTime.Now;
						}
						else
						{
							m_DownloadLst[i].ErrorMsg = "Time Out, please click Repair";
							
							DownloadItem param = m_DownloadLst[i];
							Action<DownloadItem> callback = null;

							if (m_callbackDic.ContainsKey(param.Url))
							{
								callback = m_callbackDic[param.Url];
								m_callbackDic.Remove(param.Url);
							}
							m_DownloadLst.RemoveAt(i);


							if (callback != null)
								callback(param);
						}
					}
					else
						i++;
				}

			}

			// Waiting items start in queue order while fewer than MaxDownloadCnt are active.
			for (int i = 0; i < m_WaitLst.Count; )
			{
				if (m_DownloadLst.Count < MaxDownloadCnt)
				{
					m_WaitLst[i].WWW = new WWW(m_WaitLst[i].Url);
					m_WaitLst[i].StartTime = DateTime.Now;
					m_DownloadLst.Add(m_WaitLst[i]);
					m_WaitLst.RemoveAt(i);
				}
				else
					i++;
			}
		}

		public static void Clear()
		{
			m_DownloadLst.Clear();
			m_WaitLst.Clear();
			m_callbackDic.Clear();
		}
	}
}
