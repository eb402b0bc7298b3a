/*
 * Code-behind for a WPF window whose layout and behavior come entirely from its XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace BridgeBaron.GUI {
    /// <summary>
    /// Interaction logic for MyDealListWindow.xaml
    /// </summary>
    public partial class MyDealListWindow : Window {
        public MyDealListWindow() {
            // Builds the XAML-defined content; named elements stay unset until this call returns.
            this.InitializeComponent();
        }
    }
}
