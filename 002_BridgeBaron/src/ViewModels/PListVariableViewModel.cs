/*
 * Wraps one slot of a PList as an editable variable that is either an on/off switch or a choice
 * from a list of items, and keeps a string form of the value in step with the typed form. The
 * constructor picks the kind: a non-null "values" entry makes it a list variable whose PList
 * children become VariableItems, otherwise it is a boolean with a help file looked up from the
 * slot. Setting StringValue derives the typed value. Setting BoolValue or ListValue rebuilds the
 * string and hands it to the current card's engine through Parent.Parent. ReloadPossibleValues
 * narrows VariableItems to those the engine accepts for the slot.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using BridgeBaron.Types;
using BridgeBaron.Models;
using BridgeBaron.Helpers;

#endregion

namespace BridgeBaron.ViewModels
{
    // Key-Value pair for single variable

    public class PListVariableViewModel : ViewModelBase, IInfoProvider
    {
        private bool _boolValue;
        private bool _editable;
        private string _helpFileName;
        private PListVariableItemViewModel _listValue;
        private string _stringValue;
        private string _variableName;
        private Type _variableType;
        #region Private members

        /// <summary>
        /// While true, the BoolValue and ListValue setters only change the local value and skip
        /// UpdateStringValue, so nothing is sent to the engine.
        /// </summary>
        private bool _isLoading;

        #endregion

        #region Private constants

        private const string ValuesString = "values";
        private const string HeaderString = "header";
        private const string LabelString = "label";
        private const string SlotString = "slot";
        private const string HelpfileKeyString = "helpfile";
        private const string HelpFilePathTemplate = "{0}\\help\\bb_refs\\{1}.htm";
        /// <summary>
        /// These are the only two strings a boolean variable writes. On read, only StringTrue gives
        /// true, and any other string, null included, gives false.
        /// </summary>
        private const string StringTrue = "IS_ON";
        private const string StringFalse = "IS_OFF";

        #endregion

        private string _slot;
        public bool IsLoading
        {get => _isLoading;
            set => _isLoading = value;}

        private ObservableCollection<PListVariableItemViewModel> _variableItems;

        private ObservableCollection<PListVariableItemViewModel> _allowedVariableItems;

        private PListItemViewModel _parent;

        #region Constructors

        public PListVariableViewModel()
        {
            VariableItems = new ObservableCollection<PListVariableItemViewModel>();
            AllowedVariableItems = new ObservableCollection<PListVariableItemViewModel>();
        }

        /// <summary>
        /// Parent is assigned first because ReloadPossibleValues, called last, reaches
        /// Parent.Parent.CurrentCard for list variables. Entries under "values" that are not PList
        /// are skipped.
        /// </summary>
        public PListVariableViewModel(PList source, PListItemViewModel parent)
            : this()
        {
            Parent = parent;
            if ( source.ContainsKey ( SlotString ) )
                Slot = source[SlotString];
            if ( source.ContainsKey ( ValuesString ) && source[ValuesString] != null )
            {
                var list = source[ValuesString] as System.Collections.IList;
                foreach ( var item in list )
                {
                    if ( item is PList )
                        VariableItems.Add ( new PListVariableItemViewModel ( item as PList ) );
                }
                // VariableType must be set before ReloadPossibleValues, which only filters items
                // when the type is PList.
                VariableType = typeof ( PList );
            }
            else
            {
                VariableType = typeof ( bool );
                if ( source.ContainsKey ( SlotString ) )
                    HelpFileName = (Conventions.ConventionHelpFor ( Conventions.ConventionNameForString ( source[SlotString] ) ));
            }
            ReloadPossibleValues();
        }

        #endregion

        #region Properties

        public string HelpFileName
        {
            get { return _helpFileName; }
            set
            {
                if ( _helpFileName == value )
                    return;

                _helpFileName = value;
                NotifyPropertChanged ( "HelpFileName" );
            }
        }

        /// <summary>
        /// A boolean variable is always visible. A list variable is visible only while at least one
        /// item is allowed, so a list of three items that the engine rejects in full is hidden.
        /// </summary>
        public bool IsVisible
        {
            get { return VariableType != typeof ( PList ) || ( AllowedVariableItems.Count != 0 ); }
         }

        public bool Editable
        {
            get { return _editable; }
            set
            {
                if ( _editable == value )
                    return;

                _editable = value;
                NotifyPropertChanged ( "Editable" );
            }
        }

        public string Slot
        {get => _slot;
            set => _slot = value;}

        public Type VariableType
        {
            get { return _variableType; }
            set
            {
                if ( _variableType == value )
                    return;

                _variableType = value;
                NotifyPropertChanged ( "VariableType" );
                // IsVisible is computed from VariableType, so it is raised here as well.
                NotifyPropertChanged ( "IsVisible" );
            }
        }

        // Compute variable name from slot
        public string VariableName
        {
            // Worked out from Slot on each read. The Slot setter raises no change notice, so
            // bindings to this name are not refreshed when Slot changes.
            get { return Conventions.ConventionForString ( Slot ); }
        }

        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                if ( _stringValue == value )
                    return;

                _stringValue = value;
                // UpdateValueFromString writes the backing fields directly, so setting the string
                // never goes back through UpdateStringValue to the engine.
                UpdateValueFromString();
                NotifyPropertChanged ( "BoolValue" );
                NotifyPropertChanged ( "ListValue" );
            }
        }
        public bool BoolValue
        {
            get { return _boolValue; }
            set
            {
                if ( _boolValue == value )
                    return;

                _boolValue = value;
                NotifyPropertChanged ( "BoolValue" );
                // When not loading, a user change flows on to the string form and the engine.
                if ( !IsLoading )
                    UpdateStringValue();
            }
        }

        public PListVariableItemViewModel ListValue
        {
            get { return _listValue; }
            set
            {
                if ( _listValue == value )
                    return;

                _listValue = value;
                NotifyPropertChanged ( "ListValue" );
                if ( !IsLoading )
                    UpdateStringValue();
            }
        }

        public ObservableCollection<PListVariableItemViewModel> VariableItems
        {get => _variableItems;
            set => _variableItems = value;}

        public ObservableCollection<PListVariableItemViewModel> AllowedVariableItems
        {get => _allowedVariableItems;
            set => _allowedVariableItems = value;}

        public PListItemViewModel Parent
        {get => _parent;
            set => _parent = value;}

        #endregion

        #region Info

        public Visibility ShowInfo
        {
            get
            {
                // A name of two or more characters shows the info control. Otherwise Hidden is
                // returned, which keeps the control's layout space.
                if (HelpFileName != null && HelpFileName.Length > 1)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }
        #endregion
        public string GetInfo()
        {
            try
            {
                   
                // Any exception from resolving the path or reading the file gives the localized
                // "NoFileSTR" text instead.
                return System.IO.File.ReadAllText(FileHelper.getCCHelpFile(HelpFileName));
            }
            catch (Exception)
            {
                return BBStrings.GetString("NoFileSTR");
            }
        }

        #region Private methods

        private void UpdateStringValue()
        {
            // Writes the field rather than the property, so UpdateValueFromString is not run
            // again. For example, BoolValue true gives "IS_ON", and a list with no selection gives
            // null.
            if ( VariableType == typeof ( bool ) )
                _stringValue = BoolValue ? StringTrue : StringFalse;
            else
                _stringValue = ListValue == null ? null : ListValue.Value;
            // When there is no current card, only the local string changes. Otherwise the engine
            // gets the value for this slot, and the grandparent view model reloads its values.
            if ( Parent.Parent.CurrentCard != null )
            {
                Parent.Parent.CurrentCard.engineCC.loadValue(StringValue, Slot);
                Parent.Parent.ReloadValues();
            }
        }

        private void UpdateValueFromString()
        {
            if ( VariableType == typeof ( bool ) )
            {
                _boolValue = ( StringValue == StringTrue );
                NotifyPropertChanged ( "BoolValue" );
            }
            else
            {
                // Starting from null means a string that matches no item clears the selection. The
                // search covers all VariableItems, not just the allowed ones, and with duplicate
                // values the first match wins.
                _listValue = null;
                if ( VariableItems.Any ( it => it.Value == StringValue ) )
                    _listValue = VariableItems.First ( it => it.Value == StringValue );
                NotifyPropertChanged ( "ListValue" );
            }
        }
         
        public void ReloadPossibleValues()
        {
            // If variable is list then we need to reload posible values
            if ( VariableType == typeof ( PList ) )
            {
                IsLoading = true;
                // The allowed list is rebuilt from scratch on each call by asking the engine about
                // every item in turn.
                AllowedVariableItems.Clear();
                foreach ( PListVariableItemViewModel item in VariableItems )
                {
                    if ( Parent.Parent.CurrentCard.engineCC.isValueSelectable(item.Value, Slot) )
                    AllowedVariableItems.Add ( item );  
                }
                // Reselects the item for the current string after the allowed list changes.
                UpdateValueFromString();
                IsLoading = false;
            }
            // Raised for both kinds because list visibility depends on how many items are allowed.
            NotifyPropertChanged ( "IsVisible" );
        }
        #endregion

        #region Unsubscribe

        protected override void Unsubscribe()
        {

        }

        #endregion
    }
}
