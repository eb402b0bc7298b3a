using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.Types;
using BridgeBaron.Models;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for AuctionKeyBoard.xaml
    /// </summary>
    public partial class AuctionKeyBoard : UserControl
    {
        #region Delegate access
        /// <summary>
        /// Delegate
        /// </summary>
        private iKeyBoardDelegate _delKeyBoardDel;
        /// <summary>
        /// Must be set before any key is pressed, since every handler calls it without a null
        /// check.
        /// </summary>
        public iKeyBoardDelegate Delegate
        {
            get { return _delKeyBoardDel; }
            set { _delKeyBoardDel = value; }
        }
        #endregion

        #region Constructor
        public AuctionKeyBoard()
        {
            InitializeComponent();
        }

        private void makeCall(object sender, RoutedEventArgs e)
        {
            // Tag is the key code: 0 Pass, 36 X, 37 XX, 38 Any, bids (level - 1) * 5 + strain, so
            // 3♥ = 2 * 5 + 3 = 13. The delegate takes call values: level * 16 + strain (0..4),
            // 0 Pass, 1 X, 2 XX, -1 Any.
            int tag = Convert.ToInt32(((Button)sender).Tag);
            Delegate.MakeCall(tag == 0 ? 0 : tag == 36 ? 1 : tag == 37 ? 2 : tag == 38 ? -1 : ((tag - 1) / 5 + 1) * 16 + (tag - 1) % 5);
        }

        private void actionUndo(object sender, RoutedEventArgs e)
        {
            Delegate.Undo();
        }

        private void showHint(object sender, RoutedEventArgs e)
        {
            Delegate.AuctionHint();
        }
        #endregion
    }
}
