using System.ComponentModel;
using System.Windows;

namespace BridgeBaron.Models
{
    /// <summary>
    /// Base of the models: a DependencyObject for their dependency properties that also raises
    /// PropertyChanged for their plain properties.
    /// </summary>
    public class BaseModel : DependencyObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
