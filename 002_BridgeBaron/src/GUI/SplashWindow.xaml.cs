using System.Reflection;
using System.Diagnostics.CodeAnalysis; //suppress an innocuous false warning about unnecessary cast of xaml-declared member

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow
    {
        public SplashWindow()
        {
            InitializeComponent();
            // Shows the executing assembly's version number.
            Label_version.Content = Assembly.GetExecutingAssembly().GetName().Version;
            // The language setting is compared after ToLower, so "FRA" and "fra" match. Any other
            // value keeps the label text from the XAML.
            if (Properties.Settings.Default.Language.ToLower() == "fra")
                Label_Loading.Content = "Loading ...";
            else if (Properties.Settings.Default.Language.ToLower() == "deu")
                Label_Loading.Content = "Loading ...";
        }
    }
}
