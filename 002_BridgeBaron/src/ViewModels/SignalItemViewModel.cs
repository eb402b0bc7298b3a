/*
 * Models one selectable choice of a signal: its label, numeric value, and enabled and selected
 * flags, each raising a change notification only when the value really changes. When a choice is
 * selected from the screen, the parent signal writes its value into the owning version's engine,
 * the version reloads the related signals of the same group from that engine, and the parent
 * re-evaluates which choices are enabled. If the version saves on change, it then saves, unless a
 * template is loading.
 */
using System;
using BridgeBaron.Models;

namespace BridgeBaron.ViewModels
{
    public class SignalItemViewModel : ViewModelBase
    {
        private bool _isSelected;
        private int _value;
        private string _text;
        // A choice is enabled until RefreshEnabledItems disables it.
        private bool _isEnabled = true;

        public SignalViewModel Parent { get; set; }
        /// <summary>
        /// When true, a selection change only updates the flag and notifies. Nothing is written to
        /// the engine, no group is refreshed and nothing is saved, and a disabled IntEnum choice
        /// may still be selected.
        /// </summary>
        public bool IsLoading{ get; set; }

        public SignalItemViewModel(string text, int value)
        {
            _text = text;
            _value = value;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value)
                    return;
                _text = value;
                NotifyPropertChanged("Text");
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                    return;
                _isEnabled = value;
                NotifyPropertChanged("IsEnabled");
            }
        }

        public int Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;
                _value = value;
                NotifyPropertChanged("Value");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                // For IntEnum signals, a disabled choice cannot be selected from the screen but
                // can be set while loading. Parent must be set before the selection changes.
                if (!IsEnabled && Parent.ValueType == SignalViewModel.SignalType.IntEnum && !IsLoading)
                    return;
                _isSelected = value;
                NotifyPropertChanged("IsSelected");
                // The parent signal's value is written to the engine before the group is
                // refreshed, so the values read back already reflect this choice.
                if (!IsLoading&&Parent != null&&Parent.Parent != null)
                {
                    Parent.LoadValueToEngine(Parent.Parent.Engine);
                    // MultiSelect signals refresh only the Boolean signals of their group. Every
                    // other type refreshes all signals in the group.
                    if (Parent.ValueType == SignalViewModel.SignalType.MultiSelect)
                    {
                        Parent.Parent.RefreshGroupBools(Parent.GroupName);
                    }
                    else
                    {
						Parent.Parent.RefreshGroupValues(Parent.GroupName);
                    }
                    // Enabled states are recomputed after the group refresh, because they may
                    // depend on the values just reloaded from the engine.
                    Parent.RefreshEnabledItems();
                    // TemplateLoading is raised by the version while it reads a template into the
                    // signals, so changes made during that load do not trigger a save.
                    if (Parent.Parent.SaveOnChange && !Parent.Parent.TemplateLoading)
                    {
                        Parent.Parent.FinishCommandExecute();
                    }
                }
            }
        }

        protected override void Unsubscribe()
        {
            
        }
    }
}
