using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// View of a particular convention card property, represented in multiple lines
    /// </summary>
    public partial class ConventionCardPropertyPreview : UserControl
    {

        public ConventionCardPropertyPreview()
        {
            this.InitializeComponent();
            this.Loaded += this.ConventionCardPropertyPreview_Loaded;
        }

        /// <summary>
        /// The registered name must match the CLR property name for XAML and bindings to map onto
        /// it. The default is null, which makes Loaded skip the lookup.
        /// </summary>
        public static DependencyProperty ConventionCardWizardSlotProperty = DependencyProperty.Register(
            "ConventionCardWizardSlot", typeof(string),
            typeof(ConventionCardPropertyPreview), new FrameworkPropertyMetadata(OnFirstPropertyChanged));

        /// <summary>
        /// The Slot for the property, should be passed in as a parameter to a call to create this UserControl
        /// </summary>
        public string ConventionCardWizardSlot
        {
            get { return (string) this.GetValue(ConventionCardWizardSlotProperty); }

            set { this.SetValue(ConventionCardWizardSlotProperty, value); }            
        }
        
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static DependencyProperty UseComboBoxProperty = DependencyProperty.Register(
            "UseComboBox", typeof(bool),
            typeof(ConventionCardPropertyPreview), new FrameworkPropertyMetadata());

        /// <summary>
        /// This indicates that the view should show only the top line of the UI, when the data editing portion
        /// of the UI should show only a combo box to edit the property.
        /// </summary>
        public bool UseComboBox
        {
            get { return (bool) this.GetValue(UseComboBoxProperty); }

            set { this.SetValue(UseComboBoxProperty, value); }            
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static DependencyProperty UseTextBoxProperty = DependencyProperty.Register(
            "UseTextBox", typeof(bool),
            typeof(ConventionCardPropertyPreview), new FrameworkPropertyMetadata());

        /// <summary>
        /// This indicates that the view should show only the top line of the UI, when the data editing portion
        /// of the UI should show only a text box to edit the property.
        /// </summary>
        public bool UseTextBox
        {
            get { return (bool) this.GetValue(UseTextBoxProperty); }

            set { this.SetValue(UseTextBoxProperty, value); }            
        }

        /// <summary>
        /// Swaps the card-level DataContext for the variable whose Slot matches, so bindings inside
        /// resolve against that one variable. With no match, the whole card model stays the
        /// DataContext. With duplicate slots, the first match wins. The change handler is attached
        /// only after the swap, so the swap itself never passes through it.
        /// </summary>
        void ConventionCardPropertyPreview_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.ConventionCardWizardSlot == null)
                return;

            ConventionCardViewModel model = DataContext as ConventionCardViewModel;

            if (model == null)
                return;
            
            // Get the right variable from the model, which should have all variables in it
            if (model.Variables.Any(it => it.Slot == this.ConventionCardWizardSlot))
                this.DataContext = model.Variables.First(it => it.Slot == this.ConventionCardWizardSlot);

            // Keep watching for changes just in case a different model is set to the parent control
            this.DataContextChanged += view_DataContextChanged;
        }

        private static void OnFirstPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Just in case the datacontext of the view is set after the view goes live, still try to get the right variable to display
        /// </summary>
        private static void view_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler is static, so the view is recovered from sender.
            ConventionCardPropertyPreview view = sender as ConventionCardPropertyPreview;

            ConventionCardViewModel model = e.NewValue as ConventionCardViewModel;

            // Setting view.DataContext below raises this event again with the variable as
            // NewValue. That call stops here unless the variable is itself a
            // ConventionCardViewModel.
            if (model == null || view == null || string.IsNullOrEmpty(view.ConventionCardWizardSlot))
                return;

            // Get the right variable from the model, which should have all variables in it
            if (model.Variables.Any(it => it.Slot == view.ConventionCardWizardSlot))
                view.DataContext = model.Variables.First(it => it.Slot == view.ConventionCardWizardSlot);            
        }        
    }
}
