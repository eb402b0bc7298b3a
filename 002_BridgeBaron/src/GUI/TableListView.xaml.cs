/*
 * Code-behind for a table list view driven by a TableListViewModel. On load it asks the view model
 * to load tables, relays the view model's close notification through its own OnClose event, and
 * passes clicked user names to FindPlayer. Creating a table shows a demo-mode message dialog or
 * opens a modal CreateTableWindow, whose view model goes to the list view model on confirmation.
 * Its popper callbacks open account activation or purchase pages in the web view controller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using BridgeBaron.Models;
using BridgeBaron.ViewModels;
using BridgeBaron.Controllers;

namespace BridgeBaron.GUI 
{
    /// <summary>
    /// Interaction logic for TableListView.xaml
    /// </summary>
    public partial class TableListView : UserControl,iMessagePopper  
    {
        public event Action<string> UserClicked;
        public event Action OnClose;

        public TableListView()
        {
            InitializeComponent();        
            // The OnClosed subscription is made in the context-change handler, so it attaches to
            // whichever TableListViewModel becomes the data context.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(TableListView_DataContextChanged);
            Loaded += new RoutedEventHandler(TableListView_Loaded);

            // The control subscribes to its own event, so a clicked name always reaches the view
            // model first. Handlers added later run after it.
            UserClicked += new Action<string>(TableListView_UserClicked); 
        }

        void TableListView_UserClicked(string playerName)
        {
            TableListViewModel vm = DataContext as TableListViewModel;
            // Requires the data context to be a TableListViewModel at click time.
            vm.FindPlayer(playerName);
            
        }       

        void TableListView_Loaded(object sender, RoutedEventArgs e)
        {

            // Loaded can fire again when the control re-enters the visual tree, reloading the
            // tables each time.
            if (DataContext is TableListViewModel) {
                (DataContext as TableListViewModel).LoadTables(); 
            
            }   
        }

        void TableListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is TableListViewModel)
                (DataContext as TableListViewModel).OnClosed += TableListView_OnClosed;

        }

        void TableListView_OnClosed()
        {
            OnClose?.Invoke();
        }

        private void CreateTableBtn_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode no table window opens. Instead a dialog offering Activate and Purchase
            // is shown, with this control passed as its callback target.
            if (SettingsSingletonModel.Instance.DemoMode)
            {
                MessagePopper mp = new MessagePopper(BridgeBaron.Enum.ecMessageTags.NO_TAG, Types.BBStrings.GetString("DEMO"),
                    Types.BBStrings.GetString("DemoOnlinePlayDeal"), Types.BBStrings.GetString("Activate"), Types.BBStrings.GetString("Purchase"),
                Types.BBStrings.GetString("OK"), this, new System.Windows.Point()); 
                mp.ShowDialog();
            }
            else
            {
                // Setting the containing window as owner ties the modal dialog to it.
                Window owner = Window.GetWindow(this);
                CreateTableWindow window = new CreateTableWindow()
                {
                    Owner = owner,
                    DataContext = new CreateTableViewModel()
                };

                bool? popupResult = window.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true creates a table.
                // Cancel or closing the window does nothing.
                if (popupResult == true) 
                {
                    // The view model the window was given carries the user's entries back to the
                    // list view model.
                    CreateTableViewModel vm = window.DataContext as CreateTableViewModel;
                    TableListViewModel tableListModel = DataContext as TableListViewModel;
                    tableListModel.CreateTableFromModel(vm);
                }
            }
        }

        private void UserNameTextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {

            TextBlock textBlock = sender as TextBlock;
            // Only TextBlock senders carry a user name. Any other sender is ignored.
            if (textBlock == null)
                return;
            if (UserClicked != null)
            {
                UserClicked(textBlock.Text);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the account page in the web view, passing the current language and affiliate
            // ID as query parameters.
            WebViewController.Instance.loadURL(new Uri(" http://webservice.vendor.example/index.php?route=account/account&language=" + BridgeBaron.Models.SettingsSingletonModel.Instance.Language + "&tracking=" + Properties.Settings.Default.AffiliateID));
        }

        #region IPopper

         public virtual void MessageClosedWithOK(MessagePopper message) 
         {
             
             
             // The activation URL combines a fixed app group ID, the machine identifier from
             // ComputerID, the language and the affiliate ID.
             WebViewController.Instance.loadURL(new Uri("http://webservice.vendor.example/index.php?route=account/activation_login&appgroupID=" + 11 + "&HFID=" + ComputerID.StringValue()
                + "&language=" + BridgeBaron.Models.SettingsSingletonModel.Instance.Language + "&tracking=" + BridgeBaron.Properties.Settings.Default.AffiliateID));
         }
         public virtual void MessageClosedWithCancel(MessagePopper message) 
         {
             // An affiliate ID of "0" opens the site root without tracking. Any other ID opens the
             // BridgeBaron page tagged with it.
             if (Properties.Settings.Default.AffiliateID == "0")
                 WebViewController.Instance.loadURL(new Uri("http://webservice.vendor.example" ));
             else
                WebViewController.Instance.loadURL(new Uri("http://www.vendor.example/BridgeBaron?tracking=" + Properties.Settings.Default.AffiliateID));
         }
         #endregion
    }
}
