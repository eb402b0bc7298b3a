/*
 * A WPF view that replaces its SignalingVersionViewModel data context with one entry from that
 * model's Signals. It picks the entry whose PropertyInfo or GetMethodInfo name equals
 * EngineIndentifier, preferring one whose Index equals EngineIndex once UseIndex is on. The first
 * selection runs on Loaded through SetSignal. SetSignal also hooks DataContextChanged, so a later
 * SignalingVersionViewModel context is narrowed again by the same rules. Clicking the info image
 * shows the GetInfo text of an IInfoProvider context in a modal MessagePopper.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using BridgeBaron.Enum;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for SignalView.xaml
    /// </summary>
    public partial class SignalView
    {
        /// <summary>
        /// Registered without a default value, so it reads null until markup or code sets it; the
        /// DataContextChanged path skips narrowing while it is null or empty.
        /// </summary>
        public static DependencyProperty EngineIndentifierProperty = DependencyProperty.Register("EngineIndentifier",
                               typeof(string), typeof(SignalView), new FrameworkPropertyMetadata());

        /// <summary>
        /// Every change to EngineIndex runs OnFirstIndexPropertyChanged, which turns UseIndex on
        /// for any value other than -1.
        /// </summary>
        public static DependencyProperty EngineIndexProperty = DependencyProperty.Register("EngineIndex",
                                                                       typeof(int), typeof(SignalView), new FrameworkPropertyMetadata(
                                                                                                                                       new PropertyChangedCallback(OnFirstIndexPropertyChanged)));

        public SignalView()
        {
            // PresentationTraceSources is static, so this quiets binding trace output for the
            // whole application, not just this control.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
            // Moving from the int default of 0 to -1 fires the change callback with -1, so
            // UseIndex stays false unless markup later sets a real index.
            EngineIndex = -1;
            InitializeComponent();
            // Selection waits for Loaded so the inherited data context and the values set in
            // markup are already in place.
            Loaded += SignalView_Loaded;
        }

        private void SignalView_Loaded(object sender, RoutedEventArgs e)
        {
            SetSignal(this, EngineIndentifier, EngineIndex);
        }

        /// <summary>
        /// Stays false until EngineIndex changes to something other than -1.
        /// </summary>
        private bool _UseIndex;


        public bool UseIndex
        {
            get { return _UseIndex; }
            set
            {
                _UseIndex = value;
            }

        }

        public int EngineIndex
        {
            get { return (int)GetValue(EngineIndexProperty); }
            set
            {
                SetValue(EngineIndexProperty, value);
            }
        }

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
        /// For example, markup setting EngineIndex to 2 turns UseIndex on; setting it back to -1
        /// leaves UseIndex true, because only true is ever assigned here.
        /// </summary>
        private static void OnFirstIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (int)e.NewValue;

            var view = d as SignalView;
            if (view == null)
                return;

            if (i != -1)
                view.UseIndex = true;

        }

        /// <summary>
        /// Example: Signals holds two entries named "Speed" with Index 0 and 1, and EngineIndex is
        /// 1 with UseIndex on, so the Index 1 entry becomes the context. If no entry had Index 1,
        /// the filter would be skipped and the first "Speed" entry would be used.
        /// </summary>
        private static void SetSignal(SignalView view, string s, int index)
        {

            var version = view.DataContext as SignalingVersionViewModel;

            if (version != null && version.Signals.Any(it =>
                                                       ((it.PropertyInfo != null && it.PropertyInfo.Name == s)) ||
                                                       (it.GetMethodInfo != null && it.GetMethodInfo.Name == s)))
            {
                var options = version.Signals.Where(it =>
                                                   ((it.PropertyInfo != null && it.PropertyInfo.Name == s)) ||
                                                   (it.GetMethodInfo != null && it.GetMethodInfo.Name == s)).ToList();

                if (view.UseIndex)
                {
                    if (options.Any(it => it.Index == index))
                        options = options.Where(it => it.Index == index).ToList();
                }

                if (options.Any())
                    view.DataContext = options.First();
            }


            // Loaded can fire more than once; removing before adding keeps exactly one
            // subscription.
            view.DataContextChanged -= view_DataContextChanged;
            view.DataContextChanged += view_DataContextChanged;
        }

        /// <summary>
        /// The view's own assignments also raise this event; a new context that is not a
        /// SignalingVersionViewModel is left unchanged.
        /// </summary>
        private static void view_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var view = sender as SignalView;


            var version = e.NewValue as SignalingVersionViewModel;

            if (version != null && view != null && !string.IsNullOrEmpty(view.EngineIndentifier) &&
                version.Signals.Any(it => (
                                              (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier)) ||
                                          (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier)))
            {
                // With UseIndex set, a signal matching both the name and EngineIndex is preferred.
                // Otherwise the first name match is used.
                if (view.UseIndex && version.Signals.Any(it => (
                                                                   (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier) ||
                                                                   (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier))
                                                               && it.Index == view.EngineIndex))
                    view.DataContext = version.Signals.First(it => (
                                                                       (it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier) ||
                                                                       (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier))


                                                                   && it.Index == view.EngineIndex);
                else
                    view.DataContext = version.Signals.First(it => ((it.PropertyInfo != null && it.PropertyInfo.Name == view.EngineIndentifier)) ||
                                                                   (it.GetMethodInfo != null && it.GetMethodInfo.Name == view.EngineIndentifier));
            }
        }

        /// <summary>
        /// Acts only when the clicked element's context implements IInfoProvider; marking the event
        /// handled stops it from bubbling further.
        /// </summary>
        private void InfoImage_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (
                sender is FrameworkElement &&
                (sender as FrameworkElement).DataContext is IInfoProvider)
            {
                var s = ((sender as FrameworkElement).DataContext as IInfoProvider).GetInfo();

                // ShowDialog blocks until the popup is closed.
                var dlg = new MessagePopper(ecMessageTags.NO_TAG, "", s,"Close");
                dlg.ShowDialog();
                e.Handled = true;

            }
        }
    }
}
