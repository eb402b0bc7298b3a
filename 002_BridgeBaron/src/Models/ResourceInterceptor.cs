/*
 * Hooks into the embedded Awesomium browser to tag outgoing requests, catch custom bridgebaron
 * links and manage file downloads. Every request gets app and version headers, and bridgebaron
 * navigations become page loads of a download address on the shared WebViewController view.
 * Downloads are saved into the temp folder and their progress drives the controller's progress
 * bar. When a download completes, the archive is unzipped into one of two data folders and a
 * completion or failure event is raised. UI work is always posted through the application
 * dispatcher, while the three events are raised directly from the download callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Awesomium.Core;
using BridgeBaron.Controllers;
using BridgeBaron.Enum;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;

namespace BridgeBaron.Models
{
    public class ResourceInterceptor : IResourceInterceptor
    {
        public const string APP = "WinAppV1";
        public const string APPVERSION = "1.0";

        public event Action TournamentDownloadComplete;
        public event Action CDTournamentDownloadComplete;
        public event Action DownloadFailed;

        /// <summary>
        /// WebCore events are static, so each instance constructed adds its own handlers to them.
        /// </summary>
        public ResourceInterceptor()
        {
            WebCore.Download += WebCore_Download;
            WebCore.DownloadBegin += WebCore_DownloadBegin;
        }

        public ResourceResponse OnRequest(ResourceRequest request)
        {
            request.AppendExtraHeader("app", APP);
            request.AppendExtraHeader("appver", APPVERSION);
            // Returning null supplies no substitute response, so the request proceeds with the
            // added headers.
            return null;
        }

        public bool OnFilterNavigation(NavigationRequest request)
        {
            var url = request.Url.ToString();
            // Returning true marks the navigation as filtered, so the view does not follow the
            // link itself.
            if (url.Contains("glossarylink"))
            {
                return true;
            }

            if (request.Url.Scheme == "bridgebaron")
            {
                // The checks run in order, so a URL containing both extratournaments and bundle
                // takes the first branch.
                if (url.Contains("extratournaments"))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.webView.MainFrame.Source = new Uri(string.Format(EXTRATURNAMENTURL, "ExtraTournaments"))));
                    return true;
                }
                if (url.Contains("bundle"))
                {
                    // The scheme prefix is stripped, and the rest of the link becomes the name
                    // parameter of the download URL.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.webView.MainFrame.Source = new Uri(string.Format(EXTRATURNAMENTURL, url.Replace("bridgebaron://", "")))));
                    return true;
                }
                if (url.Contains("closewebview"))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.webView.Close()));
                    return true;
                }
            }
            
            return false;
        }

        private void WebCore_DownloadBegin(object sender, DownloadBeginEventArgs e)
        {
            // Progress and completion handlers are attached to each download item as its download
            // begins.
            e.Info.ProgressChanged += Info_ProgressChanged;
            e.Info.Completed += Info_Completed;
        }

        private void Info_ProgressChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var item = sender as DownloadItem;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.SetProgress(item.Progress)));
        }

        private void Info_Completed(object sender, EventArgs e)
        {
            var item = sender as DownloadItem;


            // A cancelled download, or one whose file cannot be opened, raises DownloadFailed and
            // hides the progress bar without unzipping.
            if (item.IsCanceled || !item.CanOpenDownloadedFile())
            {
                if (DownloadFailed != null)
                    DownloadFailed();
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.HideProgrssBar()));
            }
            else
            {
                // The save path picks the target: paths containing ExtraTournaments unzip into
                // DataFilesPath and raise TournamentDownloadComplete, and any other path unzips
                // into TournamentData and raises CDTournamentDownloadComplete; an unzip that
                // returns false raises DownloadFailed instead.
                if (item.SavePath.Contains("ExtraTournaments"))
                {
                    if (FileHelper.Unzip(item.SavePath, FileHelper.DataFilesPath, true))
                    {
                        if (TournamentDownloadComplete != null)
                            TournamentDownloadComplete();
                    }
                    else
                    {
                        if (DownloadFailed != null)
                            DownloadFailed();
                    }
                }
                else
                {
                    if (FileHelper.Unzip(item.SavePath, FileHelper.TournamentData, true))
                    {
                        if (CDTournamentDownloadComplete != null)
                            CDTournamentDownloadComplete();
                    }
                    else
                    {
                        if (DownloadFailed != null)
                            DownloadFailed();
                    }
                }

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.HideProgrssBar()));
            }
        }

        private void WebCore_Download(object sender, DownloadEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => WebViewController.Instance.ShowProgrssBar()));
            // GetFileName drops any directory part of the suggested name, so the file lands
            // directly in TempPath.
            e.SelectedFile = Path.Combine(FileHelper.TempPath, Path.GetFileName(e.SuggestedFileName));
            e.Handled = true;
        }

        /// <summary>
        /// Format string for download URLs, where {0} receives the requested name.
        /// </summary>
        public const string EXTRATURNAMENTURL = "http://downloads.example/getfile.php?name={0}";

        public static bool DownloadInProgress = false;
    }
}
