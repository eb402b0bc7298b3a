/*
 * Wraps one agreement of a SignalingAgreements engine for the UI, and reads and writes it through
 * reflection, either as a property or as a get/set method pair that may take an index. Boolean
 * signals keep their value in BoolValue. The list kinds keep theirs in the selected SignalItems,
 * and read it back as the sum of the selected items' values. GetValueFromEngine pushes the engine
 * value into the items. A user change to BoolValue goes back through LoadValueToEngine and asks
 * the parent SignalingVersionViewModel to refresh the group. While IsLoading is true, those
 * write-backs and the save in the Value setter are held off.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using BridgeBaron.Models;
using BridgeBaron.ViewModels;
using BridgeBaronEngine;

namespace BridgeBaron.ViewModels {
    public class SignalViewModel : ViewModelBase {
        #region Enums

        /// <summary>
        /// Sets how Value maps onto the items. MultiSelect treats item values as bit flags, so
        /// several items can be selected at once. IntEnum and Denom select the one item whose value
        /// equals the number. Boolean ignores the items and uses BoolValue.
        /// </summary>
        public enum SignalType {
            MultiSelect,
            Boolean,
            Denom,
            IntEnum,
        }
        #endregion

        #region Private

        /// <summary>
        /// The two methods are used only when propertyInfo is null, which LoadValueToEngine and
        /// GetValueFromEngine check first.
        /// </summary>
        private MethodInfo getMethodInfo;
        private MethodInfo setMethodInfo;
        private PropertyInfo propertyInfo;

        private bool _boolValue;
        private string groupName;
        private string text;
        private bool isLoading;
        private bool _hasPlus = false;

        private SignalingVersionViewModel parent;
        /// <summary>
        /// -1 means the engine methods take no index argument. Any other value is passed to them as
        /// an extra argument.
        /// </summary>
        private int _index = -1;
        private SignalType _valueType;
        private ObservableCollection<SignalItemViewModel> _signalItems;
        #endregion
        #region Constructor

        public SignalViewModel() {
            this.SignalItems = new ObservableCollection<SignalItemViewModel>();
        }

        public SignalViewModel(string groupName)
            : this() {
            GroupName = groupName;
        }

        public SignalViewModel(string groupName, MethodInfo getMethod, MethodInfo setMethod)
            : this(groupName) {
            GetMethodInfo = getMethod;
            SetMethodInfo = setMethod;
            _valueType = SignalType.Boolean;
        }

        public SignalViewModel(string groupName, PropertyInfo engineProperty) : this(groupName) {
            this.PropertyInfo = engineProperty;
            _valueType = SignalType.Boolean;
        }

        //general contructors
        public SignalViewModel(SignalType type, ObservableCollection<SignalItemViewModel> items, string groupName, MethodInfo getMethod, MethodInfo setMethod)
            : this(groupName) {
            GetMethodInfo = getMethod;
            SetMethodInfo = setMethod;
            _valueType = type;

            // Replaces the empty collection made by the default constructor. Each item gets this
            // signal as its Parent.
            this.SignalItems = items;
            foreach (var item in SignalItems) item.Parent = this;
        }

        public SignalViewModel(SignalType type, ObservableCollection<SignalItemViewModel> items, string groupName, PropertyInfo engineProperty)
            : this(groupName) {
            _valueType = type;
            PropertyInfo = engineProperty;

            this.SignalItems = items;
            foreach (var item in SignalItems) item.Parent = this;
        }
        #endregion

        #region Public

        public ObservableCollection<SignalItemViewModel> SignalItems {
            get { return _signalItems; }
            set { _signalItems = value; }
        }

        public MethodInfo GetMethodInfo {
            get { return getMethodInfo; }
            set { getMethodInfo = value; }
        }

        public MethodInfo SetMethodInfo {
            get { return setMethodInfo; }
            set { setMethodInfo = value; }
        }

        public PropertyInfo PropertyInfo {
            get { return propertyInfo; }
            set { propertyInfo = value; }
        }

        public SignalingVersionViewModel Parent {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// True for every kind except Boolean, so Denom and IntEnum count as lists too.
        /// </summary>
        public bool IsList {
            get { return ValueType != SignalType.Boolean; }
        }

        public bool IsBool {
            get { return ValueType == SignalType.Boolean; }
        }

        public bool IsMultiValue {
            get { return ValueType == SignalType.MultiSelect; }
        }

        public bool IsSingleValue {
            get { return ValueType != SignalType.MultiSelect; }
        }

        public bool HasPlus {
            get { return _hasPlus; }
            set {
                _hasPlus = value;
                this.NotifyPropertChanged("HasPlus");
            }
        }
        /// <summary>
        /// Returns the first selected item. For MultiSelect with several items selected, the rest
        /// are not reported.
        /// </summary>
        public SignalItemViewModel SelectedItem {
            get {
                if (SignalItems == null || !SignalItems.Any(it => it.IsSelected))
                    return null;
                var item = SignalItems.First(it => it.IsSelected);
                return item;
            }
            set {
                // Selects only the given item; null clears every selection. The others are cleared
                // first, so the engine is never sent two choices added together.
                foreach (var item in SignalItems)
                    if (item != value) item.IsSelected = false;
                if (value != null) value.IsSelected = true;
            }
        }

        public string GroupName {
            get { return groupName; }
            set { groupName = value; }
        }

        public string Text {
            get { return text; }
            set { text = value; }
        }

        public int Index {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// List kinds add up the selected values. Selected items 1 and 4 give 5, and nothing
        /// selected gives 0. Null comes back only for a type outside the four kinds.
        /// </summary>
        public object Value {
            get {
                switch (ValueType) {
                    case SignalType.MultiSelect:
                    case SignalType.Denom:
                    case SignalType.IntEnum:
                        var i = SignalItems.Where(item => item.IsSelected).Aggregate(0, (current, item) => current + item.Value);
                        return i;

                    case SignalType.Boolean:
                        return BoolValue;
                }
                return null;
            }
            set {
                switch (ValueType) {
                    // Each item is selected when its bits overlap the value. For example, 5
                    // selects the items valued 1 and 4 but not 2. Afterwards the enabled state is
                    // recomputed, so the last selection can't be cleared.
                    case SignalType.MultiSelect:
                        foreach (var item in SignalItems) {
                            item.IsLoading = true;
                            item.IsSelected = ((int)value & item.Value) != 0;
                            item.IsLoading = false;
                        }
                        RefreshEnabledItems();
                        break;

                    // If no item equals the value, every item ends up cleared and Value then reads
                    // 0. The cast requires a boxed int.
                    case SignalType.IntEnum:
                        foreach (var item in SignalItems) {
                            item.IsLoading = true;
                            item.IsSelected = item.Value == (int)value;
                            item.IsLoading = false;
                        }
                        break;

                    case SignalType.Denom:
                        foreach (var item in SignalItems) {
                            item.IsLoading = true;
                            item.IsSelected = item.Value == (int)value;
                            item.IsLoading = false;
                        }
                        break;

                    case SignalType.Boolean:
                        BoolValue = (bool)value;
                        break;
                }

                // Runs for every kind. It saves through the parent only when save-on-change is on
                // and neither this signal nor the parent's template is loading.
                if (Parent != null && Parent.SaveOnChange && !IsLoading && !Parent.TemplateLoading) Parent.FinishCommandExecute();
            }
        }

        /// <summary>
        /// Returns early when the value is unchanged, so a repeated set neither notifies nor writes
        /// to the engine. When not loading, it writes to the engine and lets the parent refresh the
        /// other signals in the same group.
        /// </summary>
        public bool BoolValue {
            get { return _boolValue; }
            set {
                if (_boolValue == value) return;
                _boolValue = value;
                this.NotifyPropertChanged("BoolValue");
                if (IsLoading == false && Parent != null) {
                    LoadValueToEngine(Parent.Engine);
                    Parent.RefreshGroupValues(GroupName);
                }
            }
        }

        public bool IsLoading {
            get { return isLoading; }
            set { isLoading = value; }
        }

        public SignalType ValueType {
            get { return _valueType; }
            set {
                if (_valueType == value) return;
                _valueType = value;
                this.NotifyPropertChanged("ValueType");
                this.NotifyPropertChanged("IsList");
                this.NotifyPropertChanged("IsBool");
            }
        }

        /// <summary>
        /// The property wins when both are set. Otherwise SetMethodInfo must be set, and it is
        /// called with (Value) or with (Value, Index) depending on Index.
        /// </summary>
        public void LoadValueToEngine(SignalingAgreements engine) {
            if (PropertyInfo != null)
                PropertyInfo.SetValue(engine, Value, null);
            else
                SetMethodInfo.Invoke(engine, Index == -1 ? new object[] { Value } : new object[] { Value, Index });
        }

        /// <summary>
        /// Reads through the property, or through the getter called with (Index) or with no
        /// arguments. The result goes through the Value setter, so it picks the per-type selection
        /// logic and may trigger a save unless loading. The notifications follow because the list
        /// branches of that setter raise none on this view model or its items.
        /// </summary>
        public void GetValueFromEngine(SignalingAgreements engine) {
            Value = PropertyInfo != null ? PropertyInfo.GetValue(engine, null) : GetMethodInfo.Invoke(engine, Index != -1 ? new object[] { Index } : null);
            NotifyPropertChanged("BoolValue");
            NotifyPropertChanged("SelectedItem");
            foreach (var item in SignalItems) item.NotifyPropertChanged("IsSelected");
        }

        /// <summary>
        /// Applies only to MultiSelect. With one item selected, that item is disabled so the user
        /// can't clear the last choice. With zero, two or more selected, every item is enabled.
        /// </summary>
        public void RefreshEnabledItems() {
            if (ValueType != SignalType.MultiSelect) return;
            var count = SignalItems.Count(item => item.IsSelected);
            foreach (var item in SignalItems) {
                if (count < 2 && item.IsSelected)
                    item.IsEnabled = false;
                else
                    item.IsEnabled = true;
            }
        }
        #endregion

        #region Protected

        /// <summary>
        /// Holds no subscriptions, so there is nothing to release.
        /// </summary>
        protected override void Unsubscribe() {
        }
        #endregion

    }

}
