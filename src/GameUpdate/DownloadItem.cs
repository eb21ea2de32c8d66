/*
 * Holds the state of one download shared by both queues: key, URL, timing, stall retries, error
 * and result handle.
 */
using System;
using UnityEngine;


namespace GameUpdate
{
	public class DownloadItem
	{
		public string Key;
		public WWW WWW;
		public DateTime StartTime;

		public EDownloadType DownloadType;

        public EProcessType ProcType;
        
        public string Url;

		public string ErrorMsg = null;
		public int DownloadNum = 0;
		public int DownloadedSize = 0;

        public MyDownloader.Core.Downloader downloader = null;
	}
}
