/*
 * Settings dialog that binds the north-south and east-west signaling views to view models for the
 * chosen agreements. It restores and saves its own position and size through Settings1. One
 * print-preview button and one reset button act on whichever tab is selected. Tabs 0 and 1 are
 * reset through the SettingsViewModel in DataContext. Tabs 2 and 3 hold the north-south and
 * east-west convention cards, and tabs 4 and 5 the north-south and east-west signaling agreements.
 * Signaling lookups fall back to the first available card when the stored name matches none, so
 * AvailableSignalingCards must not be empty.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Controllers;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.ViewModels;
using BridgeBaron.Properties;
using System.IO;

namespace BridgeBaron.GUI
{
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            this.InitializeComponent();

            // The EW view gets the card whose name equals the stored EW agreement, else the first
            // card; SaveOnChange is set for both views here, while the preview view models built
            // further down leave it unset.
            if (SettingsSingletonModel.Instance.AvailableSignalingCards.Any(it => it.Name == SettingsSingletonModel.Instance.EWSignalingAgreement))
                this.EWSignalingView.DataContext = new SignalingVersionViewModel(SettingsSingletonModel.Instance.AvailableSignalingCards.First(it => it.Name == SettingsSingletonModel.Instance.EWSignalingAgreement))
                {
                    SaveOnChange = true
                };
            else
                this.EWSignalingView.DataContext = new SignalingVersionViewModel(SettingsSingletonModel.Instance.AvailableSignalingCards.First())
                {
                    SaveOnChange = true
                };

            // Same choice for the NS view, driven by the NS agreement name.
            if (SettingsSingletonModel.Instance.AvailableSignalingCards.Any(it => it.Name == SettingsSingletonModel.Instance.NSSignalingAgreement))
                this.NSSignalingView.DataContext = new SignalingVersionViewModel(SettingsSingletonModel.Instance.AvailableSignalingCards.First(it => it.Name == SettingsSingletonModel.Instance.NSSignalingAgreement))
                {
                    SaveOnChange = true
                };
            else
                this.NSSignalingView.DataContext = new SignalingVersionViewModel(SettingsSingletonModel.Instance.AvailableSignalingCards.First())
                {
                    SaveOnChange = true
                };

        }

        /// <summary>
        /// The available signaling card with this name, or the first available card when none has
        /// it.
        /// </summary>
        private static SignalingCard SignalingCardNamed(string name)
        {
            // FirstOrDefault gives null when no name matches, so ?? falls back to the first card;
            // First throws InvalidOperationException if the list is empty.
            return SettingsSingletonModel.Instance.AvailableSignalingCards.FirstOrDefault(it => it.Name == name)
                ?? SettingsSingletonModel.Instance.AvailableSignalingCards.First();
        }

        private void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Each load opens a separate preview of the NS agreement next to this window, built
            // the same way as in Button_Print_Click with LoadValues called before the preview is
            // shown.
            SignalingCard signalingCardForNS = SignalingCardNamed(SettingsSingletonModel.Instance.NSSignalingAgreement);
            SignalingVersionViewModel svvm = new SignalingVersionViewModel(signalingCardForNS);
            svvm.LoadValues();
            SignalingVersionPreviewWindow svpw = new SignalingVersionPreviewWindow(svvm.DisplayName) { DataContext = svvm };
            svpw.Show();
        }

        private void DoneButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void SettingsWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Bounds are not saved while minimized, so the values from the last non-minimized
            // close stay stored and the stored state is never set to Minimized here.
            if (WindowState != WindowState.Minimized)
            {
                Settings1.Default.SettingWindowTop = Top;
                Settings1.Default.SettingWindowLeft = Left;
                Settings1.Default.SettingWindowHeight = Height;
                Settings1.Default.SettingWindowWidth = Width;
                Settings1.Default.SettingWindowState = WindowState;
                Settings1.Default.Save();
            }
        }

        private void SettingsWindow_OnInitialized(object sender, EventArgs e)
        {
            // Puts back the geometry and window state that SettingsWindow_OnClosing stored.
            Top = Settings1.Default.SettingWindowTop;
            Left = Settings1.Default.SettingWindowLeft;
            Height = Settings1.Default.SettingWindowHeight;
            Width = Settings1.Default.SettingWindowWidth;
            WindowState = Settings1.Default.SettingWindowState;
        }

        private void Button_Print_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tabs.SelectedIndex == 2 || this.Tabs.SelectedIndex == 3)
            {
                ConventionCard conventionCard = null;
                // Unlike the signaling tabs there is no fallback: First needs a card whose name
                // equals the stored setting and throws InvalidOperationException when none
                // matches.
                if (this.Tabs.SelectedIndex == 2)
                    conventionCard = SettingsSingletonModel.Instance.AvailableConventionCards.First(it => it.Name == SettingsSingletonModel.Instance.NSConventionCard);
                else
                    conventionCard = SettingsSingletonModel.Instance.AvailableConventionCards.First(it => it.Name == SettingsSingletonModel.Instance.EWConventionCard);

                // The convention card view model is built from the customConventionCard25.plist
                // file in the shared data folder together with the chosen card.
                string path = Path.Combine(FileHelper.SharedDataFilesPath, "customConventionCard25.plist");
                ConventionCardViewModel CCVM = new ConventionCardViewModel(path, conventionCard);

                ConventionCardPreviewWindow prevw = new ConventionCardPreviewWindow { DataContext = CCVM };
                prevw.Show();
            }
            else
            {
                if (this.Tabs.SelectedIndex == 4 || this.Tabs.SelectedIndex == 5)
                {
                    SignalingCard SC = null;
                    // Tab 4 is NS and tab 5 is EW; SignalingCardNamed falls back to the first card
                    // for an unknown name.
                    if (this.Tabs.SelectedIndex == 4)
                        SC = SignalingCardNamed(SettingsSingletonModel.Instance.NSSignalingAgreement);
                    else
                        SC = SignalingCardNamed(SettingsSingletonModel.Instance.EWSignalingAgreement);

                    SignalingVersionViewModel signalingCardViewModel = new SignalingVersionViewModel(SC);
                    signalingCardViewModel.LoadValues();
                    SignalingVersionPreviewWindow svpw = new SignalingVersionPreviewWindow(signalingCardViewModel.DisplayName) { DataContext = signalingCardViewModel };
                    svpw.Show();
                }
            }
        }

        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Print shows for index 2 and above, the card tabs that Button_Print_Click handles;
            // indexes 0 and 1, and -1 when nothing is selected, collapse it.
            if ((this.Tabs.SelectedIndex > 1))
                this.Button_Print.Visibility = Visibility.Visible;
            else
                this.Button_Print.Visibility = Visibility.Collapsed;
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the Settings.html help page in the shared web view.
            WebViewController.Instance.loadURL(new Uri(FileHelper.getGenHelpFile("Settings.html")));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var tab = Tabs.SelectedIndex;
            // Resets only the selected tab; any index outside 0 to 5 does nothing.
            switch (tab)
            {
                case 0:
                {
                    // The direct cast throws InvalidCastException if DataContext is not a
                    // SettingsViewModel.
                    var x = (SettingsViewModel)DataContext;
                    x.ResetTab_0();
                    break;
                }
                case 1:
                {
                    var x = (SettingsViewModel)DataContext;
                    x.ResetTab_1();
                    break;
                }
                case 2:
                    // A convention-card tab resets by setting its selector to the
                    // DefaultConventionCard application setting.
                    this.NSSimpleConventionCard.SelectCC.CurrentValue = (string) Settings.Default["DefaultConventionCard"];
                    break;
                case 3:
                    this.EWSimpleConventionCard.SelectCC.CurrentValue = (string)Settings.Default["DefaultConventionCard"];
                    break;
                case 4:
                    // Calls the view's own reset click handler directly, passing null for sender
                    // and event args.
                    this.NSSignalingView.Button_Reset_Click(null, null);
                    break;
                case 5:
                    this.EWSignalingView.Button_Reset_Click(null, null);
                    break;

            }
        }
    }
}
