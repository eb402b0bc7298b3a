/*
 * Backs an editor for a custom convention card. It reads slot variable definitions from a plist
 * into groups and a flat list, then fills each variable's value and editability from a chosen
 * template card's engine. The parameterless constructor uses a fixed shared-data file and has no
 * CurrentCard. The other constructor works from a base card and selects the template with the same
 * name. Setting Template loads the template into CurrentCard, refreshes the variables and resets
 * the name to "Custom" unless the user has typed one. Finish names, saves and registers the card,
 * then raises OnSaved.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using BridgeBaron.Commands;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using BridgeBaron.Types;

namespace BridgeBaron.ViewModels
{
    public class ConventionCardViewModel : ViewModelBase
    {
        /// <summary>
        /// Created on the first read of Instance with the parameterless constructor, so the shared
        /// instance never has a CurrentCard.
        /// </summary>
        private static ConventionCardViewModel _conventionCardViewModel;
        public static ConventionCardViewModel Instance
        {
            get { return _conventionCardViewModel ?? (_conventionCardViewModel = new ConventionCardViewModel()); }
        }

        private readonly string _fileName;
        public string FileName
        {
            get { return _fileName; }
        }

        private readonly ConventionCardsPListReader _pListReader;

        private ICommand _finishCommand;
        public ICommand FinishCommand
        {
            get { return _finishCommand; }
        }

        public bool IsPrecision
        {
            get
            {
                // A null template gives false; otherwise the engine's BIDDING_SYSTEM slot must
                // hold exactly "PRECISION".
                return Template != null && Template.engineCC.strValueForSlot("BIDDING_SYSTEM") == "PRECISION";
            }
        }

        private string _cardName;
        public string CardName
        {
            get { return _cardName; }
            set
            {
                if (_cardName == value) return;
                // Only a real change marks the name as edited, so assigning the current value
                // again leaves template changes free to reset it.
                _isNameEdited = true;
                _cardName = value;
                NotifyPropertChanged("CardName");
            }
        }
        
        public string BiddingSystem
        {
            get 
            {
                if (Template == null)
                    return null;
                // The mapped value feeds both the stored name and, through BBStrings, the display
                // title in FinishCommandExecute.
                return Conventions.ConventionForString(Template.engineCC.strValueForSlot("BIDDING_SYSTEM"));
            }
        }

        public ConventionCardViewModel()
        {
            // CurrentCard stays null on this path, so LoadVariables marks every variable editable
            // and the Template setter skips copying into a card.
            _fileName = Path.Combine(FileHelper.SharedDataFilesPath, "customConventionCard25.plist");

            VariableGroups = new ObservableCollection<PListItemViewModel>();
            Variables = new ObservableCollection<PListVariableViewModel>();
            TemplatesList = new ObservableCollection<ConventionCard>();

            foreach (var template in SettingsSingletonModel.Instance.AvailableConventionCards)
                TemplatesList.Add(template);

            _pListReader = new ConventionCardsPListReader();
            _pListReader.Load(_fileName);
            // This must follow Load because it walks the reader's PLists.
            LoadVariables();

            _finishCommand = new RelayCommand(FinishCommandExecute);
        }

        public ConventionCardViewModel(String fileName, ConventionCard baseCard)
        {
            _fileName = fileName;

            VariableGroups = new ObservableCollection<PListItemViewModel>();
            Variables = new ObservableCollection<PListVariableViewModel>();
            TemplatesList = new ObservableCollection<ConventionCard>();

            // CurrentCard is built before LoadVariables so that each variable's editability comes
            // from the base card's engine locks.
            CurrentCard = new ConventionCard(baseCard.FilePath, true);
            CurrentCard.engineCC = baseCard.engineCC;

            foreach (var template in SettingsSingletonModel.Instance.AvailableConventionCards)
                TemplatesList.Add(template);

            _pListReader = new ConventionCardsPListReader();
            // Each "//" in the path becomes a single backslash before the file is read.
            _pListReader.Load(_fileName.Replace("//", @"\"));
            LoadVariables();

            // Template is set last, once Variables is filled, so its setter can push values into
            // them; if no template name matches, Template stays null and no template values are
            // applied.
            if (TemplatesList.Any(it => it.Name == baseCard.Name) )
                Template = TemplatesList.First(it => it.Name == baseCard.Name);

            _finishCommand = new RelayCommand(FinishCommandExecute);
        }

        public event Action OnSaved;

        /// <summary>
        /// While false, every template change overwrites the name with "Custom".
        /// </summary>
        private bool _isNameEdited = false;

        protected override void Unsubscribe()
        {
        }

        private ConventionCard _template;
        public ConventionCard Template
        {
            get { return _template; }
            set
            {
                // Reassigning the same template does nothing, so values are not reloaded and the
                // name is not reset.
                if (_template == value) return;
                _template = value;

                if (Template != null && CurrentCard != null)
                {
                    // The template is loaded from its engine first; CurrentCard then takes that
                    // engine and file path and reloads itself from it.
                    Template.loadCardFromEngine();
                    CurrentCard.engineCC = Template.engineCC;
                    CurrentCard.FilePath = Template.FilePath;
                    CurrentCard.loadCardFromEngine();
                }

                if (Template != null)
                    LoadValuesFromTemplate();
                NotifyPropertChanged("Template");
                NotifyPropertChanged("BiddingSystem");
                if (!_isNameEdited)
                {
                    _cardName = "Custom";
                    NotifyPropertChanged("CardName");
                }
                NotifyPropertChanged("IsPrecision");
            }
        }

        public ObservableCollection<PListItemViewModel> VariableGroups { get; set; }

        public ObservableCollection<ConventionCard> TemplatesList { get; set; }

        public ObservableCollection<PListVariableViewModel> Variables { get; set; }

        public ConventionCard CurrentCard { get; set; }

        private void FinishCommandExecute()
        {
            // The stored name uses the raw bidding system and the title uses its localized string.
            // For example, system "X" with name "Custom" gives Name "X - Custom". The name is also
            // the file name, so a character that a file name cannot hold becomes "_".
            CurrentCard.Name = FileHelper.CardFileName(BiddingSystem + " - " + CardName);
            CurrentCard.DisplayTitle = BBStrings.GetString(BiddingSystem) + " - " + CardName;
            // The card is saved first, then the available card list is reloaded with this card,
            // and only then are OnSaved listeners called.
            CurrentCard.saveConventionCard();
            SettingsSingletonModel.Instance.loadAvailableConventionCards(CurrentCard);
            if (OnSaved != null)
                OnSaved();
        }

        /// <summary>
        /// Adds one group per loaded plist and flattens their variables into Variables in group
        /// order. A variable is editable unless a CurrentCard exists and its engine locks that
        /// slot.
        /// </summary>
        private void LoadVariables()
        {
            foreach (var pList in _pListReader.PLists)
                VariableGroups.Add(new PListItemViewModel(pList, this));

            bool edit;
            foreach (var variableGroup in VariableGroups)
                foreach (var variable in variableGroup.Variables)
                {
                    Variables.Add(variable);
                    edit = true;
                    if (CurrentCard != null)
                        edit = !CurrentCard.engineCC.isSlotLocked(variable.Slot);
                    variable.Editable = edit;
                }
        }

        /// <summary>
        /// Needs a non-null CurrentCard. Each variable takes its value and lock state from that
        /// card's engine before its possible values are rebuilt.
        /// </summary>
        public void ReloadValues()
        {
            foreach (var variable in Variables)
            {

                variable.StringValue = CurrentCard.engineCC.strValueForSlot(variable.Slot);
                variable.Editable = !CurrentCard.engineCC.isSlotLocked(variable.Slot);
                variable.ReloadPossibleValues();
            }
        }

        /// <summary>
        /// Needs a non-null Template. It works like ReloadValues, but reads from the template after
        /// the template reloads from its engine.
        /// </summary>
        public void LoadValuesFromTemplate()
        {
            Template.loadCardFromEngine();
            foreach (var variable in Variables)
            {
                variable.StringValue = Template.engineCC.strValueForSlot(variable.Slot);
                variable.Editable = !Template.engineCC.isSlotLocked(variable.Slot);
                variable.ReloadPossibleValues();
            }
        }
    }
}
