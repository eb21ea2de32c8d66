/*
 * Unity component that creates its protocol and auto-download extensions on Start, and offers a
 * static helper that queues a URL with the shared DownloadManager.
 */
#region Using Directives

using UnityEngine;
using System.Collections.Generic;
using Gameplay;
using MyDownloader.Core;
using MyDownloader.Core.Extensions;
using MyDownloader.Extension.AutoDownloads;
using MyDownloader.Extension.Protocols;

#endregion

namespace MyDownloader.Unity
{
    internal sealed class MyDownloaderComponent : MonoBehaviour
    {
        private List<IExtension> extensions;
        public MyDownloaderComponent()
        {
        }
        public void Start()
        {
            // The list stays null until Unity calls Start.
            extensions = new List<IExtension>();
            extensions.Add( new HttpFtpProtocolExtension() );
            extensions.Add( new AutoDownloadsExtension() );
        }
        public static void Download(string remoteUrl, string localFile, GameUpdate.DownloadItem item)
        {
            // Static, so it ignores the extensions list; the final argument is true for any
            // nonzero ConstantTable value.
            item.downloader = DownloadManager.Instance.Add(ResourceLocation.FromURL(remoteUrl), null, localFile, ConstantTable.GetInt(183670), ConstantTable.GetInt(183674) != 0);
        }
    }
}
