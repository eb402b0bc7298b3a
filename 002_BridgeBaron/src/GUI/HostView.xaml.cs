/*
 * Keeps a window's placement across runs and ties the window's lifetime to its table list. On
 * initialization, position, size and window state are read from application settings. On closing
 * they are written back and saved. Once closed, the data context is disposed, and a close event
 * from the table list closes the window.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for HostView.xaml
    /// </summary>
    public partial class HostView
    {
        private WindowState mystate;

        public HostView()
        {
            InitializeComponent();
            // Hooked here: the markup compiler connects no event of a control from this assembly.
            TableList.OnClose += TableListView_OnOnClose;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The data context is disposed only if it implements IDisposable. This happens before
            // base.OnClosed raises the Closed event, so Closed subscribers see a context that is
            // already disposed.
            var disposableDataContext = DataContext as IDisposable;
            if (disposableDataContext != null) disposableDataContext.Dispose();
            base.OnClosed(e);
        }

        private void HostView_OnInitialized(object sender, EventArgs e)
        {
            Top = Properties.Settings1.Default.TableListViewTop;
            Left = Properties.Settings1.Default.TableListViewLeft;
            Height = Properties.Settings1.Default.TableListViewHeight;
            Width = Properties.Settings1.Default.TableListViewWidth;
            WindowState = Properties.Settings1.Default.TableListViewState;
        }

        private void HostView_OnClosing(object sender, CancelEventArgs e)
        {
            // A minimized window saves nothing, so the settings keep the placement last saved from
            // a normal or maximized window and never store a minimized state to reopen in.
            if (WindowState == WindowState.Minimized) return;
            Properties.Settings1.Default.TableListViewTop = Top;
            Properties.Settings1.Default.TableListViewLeft = Left;
            Properties.Settings1.Default.TableListViewHeight = Height;
            Properties.Settings1.Default.TableListViewWidth = Width;
            Properties.Settings1.Default.TableListViewState = WindowState;
            Properties.Settings1.Default.Save();
        }

        private void TableListView_OnOnClose()
        {
            Close();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }
    }
}
