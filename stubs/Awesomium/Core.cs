// Stand-in for the web view library's core (Awesomium.Core): configuration, sessions and the
// resource and download types the program names. Nothing is fetched or downloaded here.
using System;
using System.ComponentModel;

namespace Awesomium.Core
{
    public enum LogLevel { None }

    public class WebConfig
    {
        public static WebConfig Default { get { return new WebConfig(); } }
        public Uri HomeURL { get; set; }
        public bool ReduceMemoryUsageOnNavigation { get; set; }
        public LogLevel LogLevel { get; set; }
    }

    public class WebPreferences
    {
        public static WebPreferences Default { get { return new WebPreferences(); } }
    }

    public class WebSession
    {
        public WebSession(string dataPath, WebPreferences preferences)
        {
            DataPath = dataPath;
            Preferences = preferences;
        }

        public string DataPath { get; private set; }
        public WebPreferences Preferences { get; private set; }
    }

    public static class WebCore
    {
#pragma warning disable 67 // nothing is ever downloaded
        /// <summary>
        /// These events are never raised in this stub, while Awesomium raises them when a page
        /// starts a download.
        /// </summary>
        public static event EventHandler<DownloadEventArgs> Download;
        public static event EventHandler<DownloadBeginEventArgs> DownloadBegin;
#pragma warning restore 67

        /// <summary>The configuration given to Initialize.</summary>
        public static WebConfig Configuration { get; private set; }

        public static IResourceInterceptor ResourceInterceptor { get; set; }

        /// <summary>
        /// Awesomium's WebCore.Initialize starts the web engine, but this stub only stores the
        /// configuration for Configuration to return.
        /// </summary>
        public static void Initialize(WebConfig config)
        {
            Configuration = config;
        }

        public static WebSession CreateWebSession(string dataPath, WebPreferences preferences)
        {
            return new WebSession(dataPath, preferences);
        }
    }

    public delegate void UrlEventHandler(object sender, UrlEventArgs e);

    public class UrlEventArgs : EventArgs
    {
        public UrlEventArgs(Uri url) { Url = url; }
        public Uri Url { get; private set; }
    }

    public class LoadingFrameFailedEventArgs : EventArgs
    {
    }

    public interface IResourceInterceptor
    {
        ResourceResponse OnRequest(ResourceRequest request);
        bool OnFilterNavigation(NavigationRequest request);
    }

    public class ResourceRequest
    {
        /// <summary>
        /// The body is empty, so the header is dropped, whereas Awesomium adds it to the outgoing
        /// request.
        /// </summary>
        public void AppendExtraHeader(string name, string value)
        {
        }
    }

    public class ResourceResponse
    {
    }

    public class NavigationRequest
    {
        public Uri Url { get; set; }
    }

    public class DownloadBeginEventArgs : EventArgs
    {
        public DownloadItem Info { get; set; }
    }

    public class DownloadEventArgs : EventArgs
    {
        public string SuggestedFileName { get; set; }
        public string SelectedFile { get; set; }
        public bool Handled { get; set; }
    }

    public class DownloadItem
    {
#pragma warning disable 67
        public event CancelEventHandler ProgressChanged;
        public event EventHandler Completed;
#pragma warning restore 67

        public int Progress { get; set; }
        public bool IsCanceled { get; set; }
        public string SavePath { get; set; }

        public bool CanOpenDownloadedFile()
        {
            return false;
        }
    }
}
