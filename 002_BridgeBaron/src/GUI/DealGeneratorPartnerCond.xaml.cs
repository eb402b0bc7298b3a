/*
 * A user control that exposes its group box's header text and font size as designer-visible
 * properties, so a caller can label and size it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace BridgeBaron.GUI
{
	/// <summary>
	/// Interaction logic for DealGeneratorPartnerCond.xaml
	/// </summary>
	public partial class DealGeneratorPartnerCond : UserControl
	{
		#region Constructors

		public DealGeneratorPartnerCond()
		{
			this.InitializeComponent();
		}
		#endregion
		#region Public properties

		[Description("Group Header")]
		[Category("Appearance")]
		[Browsable(true)]
		public String Header
		{
			get
			{
				// Header is stored as object; the direct cast throws if non-string content was put
				// there.
				return ((String)PlayerGroupBox.Header);
			}
			set
			{
				PlayerGroupBox.Header = value;
			}
		}
		[Browsable(true)]
		[Description("Group Header Font Size")]
		[Category("Text")]
		public double HeaderFontSize
		{
			get
			{
				return (PlayerGroupBox.FontSize);
			}
			set
			{
				// FontSize is inherited in WPF, so child controls without their own size change
				// too, not only the header.
				PlayerGroupBox.FontSize = value;
			}
		}

		#endregion
	}
}
