/*
 * A user control that shows one user's chat messages in a group box headed with that user's name.
 * Each added message is appended after a blank line, and the box then scrolls to the end.
 */
using System;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Text;


namespace BridgeBaron.GUI
{
    public partial class SingleMessageLog : UserControl
    {
        public SingleMessageLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the header and UserName from the same name, so the two match. The parameterless
        /// constructor leaves UserName null and the header unset.
        /// </summary>
        public SingleMessageLog(string userName, string message)
        {
            InitializeComponent();

            MessageGroupBox.Header = userName;
            MessageTextBox.Text = message;
            UserName = userName;
        }


        public string UserName { get; set; }

        public void AddMessage(string message)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(MessageTextBox.Text);
            // Two newlines leave one empty line between messages, e.g. "hi" then "ok" becomes
            // "hi", blank, "ok".
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.Append(message);

            MessageTextBox.Text = sb.ToString();
            MessageTextBox.ScrollToEnd();
        }
    }
}
