/*
 * A player's tray control that shows two labels, a host marker, a chat bubble that closes after a
 * delay and a waiting indicator that appears after a delay. Two one-shot System.Threading timers
 * drive the timed parts. ShowMessage arms the bubble-close timer. Setting IsHighlighted to true
 * arms the waiting timer, and setting it to false cancels that timer and clears the indicator.
 * Timer callbacks arrive on a thread-pool thread, so each one stops its timer and queues its UI
 * change on the control's Dispatcher, and Dispose releases both timers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Models;
using System.Threading;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for HandTray.xaml
    /// </summary>
    public partial class HandTray : UserControl, IDisposable
    {
        // Methods for making chat boxes pop.

        private volatile Timer Timer_delayedCloseChatMessage;
        /// <summary>
        /// Fires once, isWaitingDelay ms after highlighting, unless un-highlighting cancels it
        /// first.
        /// </summary>
        private volatile Timer Timer_delayed_ShowIsWaiting;
        /// <summary>
        /// Milliseconds a chat bubble stays up: 3000 ms is 3 s after the latest ShowMessage.
        /// </summary>
        private const int messageShowTime = 3000;
        private const int isWaitingDelay = 1500;

        public void Dispose()
        {
            // Any exception from disposal is swallowed, so Dispose itself does not throw.
            try
            {
                Timer_delayedCloseChatMessage.Dispose();
                Timer_delayed_ShowIsWaiting.Dispose();
            
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Read by OnIsHighlightedChanged: outside online mode, a tray with Position 2 never gets
        /// the delayed waiting indicator.
        /// </summary>
        public int Position = 0;
        public HandTray()
        {
            InitializeComponent();
            this.Cursor = Cursors.Hand;
            // Both timers start dormant with an Infinite due time, and they only run once Change
            // is given a finite delay.
            Timer_delayedCloseChatMessage = new Timer(ProcessCloseChatMessage, null, Timeout.Infinite, Timeout.Infinite);
            Timer_delayed_ShowIsWaiting = new Timer(ProcessShowIsWaiting, null, Timeout.Infinite, Timeout.Infinite);


        }

        // dumping timer closure for the WPF dispatcher to prevent UI lockup

        private void ProcessCloseChatMessage(Object stateInfo)
        {
            // Runs on a thread-pool thread. Change(Infinite) keeps the one-shot timer disarmed,
            // and BeginInvoke hands the UI work to the dispatcher because WPF elements may only be
            // touched on their owning thread.
            Timer_delayedCloseChatMessage.Change(Timeout.Infinite, Timeout.Infinite);
            this.Dispatcher.BeginInvoke((Action)(() => ExecuteCloseChatMessage()));
        }

        // sends the functional logic at the UI dispatcher

        private void ExecuteCloseChatMessage()
        {
            MessagePoper.Visibility = Visibility.Hidden;
        }

        // dumping timer closure for the WPF dispatcher to prevent UI lockup

        private void ProcessShowIsWaiting(Object stateInfo)
        {
            Timer_delayed_ShowIsWaiting.Change(Timeout.Infinite, Timeout.Infinite);
            this.Dispatcher.BeginInvoke((Action)(() => ExecuteShowIsWaiting()));
        }

        // sends the functional logic at the UI dispatcher

        private void ExecuteShowIsWaiting()
        {
            IsWaiting = true;
        }

        // Custom control properties

        public static DependencyProperty IsWaitingProperty = DependencyProperty.Register("IsWaiting", typeof(Boolean), typeof(HandTray), new FrameworkPropertyMetadata(false));


        public Boolean IsWaiting
        {
 
            get
            {
                return (bool)GetValue(IsWaitingProperty);
            }
            set
            {
                SetValue(IsWaitingProperty, value);
            }
        }

        /// <summary>
        /// Reads and writes PrimaryLabel.Content directly rather than through a dependency
        /// property, so it cannot be a binding target, and reading it yields null until a value is
        /// set.
        /// </summary>
        [System.ComponentModel.Description("Set left text")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public String pLabel
        {
            get
            {
                return (String)PrimaryLabel.Content;
 
            }
            set
            {
                PrimaryLabel.Content = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Set center text")]
        public String sLabel
        {
            get
            {
                return (String)SecondaryLabel.Content;

            }
            set
            {
                SecondaryLabel.Content = value;
            }
        }

        public static DependencyProperty IsHostProperty = DependencyProperty.Register("IsHost", typeof(Boolean), typeof(HandTray), new FrameworkPropertyMetadata(false));
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Is Host")]
        [System.ComponentModel.Browsable(true)]
        public Boolean IsHost
        {

            get
            {
                return (bool)GetValue(IsHostProperty);
            }
            set
            {
                // HostLabel is updated only when the value is assigned through this setter. A
                // binding or a direct SetValue on IsHostProperty changes the value without
                // touching HostLabel.
                if (value)
                    HostLabel.Visibility = Visibility.Visible;
                else
                    HostLabel.Visibility = Visibility.Hidden;
                SetValue(IsHostProperty, value);
            }

        }

        /// <summary>
        /// Registered with a change callback, so the highlighting logic runs however the value is
        /// set, including through bindings.
        /// </summary>
        public static DependencyProperty IsHighlightedProperty = DependencyProperty.Register("IsHighlighted", typeof(Boolean), typeof(HandTray), new FrameworkPropertyMetadata(false, OnIsHighlightedChanged));

        [System.ComponentModel.Description("Highlight Tray")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public Boolean IsHighlighted
        {

            get
            {
                return (Boolean)GetValue(IsHighlightedProperty);
            }
            set
            {
                SetValue(IsHighlightedProperty, value);

            }
        }

        private static void OnIsHighlightedChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            HandTray _source = source as HandTray;

            try
            {
                // When highlighting starts with online mode off, Position 2 arms no timer. Any
                // other Position arms a 1500 ms delay before IsWaiting turns true.
                if (((bool)e.NewValue == true))
                {
 
                    if (((GameManager.gameData.OnlineBridgeMode == true) || (_source.Position != 2)))
                        _source.Timer_delayed_ShowIsWaiting.Change(isWaitingDelay, Timeout.Infinite);
                  
                }
                else
                {
                    // Losing the highlight cancels a pending waiting timer, clears the indicator
                    // and hides the force button.
                    _source.Timer_delayed_ShowIsWaiting.Change(Timeout.Infinite, Timeout.Infinite);
                    _source.IsWaiting = false;
                    _source.forceButton.Visibility = Visibility.Collapsed;
        
  
                }
            }
            catch (Exception ex) {
                    MessageBox.Show("isDummy: "+ex.Message);
            }

        }

        #region Event Handlers



        private void ForceBidPlay(object sender, RoutedEventArgs e)
        {
           forceButton.Visibility = Visibility.Collapsed;
           GameManager.Instance.Request_TC_stop();

        }

        #endregion


        public void ShowMessage(String message)
        {
            MessageBlock.Text = message;
            
          MessagePoper.Visibility = Visibility.Visible;
          // Re-arming restarts the countdown, so a second message sent within 3 s keeps the bubble
          // up for a full 3 s from the newest one.
          Timer_delayedCloseChatMessage.Change(messageShowTime, Timeout.Infinite);
        }



        private void HideMessage()
        {
          MessagePoper.Visibility = Visibility.Hidden; 
        }
       


    }
}
