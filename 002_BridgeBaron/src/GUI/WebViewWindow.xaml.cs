/*
 * A browser window built on an Awesomium WebControl that waits 4 s after a page finishes loading
 * and then runs two scripts against it. The first script fills a saved user name and the decrypted
 * password into the page's form fields. The second reads an 'active' field, and when that field
 * reads "1" it records the time and turns demo mode off. Clicks on bridgebaron-scheme links are
 * caught before the page sees them, and they either load a local HTML file or close the window.
 * Closing only hides the window and saves its bounds, which are restored when it is next
 * initialized.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BridgeBaron.Properties;
using BridgeBaron.Types;
using Awesomium.Core;
using BridgeBaron.Models;
using BridgeBaron.Helpers;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for WebViewWindow.xaml
    /// </summary>
    public partial class WebViewWindow : Window
    {
        /// <summary>
        /// Format strings whose {0} lands inside a single-quoted JavaScript literal, so values must
        /// pass through EscapeForScript first.
        /// </summary>
        private const String SET_USERNAME = "document.getElementById('email').value='{0}'";
        private const String SET_PASSWORD = "document.getElementById('password').value='{0}'";
        private const String GET_ACTIVE = @"(function() {var activate=document.getElementById('active');
                                                                                            if  (typeof activate === 'undefined') return -1;                   
                                                                                            return  document.getElementById('active').value;})()";
        private const String TEST = "(function() { return 1; })();";

#pragma warning disable 0169
        /// <summary>
        /// A one-shot timer that links DocumentReady to RunScripts. It is created dormant in the
        /// constructor.
        /// </summary>
        protected Timer Timer_RunScripts;


#pragma warning restore 0169




        public WebViewWindow()
        {
            // Set on the shared WebCore before InitializeComponent creates the WebControl from
            // XAML.
            WebCore.ResourceInterceptor = new BridgeBaron.Models.ResourceInterceptor();
            InitializeComponent();
            Timer_RunScripts = new Timer(RunScripts, null, Timeout.Infinite, Timeout.Infinite);
            
           
        }
 
        private void MainFrame_DocumentReady(object sender, UrlEventArgs e)
        {
            // Each DocumentReady re-arms the 4000 ms delay, so loading a new page restarts the
            // wait and the scripts run 4 s after the last page that became ready.
            Timer_RunScripts.Change((int)(4000), Timeout.Infinite);
        }

        private void RunScripts(Object stateInfo)
        {
            

            // Called on a thread-pool thread. It disarms the timer and queues both script steps on
            // the dispatcher, which owns the control, and the dispatcher runs fillin before
            // activate.
            Timer_RunScripts.Change(Timeout.Infinite, Timeout.Infinite);
            try
            {
                this.Dispatcher.BeginInvoke((Action)(() => fillin()));
 
            }
            catch (Exception e)
            {
     
           
            }
            try
            {
                this.Dispatcher.BeginInvoke((Action)(() => activate()));

            }
            catch (Exception e)
            {
           
            }
       }

        public void fillin()
        {
            try
            {
               // Nothing is filled in when no user name is saved, and the password is decrypted
               // only when one is.
               if ((Settings.Default.SavedUser != null) && (Settings.Default.SavedUser.Length > 0))
                 {  
                    MainFrame.ExecuteJavascript(String.Format(SET_USERNAME, EscapeForScript(Settings.Default.SavedUser)));
                    MainFrame.ExecuteJavascript(String.Format(SET_PASSWORD, EscapeForScript(UserCredentials.DecryptPass())));
                 }
            }
            catch (Exception e)
            {

            }
        }

        private static String EscapeForScript(String value)
        {
            if (value == null)
                return String.Empty;
            // Backslashes are doubled first so that the escapes added after them are not doubled
            // again. For example, O'Brien becomes O\'Brien and a line break becomes \n, which
            // keeps the value inside its quotes.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private void activate()
        { 

            try
            {
               
                // Only a string result of exactly "1" counts, and any script error is swallowed.
                if ((string)MainFrame.ExecuteJavascriptWithResult(GET_ACTIVE) == "1")
                {
                     
                    UserCredentials.SaveTime();
     
                    SettingsSingletonModel.Instance.DemoMode = false;
                }
                      
             
            }
            catch (Exception ex)
            {
     
            }
           
        }



        private void MainFrame_LoadingFrameFailed(object sender, LoadingFrameFailedEventArgs e)
        {
            
            Hide();
        }

        private void WebBrowser_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Visibility = Visibility.Collapsed;
            // Cancelling the close keeps the window object alive so it can be shown again. Bounds
            // are saved only when the window is not minimized, so a minimized size is never
            // restored.
            e.Cancel = true;
            if (WindowState != WindowState.Minimized)
            {

                Settings1.Default.WebViewWindowWidth = Width;
                Settings1.Default.WebViewWindowLeft = Left;
                Settings1.Default.WebViewWindowTop = Top;
                Settings1.Default.WebViewWindowHeight = Height;
                Settings1.Default.WebViewWindowState = WindowState;
               Settings1.Default.Save();
            }
        }
        private void MainFrame_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Awesomium.Windows.Controls.WebControl wb = (Awesomium.Windows.Controls.WebControl)sender;
            // Only clicks over a real link target are inspected, and all other clicks pass through
            // to the page.
            if (wb.HasTargetURL && (wb.TargetURL.AbsoluteUri != "about:blank"))
            {
                System.Uri uri = wb.TargetURL;

                if (uri.Scheme.ToLower() == "bridgebaron")
                {
                    if (uri.DnsSafeHost.ToLower() == "localhtml")
                    {

                        MainFrame.Source = FileHelper.getHTMLFile(uri.LocalPath);
                        e.Handled = true;
                    }
                    else if (uri.DnsSafeHost.ToLower() == "closewebview")
                    {
                        Close();
                        e.Handled = true;
                    }


                }
            }
        }

        private void BACK_Click(object sender, RoutedEventArgs e)
        {
            
            if (MainFrame.CanGoBack())
                MainFrame.GoBack();

        }

        private void FORWARD_Click(object sender, RoutedEventArgs e)
        {
            if (MainFrame.CanGoForward())
                MainFrame.GoForward();
        }

        private void HOME_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Source = new System.Uri("https://webservice.publisher.example");

        }

        private void SHOP_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Source = new System.Uri("http://www.publisher.example/our-products");

        }

        private void WebBrowser_Initialized(object sender, EventArgs e)
        {
            // A saved height of 0 means no bounds have been stored yet, so the XAML defaults stay.
            if (Settings1.Default.WebViewWindowHeight != 0)
            {
                Width = Settings1.Default.WebViewWindowWidth;
                Left= Settings1.Default.WebViewWindowLeft;
                Top = Settings1.Default.WebViewWindowTop;
                Height= Settings1.Default.WebViewWindowHeight;
                
                WindowState =  Settings1.Default.WebViewWindowState;
            }
        }

        private void ZOOMIN_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.ZoomIn();
        }

        private void ZOOMOUT_Click(object sender, RoutedEventArgs e)
        {
           MainFrame.ZoomOut();

        }


    }
}
