/*
 * Holds every chat block in _logList while MessageListView shows either all of them or only those
 * for one user. A run of messages from the same sender is merged into one block until that block
 * nearly fills the control's height.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using BridgeBaron.Models;

namespace BridgeBaron.GUI {
  /// <summary>
  /// Interaction logic for ChatLog.xaml
  /// </summary>
  public partial class ChatLog : UserControl {

    /// <summary>
    /// Master list in arrival order; Filter and ClearFilter rebuild the view from it, so it is
    /// never cleared.
    /// </summary>
    private List<SingleMessageLog>  _logList;


   

    public ChatLog() {
      InitializeComponent();
      _logList = new List<SingleMessageLog>();
    }

    private SingleMessageLog _lastLog;
    public void AddMessage(string userName, string message) 
      {

      // Example: in a 300-high control, a block already 285 high is not below 280, so the next
      // message starts a new block.
      if ( _lastLog != null && _lastLog.UserName == userName && _lastLog.ActualHeight < ActualHeight - 20 ) _lastLog.AddMessage( message );
      else 
      {
        _lastLog = new SingleMessageLog( userName, message ) {
          HorizontalAlignment = HorizontalAlignment.Stretch
        };
        MessageListView.Items.Add( _lastLog );
        _logList.Add( _lastLog );
        // Scrolling happens only when a new block is added, not when a message is merged.
        MessageListView.ScrollIntoView( _lastLog );
      }
    }

    public void Filter(string userName) {
      if (String.IsNullOrEmpty(userName)) {
        ClearFilter();
        return;
      }
      MessageListView.Items.Clear();
      foreach (SingleMessageLog log in _logList) {
        // Matches the exact sender or a name ending in "->" plus the user, so "X->Y" shows under
        // filter "Y".
        if (log.UserName == userName || log.UserName.EndsWith(String.Format("->{0}",userName))) {
          MessageListView.Items.Add(log);
        }
      }
    }
    public void ClearFilter() {
      MessageListView.Items.Clear();
      foreach (SingleMessageLog log in _logList) {
        MessageListView.Items.Add(log);
      }
    }
  }
}
