/*
 * Holds one shared host view model that owns the table list and exposes the view model currently
 * shown through a change-notifying property. Instance builds it on first access, and building it
 * opens the table list. CloseInstance disposes it and clears the cache, so the next access creates
 * a fresh one.
 */
using BridgeBaron.Controllers;
using BridgeBaron.Models;
using BridgeBaron.Models.TableModels;
using BridgeBaron.Network;
using BridgeBaron.Network.DataTypes;


namespace BridgeBaron.ViewModels
{
	public class HostViewModel : ViewModelBase
	{
		private static HostViewModel _instance;

		public static HostViewModel Instance
		{
			get { return _instance ?? (_instance = new HostViewModel()); }
		}

		public TableListViewModel TableList { get; private set; }

		private ViewModelBase _currentViewModel;

		public ViewModelBase CurrentViewModel
		{
			get { return _currentViewModel; }
			set
			{
				// A reference check, so assigning the same view model again raises no
				// notification.
				if (ReferenceEquals(_currentViewModel, value))
					return;
				_currentViewModel = value;
				NotifyPropertChanged("CurrentViewModel");
			}
		}

		private HostViewModel()
		{
			TableList = new TableListViewModel();
			Subscribe();
			OpenTableList();
		}

		public void OpenTableList()
		{
			CurrentViewModel = TableList;
		}

		public void CloseInstance()
		{
			TableList.Dispose();
			Dispose();
			_instance = null;
		}

		private void Subscribe()
		{
		}

		protected override void Unsubscribe()
		{
		}
	}
}
