// Stand-in for the web view control (Awesomium.Windows.Controls.WebControl): renders no page; it
// shows the address it was given as text and reports each new address as loaded.
using System;
using System.Windows.Controls;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    public class WebControl : ContentControl
    {
        private Uri _source;

        public event UrlEventHandler DocumentReady;

        public WebSession WebSession { get; set; }

        public Uri Source
        {
            get { return _source; }
            set
            {
                _source = value;
                Content = value == null ? string.Empty : value.ToString();
                DocumentReady?.Invoke(this, new UrlEventArgs(value));
            }
        }

        /// <summary>The link under the mouse; a page shown as text has none.</summary>
        public Uri TargetURL { get { return null; } }
        public bool HasTargetURL { get { return TargetURL != null; } }

        public bool CanGoBack() { return false; }
        public bool CanGoForward() { return false; }
        public void GoBack() { }
        public void GoForward() { }
        public void ZoomIn() { }
        public void ZoomOut() { }

        /// <summary>No script engine: scripts do nothing and give no result.</summary>
        public void ExecuteJavascript(string script) { }
        public object ExecuteJavascriptWithResult(string script) { return null; }
    }
}
