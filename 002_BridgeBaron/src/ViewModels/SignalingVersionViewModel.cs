/*
 * Edits one set of signaling agreements held in a BridgeBaronEngine.SignalingAgreements instance.
 * Choosing a template creates a new engine from that template's agreement file and reads every
 * signal from it. After that, signals write their changes into Engine and call back here to reload
 * their group, with _isLoading stopping nested refreshes. Finishing saves the engine to a .bbs
 * file, registers the saved card in the shared settings list and in AvailableTemplates, selects
 * it, and raises OnSaved.
 */
using BridgeBaron.Commands;
using BridgeBaron.Helpers;
using BridgeBaron.Models;
using BridgeBaron.Models.ConventionCardModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

namespace BridgeBaron.ViewModels
{
    public class SignalingVersionViewModel : ViewModelBase
    {
        private ICommand _finishCommand;
        private bool _isLoading;
        private string _name;

		public BridgeBaronEngine.SignalingAgreements Engine { get; set; }


        public event Action<SignalingCard> OnSaved;
        public bool SaveOnChange { get; set; }
        public bool TemplateLoading { get; set; }
        
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                NotifyPropertChanged("Name");
            }
        }

        /// <summary>
        /// Falls back to the selected template's name when no custom Name has been entered.
        /// </summary>
        public string DisplayName
        {
            get 
            {
                if (string.IsNullOrEmpty(Name))
                {
                    return SelectedTemplate.Name;
                }
                else
                    return Name;
            }
        }

        private int _selectedGroupIndex;

        private SignalingCard _selectedTemplate;
        
        public ObservableCollection<SignalViewModel> Signals { get; set; }
        public List<String> Groups { get; set; }
        public ObservableCollection<SignalingCard> AvailableTemplates { get; set; }
        public ICommand FinishCommand
		{
			get { return _finishCommand; }
		}

		public int SelectedGroupIndex
		{
			get { return _selectedGroupIndex; }
			set
			{
			    if (_selectedGroupIndex == value)
			        return;
			    _selectedGroupIndex = value;
			    NotifyPropertChanged("SelectedGroupIndex");
			}
		}

        public SignalingCard SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                // The object casts force a reference comparison, so any equality operator defined
                // on SignalingCard is bypassed.
                if ((object)_selectedTemplate == (object)value)
                    return;
                _selectedTemplate = value;
                NotifyPropertChanged("SelectedTemplate");
                LoadvaluesFromTemplate();
            }
        }

        public SignalingVersionViewModel(SignalingCard card)
        {
            Signals = new ObservableCollection<SignalViewModel>();
            AvailableTemplates = new ObservableCollection<SignalingCard>();
            LoadAvailableTemplates();
			Signals = new ObservableCollection<SignalViewModel>(SignalingVersionTemplate.GetSignals());
			// This loads template values into the signals before their Parent is assigned in the
			// loop below.
			SelectedTemplate = card;
			Groups = new List<string> ();
			_finishCommand = new RelayCommand(FinishCommandExecute);
			// Groups keeps group names in the order they first appear in Signals, without
			// duplicates.
			foreach (var signal in Signals)
			{
			    try
			    {
			        signal.Parent = this;
			        if (!Groups.Contains(signal.GroupName))
			            Groups.Add(signal.GroupName);
			    }
			    catch (Exception)
			    {
			    }
			}
		}

        protected override void Unsubscribe()
        {
           
        }
        
        private void LoadAvailableTemplates()
        {
            foreach (SignalingCard card in SettingsSingletonModel.Instance.AvailableSignalingCards)
                AvailableTemplates.Add(card);
        }
     
        public void RefreshGroupValues(string groupName)
        {
            // While any refresh or LoadValues call is running, a nested call returns without doing
            // anything.
            if (_isLoading)
                return;

            _isLoading = true;
            foreach (var signal in Signals)
            {
                if (signal.GroupName == groupName)
                {
                    signal.IsLoading = true;
                    signal.GetValueFromEngine(Engine);
                    signal.IsLoading = false;
                }
            }
            _isLoading = false;
        }

        public void LoadValues()
        {
			if (_isLoading)
				return;
			
			_isLoading = true;
			foreach (var signal in Signals)
			{
			    signal.IsLoading = true;
				signal.GetValueFromEngine(Engine);
			    signal.IsLoading = false;
			}
			_isLoading = false;
        }

		public void RefreshGroupBools(string groupName)
        {
            if (_isLoading)
                return;

            _isLoading = true;
            foreach (var signal in Signals)
            {
                if (signal.GroupName == groupName && signal.ValueType == SignalViewModel.SignalType.Boolean)
                {
                    signal.IsLoading = true;
                    signal.GetValueFromEngine(Engine);
                    signal.IsLoading = false;
                }
            }
            _isLoading = false;
        }


        /// <summary>
        /// groupIndex indexes Groups, so 0 means the group of the first signal. Unlike the string
        /// overload, this one also recomputes each signal's enabled choices.
        /// </summary>
        public void RefreshGroupValues(int groupIndex)
		{
			if (_isLoading)
				return;
			
			_isLoading = true;
			var groupName = Groups [groupIndex];
			foreach (var signal in Signals)
			{
				if (signal.GroupName == groupName)
				{
                    signal.IsLoading = true;
					signal.GetValueFromEngine(Engine);
					signal.RefreshEnabledItems ();
                    signal.IsLoading = false;
                }
			}
			_isLoading = false;
		}

        private void LoadvaluesFromTemplate()
        {
            if (SelectedTemplate == null)
                return;
            TemplateLoading = true;
            // Replaces the previous engine entirely with one loaded from the agreement file named
            // after the template.
            Engine = new BridgeBaronEngine.SignalingAgreements(FileHelper.getSignalingAgreementFilePath(SelectedTemplate.Name));
            foreach (SignalViewModel tmpSig in Signals)
                tmpSig.GetValueFromEngine(Engine);
            TemplateLoading = false;
        }

        /// <summary>
        /// The file name comes from Name, or from the template's name when Name is empty. It is
        /// passed through CardFileName and placed under CustomConventionPath with a .bbs extension.
        /// </summary>
        public void FinishCommandExecute()
        {
            string path = Name;
            if (String.IsNullOrEmpty(Name))
                path = SelectedTemplate.Name;
            path = FileHelper.CardFileName(path);
            path = FileHelper.CustomConventionPath + "/" + path + ".bbs"; 
            bool isnewFile = SelectedTemplate.isCustom;
            Engine.saveToFile(path);

            // A card entry is registered unless the selected template is custom and no new Name
            // was given.
            if (!isnewFile || !String.IsNullOrEmpty(Name))
                SaveToCustomFile(path);

            // OnSaved receives SelectedTemplate. When SaveToCustomFile ran, that is the newly
            // saved card.
            if (OnSaved != null) OnSaved(SelectedTemplate);
        }

        private void SaveToCustomFile(string filePath)
        {
            // Builds the card entry from the file just written, filling its details from the
            // engine.
            SignalingCard card = new SignalingCard(filePath,true);
            card.loadCardFromEngine();
            SignalingCard toRemove = null;
            if (SettingsSingletonModel.Instance.AvailableSignalingCards.Any(it=>it.Name == card.Name))
                toRemove = SettingsSingletonModel.Instance.AvailableSignalingCards.First(it => it.Name == card.Name);
            // A card with the same name is replaced: the new card is added first and the old one
            // removed afterwards, in both the settings list and AvailableTemplates.
            SettingsSingletonModel.Instance.AvailableSignalingCards.Add(card);
            if (toRemove != null)
                SettingsSingletonModel.Instance.AvailableSignalingCards.Remove(toRemove);
            
            if (AvailableTemplates.Any(it => it.Name == card.Name))
                toRemove = AvailableTemplates.First(it => it.Name == card.Name);
            AvailableTemplates.Add(card);
            if (toRemove != null)
                AvailableTemplates.Remove(toRemove);

            // Selecting the saved card reloads Engine from that card's agreement file through
            // LoadvaluesFromTemplate.
            SelectedTemplate = card;
        }
		
        /// <summary>
        /// These accessors read and write the engine's special values directly, so a template must
        /// already be selected for Engine to exist.
        /// </summary>
        public int GetAK()
        {
            return Engine.SpecialFromAK;
        }

        public int GetAKx()
		{
			return Engine.SpecialFromAKx;
		}

        public void SetAK(int value)
        {
            Engine.SpecialFromAK = value;
        }

        public void SetAKx(int value)
		{
            Engine.SpecialFromAKx = value;
		}
    }
}
