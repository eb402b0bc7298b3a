/*
 * An About window that shows this computer's identifier and, when its button is clicked, asks the
 * shared WebViewController instance to open a fixed web address.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using BridgeBaron.Controllers;
using BridgeBaron.Models;
using System.Diagnostics.CodeAnalysis;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for AboutProduct.xaml
    /// </summary>
    public partial class AboutProduct : Window
    {
        #region Constructor
        public AboutProduct()
        {

            InitializeComponent();
            // The identifier is read once, at construction, so the label keeps that value while
            // the window stays open.
            string computerID = ComputerID.StringValue();
            ComputerIDLabel.Content = computerID;
        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            WebViewController.Instance.loadURL(new Uri("http://www.vendor.example"));
        }
    }
}
