/*
 * Bridge auction model whose call list and dealer are WPF dependency properties registered on
 * Auction. Reading and writing them goes through GetValue and SetValue, so bindings see every
 * change; both registered change callbacks are empty.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BridgeBaron.Models
{
	public class Auction : BaseModel, INotifyPropertyChanged
	{
		#region Private Members

		static void OnAuctionChanged(System.Windows.DependencyObject source, System.Windows.DependencyPropertyChangedEventArgs e)
		{

		}

		static void OnDealerChanged(System.Windows.DependencyObject source, System.Windows.DependencyPropertyChangedEventArgs e)
		{

		}

		#endregion
		#region Properties and Accessors

		#region Auction Accessors

		/// <summary>
		/// No default value is registered, so Calls reads null until a collection is assigned; each
		/// call is stored as an int.
		/// </summary>
		public static readonly System.Windows.DependencyProperty CallsProperty = System.Windows.DependencyProperty.Register("Calls", typeof(ObservableCollection<int>), typeof(Auction),
							new System.Windows.UIPropertyMetadata(new System.Windows.PropertyChangedCallback(OnAuctionChanged)));

		public ObservableCollection<int> Calls
		{
			get { return (ObservableCollection<int>)GetValue(CallsProperty); }
			set { SetValue(CallsProperty, value); }
		}


		/// <summary>
		/// With no default in the metadata, Dealer reads as 0 until it is set.
		/// </summary>
		public static readonly System.Windows.DependencyProperty DealerProperty = System.Windows.DependencyProperty.Register("Dealer", typeof(int), typeof(Auction),
				new System.Windows.UIPropertyMetadata(new System.Windows.PropertyChangedCallback(OnDealerChanged)));

		public Int32 Dealer
		{
			get { return (Int32)GetValue(DealerProperty); }
			set { SetValue(DealerProperty, value); }
		}

		#endregion

		#endregion
	}
}
