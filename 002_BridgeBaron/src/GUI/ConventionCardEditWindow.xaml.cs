using System.Windows;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Edits the card that the wizard has selected. Finish saves it through the card's view
    /// model, and the window then closes with a true result.
    /// </summary>
    public partial class ConventionCardEditWindow : Window
    {
        public ConventionCardEditWindow()
        {
            InitializeComponent();
            ConventionCardViewModel model = ConventionCardWizardViewModel.Instance.SelectedCard;
            DataContext = model;
            if (model != null) model.OnSaved += () => DialogResult = true;
        }
    }
}
