/*
 * Holds a list of convention card view models and the one currently selected. A single shared
 * instance is created lazily on first access. A change notification is raised only when the
 * selection really changes.
 */
using BridgeBaron.Helpers;
using System.Collections.ObjectModel;
using BridgeBaron.Models;

namespace BridgeBaron.ViewModels
{
    public class ConventionCardWizardViewModel : ViewModelBase
    {
        private ConventionCardViewModel _selectedCard;
        private const string CCFileExtension = ".plist";
        private static ConventionCardWizardViewModel _instance;

        public static ConventionCardWizardViewModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Built on the first read of Instance and reused afterwards; the public
                    // constructor can still create separate instances.
                    _instance = new ConventionCardWizardViewModel();
                }
                return _instance;
            }
        }

        public ConventionCardWizardViewModel()
        {
            ConventionCards = new ObservableCollection<ConventionCardViewModel>();
        }

        public ConventionCardViewModel SelectedCard
        {
            get
            {
                return _selectedCard;
            }
            set
            {
                // Assigning the card that is already selected returns early and raises no
                // notification.
                if (_selectedCard == value) return;
                _selectedCard = value;
                NotifyPropertChanged("SelectedCard");
            }
        }

        public ObservableCollection<ConventionCardViewModel> ConventionCards { get; set; }

        protected override void Unsubscribe()
        {

        }
    }
}
