/*
 * A dialog for editing a signaling card. It takes its view model from the DataContext and
 * subscribes to the model's save event, which stores the saved card and ends the dialog. Each tab
 * change asks the model to refresh one group of values. The window's size, position and state are
 * restored from and saved to user settings.
 */
using BridgeBaron.Properties;
using BridgeBaron.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for SignalsEditWindow.xaml
    /// </summary>
    public partial class SignalsEditWindow : Window
    {
        public SignalsEditWindow()
        {
            // This is a global trace switch, set before InitializeComponent so the bindings it
            // creates report only critical binding errors.
            System.Diagnostics.PresentationTraceSources.DataBindingSource.Switch.Level =
                System.Diagnostics.SourceLevels.Critical;
            InitializeComponent();
            this.DataContextChanged += SignalsEditWindow_DataContextChanged;
            this.Loaded += SignalsEditWindow_Loaded;
        }

        private SignalingVersionViewModel _model;

        public SignalingVersionViewModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private BridgeBaron.Models.ConventionCardModels.SignalingCard _newCard;
        public BridgeBaron.Models.ConventionCardModels.SignalingCard NewCard
        {
            get { return _newCard; }
            set { _newCard = value; }
        }

        private void SignalsEditWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is SignalingVersionViewModel)
            {
                Model = e.NewValue as SignalingVersionViewModel;
                if (Model != null)
                {
                    // Removing the handler before adding it keeps one subscription when the same
                    // model is assigned again.
                    Model.OnSaved -= _model_OnSaved;
                }
                Model.OnSaved += _model_OnSaved;
            }
        }

        private void _model_OnSaved(Models.ConventionCardModels.SignalingCard obj)
        {
            NewCard = obj;
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // true, and NewCard holds the card for the caller.
            this.DialogResult = true;
        }

        private void SignalsEditWindow_Initialized(object sender, EventArgs e) //Position Window
        {
            Top = Settings1.Default.SignalsEditWindowTop;
            Left = Settings1.Default.SignalsEditWindowLeft;
            // Stored sizes of 100 or less for height, and 150 or less for width, are ignored so
            // the XAML defaults apply.
            if (Settings1.Default.SignalsEditWindowHeight > 100) this.Height = Settings1.Default.SignalsEditWindowHeight;
            if (Settings1.Default.SignalsEditWindowWidth > 150) this.Width = Settings1.Default.SignalsEditWindowWidth;
            WindowState = Settings1.Default.SignalsEditWindowState;
        }

        private void SignalsEditWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) //Save Window Position
        {
            // A minimized window keeps the previously saved values.
            if (WindowState != System.Windows.WindowState.Minimized)
            {
                Settings1.Default.SignalsEditWindowTop = this.Top;
                Settings1.Default.SignalsEditWindowLeft = this.Left;
                Settings1.Default.SignalsEditWindowHeight = this.Height;
                Settings1.Default.SignalsEditWindowWidth = this.Width;
                Settings1.Default.SignalsEditWindowState = this.WindowState;
                Settings1.Default.Save();
            }
        }

        private void SignalsEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached only after loading, so group 0 is refreshed explicitly here.
            this.MainTabControl.SelectionChanged += MainTabControl_SelectionChanged;
            Model.RefreshGroupValues(0);
        }

        private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int i = this.MainTabControl.SelectedIndex;
            // Tabs map to group indexes: tabs 0 and 1 stay, tabs 2 to 4 drop by one (tab 3 gives
            // 2), and tab 5 and above drop by two (tab 6 gives 4).
            if (i > 1)
            {
                if (i > 4)
                {
                    i = i - 2;
                }
                else
                {
                    i--;
                }
            }
            Model.RefreshGroupValues(i);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            Close();
        }


    }
}
