using System;
using System.ComponentModel;
using System.Windows;

namespace BridgeBaron.Models
{
    /// <summary>
    /// Base of the view models. Dispose unsubscribes once; Close asks the views showing this
    /// view model to close.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event Action Close;

        public bool IsDisposed { get; private set; }

        public void NotifyPropertChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected abstract void Unsubscribe();

        /// <summary>
        /// Runs the action on the UI thread: at once when already there, else queued.
        /// </summary>
        protected void Dispatch(Action action)
        {
            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.BeginInvoke(action);
        }

        public void RaiseClose()
        {
            Action handler = Close;
            if (handler != null)
                handler();
        }

        public void Dispose()
        {
            if (IsDisposed) return;
            Unsubscribe();
            IsDisposed = true;
        }
    }
}
