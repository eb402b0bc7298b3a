/*
 * Two view models are filled from plist dictionaries. PListItemViewModel takes the list under the
 * "values" key and wraps each element that is itself a PList in a PListVariableViewModel that
 * points back to this item, keeping them in order in an observable collection.
 * PListVariableItemViewModel copies the "label", "value" and "row" entries into properties that
 * raise change notifications. It also derives a help file name from the value, shows an info arrow
 * only when that name exists, and reads the help text from disk with a fallback message.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using BridgeBaron.Helpers;
using BridgeBaron.Types;

namespace BridgeBaron.ViewModels
{
    /// <summary>
    /// View model for a member of a pList. 
    /// It has a convention and / or variables
    /// </summary>
    public class PListItemViewModel : BridgeBaron.Models.ViewModelBase
    {
        const string ValuesString = "values";

        /// <summary>
        /// Creating the collection here means Variables is not null after either constructor, since
        /// the other constructor chains to this one before adding items.
        /// </summary>
        public PListItemViewModel()
        {
            Variables = new ObservableCollection<PListVariableViewModel>();
        }

        public PListItemViewModel(PList source, ConventionCardViewModel parent)
            : this()
        {
            Parent = parent;

            // A value that is not an IList gives null from the as-cast and leaves Variables empty.
            // Elements that are not PList are skipped, so indices in Variables count only accepted
            // entries.
            var items = source[ValuesString] as IList;
            if ( items != null && items.Count > 0 )
            {
                PList m;
                foreach ( var listItem in items )
                {
                    m = listItem as PList;
                    if (m != null)
                        Variables.Add(new PListVariableViewModel(m, this));
                }
            }
        }

        private PListVariableViewModel _firstVariable;
        // convenience accessors
        public PListVariableViewModel FirstVariable
        {
            // Returns null rather than throwing when there are no variables; SecondVariable
            // likewise needs at least two entries.
            get { return Variables.Count > 0 ? Variables[0] : null; }
        }

        public PListVariableViewModel SecondVariable
        {
            get { return Variables.Count > 1 ? Variables[1] : null; }
        }

        public ObservableCollection<PListVariableViewModel> Variables { get; set; }
        public ConventionCardViewModel Parent { get; set; }

        protected override void Unsubscribe()
        {
            // nothing to do at this time...
        }
    }

    /// <summary>
    /// Individual convention variable. Pass in a plist of the variable
    /// </summary>
    public class PListVariableItemViewModel : BridgeBaron.Models.ViewModelBase, IInfoProvider
    {
        #region Constructor
        /// <summary>
        /// Loading happens at once. A later LoadFromPList call overwrites only the properties whose
        /// keys are present in the new plist.
        /// </summary>
        public PListVariableItemViewModel(PList source)
        {
            LoadFromPList(source);
        }
        #endregion
        #region Member Properties
        
        private const string HelpFilePathTemplate = @"{0}\help\bb_refs\{1}.htm";
        private const string HelpfileKeyString = "helpfile";
        private const string LabelKeyString = "label";
        private const string ValueKeyString = "value";
        private const string RowKeyString = "row";

        private string _helpFileName;
        private string _label;
        private string _value;

        public string HelpFileName
        {
            get {  return _helpFileName;}
            set
            {
                // Returning early on an equal value keeps bindings from receiving notifications
                // when nothing changed.
                if (_helpFileName == value) return;
                _helpFileName = value;
                NotifyPropertChanged("HelpFileName");
            }
        }

        public string InfoImage
        {
            get { return @"assets\Images\rsz_arrovicon1.png"; } //Image for info
        }

        public System.Windows.Visibility ShowInfo
        {
            get
            {
                // A null, empty or one-character name gives Hidden, and "ab" gives Visible. Hidden
                // keeps the arrow's layout space, unlike Collapsed.
                if (HelpFileName != null && HelpFileName.Length > 1) //helpfile present / show arrow
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Hidden;
            }
            
        }

        public string Label
        {
            get { return _label; }
            set
            {
                if (_label == value) return;
                _label = value;
                NotifyPropertChanged("Label");
                NotifyPropertChanged("MainText");
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                _value = value;
                NotifyPropertChanged("Value");
                NotifyPropertChanged("SecondaryText");
            }
        }

        #endregion

        #region Implement IInfoProvider
        /// <summary>
        /// Computed from Value on every read rather than stored.
        /// </summary>
        public string MainText
        {
            get { return Conventions.ConventionForString(Value); }
        }

        public string SecondaryText
        {
            get { return string.Empty; }
        }
        #endregion
        /// <summary>
        /// Get the help file contents ...
        /// </summary>
        public string GetInfo()
        {
            // Any exception from building the path or reading the file is turned into the string
            // looked up under "NoFileSTR", so callers get text instead of an exception.
            try
            {
                return File.ReadAllText(FileHelper.getCCHelpFile(HelpFileName));
            }
            catch (Exception)
            {
                return BBStrings.GetString("NoFileSTR");
            }

        }

        /// <summary>
        /// Read the plist and assign values
        /// </summary>
        /// <param name="source"></param>
        public void LoadFromPList(PList source)
        {
            // HelpFileName is set before Value, from the same "value" entry. Each setter raises
            // its notifications as it runs.
            if (source.ContainsKey(ValueKeyString))
            {
                HelpFileName = Conventions.ConventionHelpFor(Conventions.ConventionNameForString(source[ValueKeyString]));
            }
            if (source.ContainsKey(LabelKeyString))
            {
                Label = source[LabelKeyString];
            }
            if (source.ContainsKey(ValueKeyString))
            {
                Value = source[ValueKeyString];
            }
            else
                if (source.ContainsKey(RowKeyString))
                {
                    Value = source[RowKeyString];
                }
           
        }

        protected override void Unsubscribe()
        {
            // No handlers to remove..
        }
    }

}
