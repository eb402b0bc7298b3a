/*
 * A user control that binds itself to one convention-card variable picked by a slot string.
 * Setting ConventionCardWizardSlot looks that slot up in the wizard's selected card and makes the
 * matching variable the DataContext. It then listens for DataContextChanged, so that when a whole
 * ConventionCardViewModel later arrives as context, the control narrows it back down to the same
 * slot's variable. Clicking an info image shows the bound IInfoProvider's text in a modal popup.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Enum;
using BridgeBaron.Models;
using BridgeBaron.Types;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
	/// <summary>
	/// Interaction logic for GroupedListView.xaml
	/// </summary>
	public partial class GroupedListView : UserControl
	{
		#region Dependency Properties

		/// <summary>
		/// Changing the slot runs OnFirstPropertyChanged; no default is given, so the slot starts
		/// out null.
		/// </summary>
		public static DependencyProperty ConventionCardWizardSlotProperty = DependencyProperty.Register( "ConventionCardWizardSlot", typeof(string), typeof(GroupedListView), new FrameworkPropertyMetadata(OnFirstPropertyChanged) );

		public string ConventionCardWizardSlot
		{
			get { return (string)GetValue(ConventionCardWizardSlotProperty); }
			set { SetValue(ConventionCardWizardSlotProperty, value); }
		}

		public static DependencyProperty UseComboBoxProperty = DependencyProperty.Register( "UseComboBox", typeof( bool ), typeof( GroupedListView ), new FrameworkPropertyMetadata() );

		public bool UseComboBox
		{
			get { return (bool)GetValue( UseComboBoxProperty ); }
			set { SetValue( UseComboBoxProperty, value ); }
		}

		/// <summary>
		/// Handle the one-time property change message.
		/// </summary>
		/// <param name="d">The dependency object.</param>
		/// <param name="e">The event args.</param>
		private static void OnFirstPropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			// get typed view
			var s = e.NewValue as string;
			// A null or non-string value, including clearing the slot, leaves the context alone
			// and attaches no handler.
			if (s == null)
				return;
			var view = d as GroupedListView;
			if (view == null)
				return;

			// select matching variable
			if (ConventionCardWizardViewModel.Instance.SelectedCard != null &&
				ConventionCardWizardViewModel.Instance.SelectedCard.Variables.Any(it => it.Slot == s) )
				view.DataContext = ConventionCardWizardViewModel.Instance.SelectedCard.Variables.First( it => it.Slot == s );

			// The handler is attached even when no variable matched, so a card given as context
			// later can still resolve the slot.
			view.DataContextChanged += view_DataContextChanged;
		}

		// if data context changes, get the matching convention card variable instance
		private static void view_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			var view = sender as GroupedListView;
			var cc = e.NewValue as ConventionCardViewModel;
			// Only a ConventionCardViewModel context, on a view with a non-empty slot, is
			// narrowed; if no variable has that slot, the whole card stays as the context.
			if (cc != null && view != null && !string.IsNullOrEmpty( view.ConventionCardWizardSlot ))
				if (cc.Variables.Any( it => it.Slot == view.ConventionCardWizardSlot ))
					view.DataContext = cc.Variables.First( it => it.Slot == view.ConventionCardWizardSlot );
		}
		#endregion


		public GroupedListView()
		{
			InitializeComponent();
		}

		private void InfoImage_OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			// The popup opens only when the clicked element's data context implements
			// IInfoProvider; otherwise the event is left unhandled.
			if (sender is FrameworkElement  && ( sender as FrameworkElement ).DataContext is IInfoProvider) 
			{
				var html = ( ( sender as FrameworkElement ).DataContext as IInfoProvider ).GetInfo();
				var messageWindow = new MessagePopper (ecMessageTags.NO_TAG, "", html,"Close");
				messageWindow.ShowDialog ();
				// Marking the event handled stops the mouse-up from bubbling to parent elements
				// after the dialog closes.
				e.Handled = true;
			}
		}
	}
}
