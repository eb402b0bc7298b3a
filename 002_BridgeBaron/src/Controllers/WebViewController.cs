/*
 * Keeps one lazily created web view window for showing pages and drives its progress display.
 * Instance builds the controller and its window on first access, makes the application's first
 * window the owner, and tries to attach a web session made from FileHelper.getWebSession().
 * loadURL then sets the frame source and shows the window modally. The progress methods change the
 * progress grid and bar of that same window.
 */
using System;
using BridgeBaron.GUI;
using BridgeBaron.Helpers;
using Awesomium.Core;

namespace BridgeBaron.Controllers
{
    public class WebViewController
    {
        /// <summary>
        /// The homepage.
        /// </summary>
        public const string HOMEPAGE = "https://webservice.vendor.example";
        public const string SHOPPAGE = "http://www.vendor.example/our-products";
        public const string ORDERTOURNAMENTS = "https://webservice.vendor.example/YearlyTournamentsSubscription";
        public const string CHECKSESSION = "https://webservice.vendor.example/web/sessioncheck.php";
        public const string MYTOURNAMENTS = " http://www.vendor.example/web/ttry.php";
        static object syncRoot = new object();
        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each building one.
        /// </summary>
        static volatile WebViewController _instance;
        public WebViewWindow webView;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static WebViewController Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new WebViewController();
                            _instance.webView = new WebViewWindow();
                            // Owner is the first entry in the application's window collection, so
                            // the dialog is tied to that window.
                            _instance.webView.Owner = System.Windows.Application.Current.Windows[0];
                            try
                            {
                                _instance.webView.MainFrame.WebSession = WebCore.CreateWebSession(FileHelper.getWebSession(), WebPreferences.Default);
                            }
                            catch (Exception ex)
                            {
                                // A failed session setup is only written to the console, and the
                                // instance is still returned without that session.
                                System.Console.Out.WriteLine(ex.Message);
                            }
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Loads the URL.
        /// </summary>
        /// <param name="URI">URI.</param>
        public void loadURL(Uri URI)
        {

            // A null URI returns at once, and the window is not shown.
            if (URI == null) return;
            webView.MainFrame.Source = URI;


            // ShowDialog blocks the caller until the window is closed.
            webView.ShowDialog();
        }

        /// <summary>
        /// Shows the progrss bar.
        /// </summary>
        public void ShowProgrssBar()
        {
            webView.ProgressGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Hides the progrss bar.
        /// </summary>
        public void HideProgrssBar()
        {
            webView.ProgressGrid.Visibility = System.Windows.Visibility.Collapsed;
            // The bar is reset to 0, so the next shown progress starts from empty.
            webView.ProgressBar1.Value = 0;
        }

        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="percents">Percent.</param>
        public void SetProgress(int percents)
        {
            webView.ProgressBar1.Value = percents;
        }
    }
}
