/*
 * A WPF control that replaces a SignalingVersionViewModel data context with one of its
 * SignalViewModel entries, chosen by name and optionally by index. SetSignal picks the first
 * signal whose PropertyInfo or GetMethodInfo name equals EngineIndentifier, preferring one whose
 * Index equals EngineIndex when UseIndex is set. It runs on Initialized, on Loaded and on most
 * DataContext changes. It also attaches a static DataContextChanged handler that applies the same
 * choice to each SignalingVersionViewModel assigned later.
 */
namespace BridgeBaron.GUI
{
    using BridgeBaron.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SignalPreview.xaml
    /// </summary>
    public partial class SignalPreview : UserControl
    {
        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the SignalPreview class.
        /// </summary>
        public SignalPreview()
        {
            // The trace switch is static, so this quiets lower-level binding messages for every
            // binding in the process, not just this control.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
            // The registered default is 0, so this assignment raises the change callback with -1,
            // which leaves UseIndex false until a real index is set.
            EngineIndex = -1;

            this.InitializeComponent();
            this.Initialized += this.SignalPreview_Initialized;
            this.Loaded += this.SignalPreview_Loaded;
            this.DataContextChanged+=SignalPreview_DataContextChanged;
        }

        #endregion Constructors


        private void SignalPreview_Initialized(object sender, EventArgs e)
        {
            SignalPreview view = sender as SignalPreview;
            if (view == null) return;
            SetSignal(view, view.EngineIndentifier, view.EngineIndex);

        }



        private void SignalPreview_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SignalPreview view = sender as SignalPreview;
           if (view == null) return;
            // Puts the previous signal back. That assignment raises DataContextChanged again, with
            // a SignalingVersionViewModel as old value and a SignalViewModel as new, so the next
            // branch stops the loop.
            if (e.OldValue is SignalViewModel && e.NewValue is SignalingVersionViewModel)
            {
                view.DataContext = e.OldValue;
            }
            else if (e.OldValue is SignalingVersionViewModel && e.NewValue is SignalViewModel)
            {
                //nothing to do since this is good
            }
            else
            {
                // Covers assignments such as null to SignalingVersionViewModel; SetSignal only
                // changes the context when a matching signal exists.
                SetSignal(view, view.EngineIndentifier, view.EngineIndex);

            }

        }



        /// <summary>
        /// Only the EngineIndex callback sets this, and only to true; nothing shown resets it to
        /// false.
        /// </summary>
        public bool UseIndex
        {
            get { return _bUseIndex; }
            set { _bUseIndex = value; }
        }
        bool _bUseIndex = false;


        public int EngineIndex
        {
            get
            {
                return (int)GetValue(EngineIndexProperty);
            }
            set
            {
                SetValue(EngineIndexProperty, value);

            }
        }

        /// <summary>
        /// No default is given, so it starts null and no signal name matches until it is set.
        /// </summary>
        public static DependencyProperty EngineIndentifierProperty
            = DependencyProperty.Register("EngineIndentifier", typeof(string), typeof(SignalPreview), new FrameworkPropertyMetadata());

        public string EngineIndentifier
        {
            get
            {
                return (string)GetValue(EngineIndentifierProperty);
            }
            set
            {
                SetValue(EngineIndentifierProperty, value);

            }
        }

        /// <summary>
        /// Registered without a default value, so it starts at 0 until the constructor sets -1.
        /// </summary>
        public static DependencyProperty EngineIndexProperty
           = DependencyProperty.Register("EngineIndex", typeof(int), typeof(SignalPreview), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFirstIndexPropertyChanged)));



        private void SignalPreview_Loaded(object sender, RoutedEventArgs e)
        {
            SetSignal(this, EngineIndentifier, EngineIndex);
        }

        /// <summary>
        /// Example: EngineIndex going from -1 to 2 sets UseIndex true; going back to -1 leaves it
        /// true.
        /// </summary>
        private static void OnFirstIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newValue = (int)e.NewValue;

            SignalPreview view = d as SignalPreview;
            if (view == null) return;
            if (newValue != -1)
                view.UseIndex = true;

        }

        /// <summary>
        /// Example: with signals A index 0, A index 1 and B index 0, s "A" and UseIndex true, index
        /// 1 picks the second A, while index 5 falls back to the first A. If no name matches,
        /// DataContext is unchanged.
        /// </summary>
        private static void SetSignal(SignalPreview view, string s, int index)
        {
            SignalingVersionViewModel vm = view.DataContext as SignalingVersionViewModel;
            if (vm != null)
            {
                if (vm.Signals.Any(it => (it.PropertyInfo != null && it.PropertyInfo.Name == s) || (it.GetMethodInfo != null && it.GetMethodInfo.Name == s)))
                {
                    List<SignalViewModel> someSignals = vm.Signals.Where(it => (it.PropertyInfo != null && it.PropertyInfo.Name == s) || (it.GetMethodInfo != null && it.GetMethodInfo.Name == s)).ToList();
                    if (view.UseIndex)
                    {
                        if (someSignals.Any(it => it.Index == index))
                            someSignals = someSignals.Where(it => it.Index == index).ToList();
                    }
                    if (someSignals.Any())
                        view.DataContext = someSignals.First();
                }
            }
            // Removing before adding keeps one subscription per view however often SetSignal runs.
            view.DataContextChanged -= view_DataContextChanged;
            view.DataContextChanged += view_DataContextChanged;
        }

        /// <summary>
        /// Acts only when the new context is a SignalingVersionViewModel, the identifier is
        /// non-empty and some signal matches by name. An index match is preferred when UseIndex is
        /// set; otherwise the first name match is used.
        /// </summary>
        private static void view_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SignalPreview view = sender as SignalPreview;
            SignalingVersionViewModel vm = e.NewValue as SignalingVersionViewModel;
            if (vm != null && view != null && !string.IsNullOrEmpty(view.EngineIndentifier) && vm.Signals.Any(it => (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier) || (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier)))
            {
                if (view.UseIndex && vm.Signals.Any(it => (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier || it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier) && it.Index == view.EngineIndex))
                    view.DataContext = vm.Signals.First(it => (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier || it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier) && it.Index == view.EngineIndex);
                else
                    view.DataContext = vm.Signals.First(it => (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier) || (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier));
            }
        }
    }

}
