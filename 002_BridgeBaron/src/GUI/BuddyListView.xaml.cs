using System;
using System.Collections;
using System.Windows.Controls;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for BuddyListView.xaml: the buddy and player list of a
    /// PlayerProfileViewModel. SelectionChanged passes the selected users.
    /// </summary>
    public partial class BuddyListView : UserControl
    {
        public event Action<IList> SelectionChanged;

        public BuddyListView()
        {
            InitializeComponent();
        }

        public PlayerProfileViewModel Model
        {
            get { return DataContext as PlayerProfileViewModel; }
        }

        private void UsersListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(UsersListBox.SelectedItems);
        }
    }
}
