/*
 * Shows a message window with a title, an HTML message rendered as a flow document, up to three
 * optional buttons and, in the second constructor, an optional labelled text box. Both
 * constructors load the XAML and then call initMessagePopper, which fills the controls and stores
 * the delegate and anchor point. The cancelOnClose flag links the buttons to OnClosing: OK and
 * Neutral clear it, so closing reports nothing more, while any other close, including Cancel and
 * the title-bar close, reports MessageClosedWithCancel. Delegate callbacks are queued on the
 * application dispatcher, so they run after the current handler returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis; //suppress an innocuous false warning about unnecessary cast of xaml-declared member
using Enum = BridgeBaron.Enum;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for MessagePopper.xaml
    /// </summary>
    public partial class MessagePopper
    {
        /// <summary>
        /// Optional receiver of the OK and cancel outcomes; when it is null, closing raises no
        /// callbacks.
        /// </summary>
        private Models.iMessagePopper mDelegate;
        public Enum.ecMessageTags mid;
        /// <summary>
        /// Screen point the window is anchored to; a default (0,0) point, or one with either
        /// coordinate zero, falls back to centering on the screen.
        /// </summary>
        private System.Windows.Point center;
        /// <summary>
        /// Stays true unless OK or Neutral is clicked, and decides in OnClosing whether the close
        /// counts as a cancel.
        /// </summary>
        private bool cancelOnClose = true;

        public Dictionary<string, object> mParams = new Dictionary<string, object>();

        public MessagePopper(Enum.ecMessageTags mid, string title, string Message, string OKButton, string CancelButton = null, string NeutralButton = null, Models.iMessagePopper mDelegate = null, System.Windows.Point center = default(System.Windows.Point))
        {
            InitializeComponent();
            initMessagePopper(mid, title, Message,  OKButton,  CancelButton,  NeutralButton,  mDelegate,  center);
        }

        public MessagePopper(Enum.ecMessageTags mid, string title, string Message, string OKButton, string CancelButton, string NeutralButton, Models.iMessagePopper mDelegate, System.Windows.Point center, string textBoxLabel, string textBoxText)
        {
            InitializeComponent();
            initMessagePopper(mid, title, Message, OKButton, CancelButton, NeutralButton, mDelegate, center);
            // A null label hides the whole input area, and textBoxText is then ignored.
            if (textBoxLabel != null)
            {
                UserInput.Visibility = System.Windows.Visibility.Visible;
                StringResultLabel.Content = textBoxLabel;
                StringResult.Text = textBoxText;
            }
            else
                UserInput.Visibility = System.Windows.Visibility.Collapsed;
        }
        
        public void initMessagePopper(Enum.ecMessageTags mid, string title, string Message, string OKButton, string CancelButton, string NeutralButton, Models.iMessagePopper mDelegate, System.Windows.Point center)
        {
            this.mid = mid;
            this.mDelegate = mDelegate;
            this.MessageTitle.Content = title;

            this.Message.Document = MarkupConverter.HTMLtoXAML.FlowDocumentFromString(Message, System.Windows.TextAlignment.Left);
           

            // A null caption leaves that button's visibility as declared in the XAML; only
            // supplied captions make a button visible.
            if (CancelButton != null)
            {
                this.CancelButton.Content = CancelButton;
                this.CancelButton.Visibility = System.Windows.Visibility.Visible;
            }

            if (OKButton != null)
            {
                this.OKButton.Content = OKButton;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }

            if (NeutralButton != null)
            {
                this.NeutralButton.Content = NeutralButton;
                this.NeutralButton.Visibility = System.Windows.Visibility.Visible;
            }

            this.center = center;
        }

        #region Button Clicks


        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void NeutralButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Neutral closes without either callback, because cancelOnClose is cleared first.
            cancelOnClose = false;
            this.Close();
        }



        

        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            cancelOnClose = false;
            // Setting DialogResult closes a window opened with ShowDialog, which runs OnClosing;
            // cancelOnClose was cleared just before, so that close is not also reported as a
            // cancel.
            DialogResult = true;
            if (mDelegate != null)
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    mDelegate.MessageClosedWithOK(this);
                }));

        }

         
        #endregion
        private void Window_IsVisibleChanged_1(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            try
            {

                // The window is placed with its horizontal middle and its bottom edge on the
                // point: center (800, 600) with Width 400 and Height 200 gives Left 600 and Top
                // 400.
                if ((bool)e.NewValue && center.X != 0 && center.Y != 0)
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    this.Left = center.X - this.Width / 2;
                    this.Top = center.Y - this.Height;
                }
                else
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            catch (Exception)
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Closing is never vetoed here; only the cancel notification depends on cancelOnClose.
            e.Cancel = false;

            if (!cancelOnClose)
                return;

            if (mDelegate != null)
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                mDelegate.MessageClosedWithCancel(this);
            }));

        }


    }
}
