// Stand-in for the MyDownloader library (the segmented HTTP/FTP download manager the update code uses):
// only the members the game calls. A download fetches its URL (a file: URL, or http(s) on a loopback
// host only) on a worker thread into the local file, counting FileSize and Transfered, and ends as
// Ended or EndedWithError with LastError. It compiles with the game, whose MyDownloader.Core
// interfaces name these types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using MyDownloader.Core.Extensions;

namespace MyDownloader.Core
{
    public class ResourceLocation
    {
        public string URL;

        public static ResourceLocation FromURL(string url)
        {
            return new ResourceLocation { URL = url };
        }
    }

    public class RemoteFileInfo
    {
    }

    public class CalculatedSegment
    {
    }

    public class Downloader
    {
        static readonly HttpClient s_Http = new HttpClient();

        volatile DownloaderState m_State = DownloaderState.NeedToPrepare;

        public Downloader(ResourceLocation location, string localFile)
        {
            ResourceLocation = location;
            LocalFile = localFile;
        }

        public ResourceLocation ResourceLocation { get; private set; }
        public string LocalFile { get; private set; }
        public DownloaderState State { get { return m_State; } }
        public long FileSize { get; private set; }
        public long Transfered { get; private set; }
        public Exception LastError { get; private set; }

        public void Start()
        {
            m_State = DownloaderState.Preparing;
            Task.Run(Run);
        }

        async Task Run()
        {
            try
            {
                Uri uri = new Uri(ResourceLocation.URL);
                string dir = Path.GetDirectoryName(LocalFile);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                if (uri.IsFile)
                {
                    FileSize = new FileInfo(uri.LocalPath).Length;
                    m_State = DownloaderState.Working;
                    File.Copy(uri.LocalPath, LocalFile, true);
                    Transfered = FileSize;
                }
                else
                {
                    // Http(s) hosts other than loopback fail here with an IOException, whereas the
                    // library downloads from any host over HTTP or FTP.
                    if (!uri.IsLoopback) throw new IOException("Cannot resolve destination host (the stand-in only serves loopback hosts)");
                    using (HttpResponseMessage response = await s_Http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                    {
                        response.EnsureSuccessStatusCode();
                        FileSize = response.Content.Headers.ContentLength ?? 0;
                        m_State = DownloaderState.Working;
                        using (Stream input = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        using (FileStream output = File.Create(LocalFile))
                        {
                            byte[] buffer = new byte[81920];
                            int read;
                            while ((read = await input.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                            {
                                output.Write(buffer, 0, read);
                                Transfered += read;
                            }
                        }
                        if (FileSize == 0) FileSize = Transfered;
                    }
                }
                m_State = DownloaderState.Ended;
            }
            catch (Exception e)
            {
                LastError = e;
                m_State = DownloaderState.EndedWithError;
            }
        }
    }

    public class DownloadManager
    {
        public static readonly DownloadManager Instance = new DownloadManager();

        public readonly List<Downloader> Downloads = new List<Downloader>();

        /// <summary>
        /// Mirrors and segments are ignored in this stub, and one worker fetches the whole file.
        /// The library splits a download into segments and can draw on the mirrors.
        /// </summary>
        public Downloader Add(ResourceLocation location, ResourceLocation[] mirrors, string localFile, int segments, bool autoStart)
        {
            Downloader downloader = new Downloader(location, localFile);
            lock (Downloads) Downloads.Add(downloader);
            if (autoStart) downloader.Start();
            return downloader;
        }
    }
}

namespace MyDownloader.Extension.Protocols
{
    public class HttpFtpProtocolExtension : IExtension
    {
        public string Name { get { return "Protocols"; } }
    }
}

namespace MyDownloader.Extension.AutoDownloads
{
    public class AutoDownloadsExtension : IExtension
    {
        public string Name { get { return "Auto Downloads"; } }
    }
}
