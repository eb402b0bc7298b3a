/*
 * Shows trick counts for you and the opponent, with localized captions, string properties over the
 * two count labels, and a mouse-over handler that reveals the last trick.
 */
using System.Windows;
using System.Windows.Controls;

using System.Diagnostics.CodeAnalysis;

using BridgeBaron.Types;

namespace BridgeBaron.GUI
{
	/// <summary>
	/// Interaction logic for TrickTray.xaml
	/// </summary>
	public partial class TrickTray : UserControl
	{
		public TrickTray()
		{
			// Must run first, because the named labels set below exist only once the XAML is
			// loaded.
			this.InitializeComponent();
			lYou.Content = BBStrings.GetString("You");
			lOpponent.Content = BBStrings.GetString("Opponent");
		}
		
		[System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true), System.ComponentModel.Description("Your Tricks")]
		public string nsTricks
		{
			// The direct cast throws if the label holds content that is not a string.
			get { return (string)nstricks.Content; }
			set { nstricks.Content = value; }
		}
		
		[System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true), System.ComponentModel.Description("Opponents")]
		public string ewTricks
		{
			get { return (string)ewtricks.Content; }
			set { ewtricks.Content = value; }
		}
		
		void onMouseOver(object sender, RoutedEventArgs e)
		{
			TrickLast.Visibility = Visibility.Visible;
		}
	}
}
