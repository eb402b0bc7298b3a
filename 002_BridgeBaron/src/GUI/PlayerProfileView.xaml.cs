/*
 * Code-behind for a chat and profile window: Return in the chat box sends a private message, sent
 * and received messages from the view model are appended to the chat log, and the buddy list
 * selection filters that log. Handlers are attached to whichever PlayerProfileViewModel becomes
 * the DataContext. Window placement is loaded from user settings at initialization and saved on
 * closing, and the DataContext is disposed when the window closes.
 */
namespace BridgeBaron.GUI
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Input;
  using ViewModels;

  public partial class PlayerProfileView
  {
    public PlayerProfileView()
    {
      InitializeComponent();
      DataContextChanged += PlayerProfileView_DataContextChanged;
      SendComand = new Commands.RelayCommand(SendCommandExecute);
      // Return with no modifiers in the chat box runs the same send path as the command, so
      // pressing Enter sends the typed message.
      var binding = new KeyBinding(SendComand, Key.Return, ModifierKeys.None);
      ChatTextBox.InputBindings.Add(binding);
      BuddyListView.SelectionChanged += BuddyListView_SelectionChanged;
    }

    private void BuddyListView_SelectionChanged(IList obj)
    {
      // An empty or null selection removes any filter so the full log shows again.
      if (obj == null || obj.Count == 0)
      {
        ChatLog.ClearFilter();
        return;
      }

      foreach (var selected in obj)
      {
        var user = selected as UserViewModel;
        // A non-user item ends the loop, so selections after it are not applied.
        if (user == null)
        {
          return;
        }

        ChatLog.Filter(user.Name);
      }
    }

    public ICommand SendComand { get; set; }

    private void PlayerProfileView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var model = DataContext as PlayerProfileViewModel;
      if (model != null)
      {
        model.PrivateMessageSent += model_PrivateMessageSent;
        model.PrivateMessageRecieved += model_PrivateMessageRecieved;
      }
    }

    private void model_PrivateMessageRecieved(KeyValuePair<string, string> obj)
    {
      ChatLog.AddMessage(obj.Value, obj.Key);
    }

    private void model_PrivateMessageSent(KeyValuePair<string, string> obj)
    {
      // The sent text gets the localized "You" and an arrow as a prefix; with "hi" as the text,
      // the entry reads "You->hi".
      ChatLog.AddMessage(string.Format("{0}->{1}", Types.BBStrings.GetString("You"), obj.Value), obj.Key);
    }

    private void SendCommandExecute()
    {
      // Moving focus to the button and back makes the text box lose focus, which commits a text
      // binding that updates on lost focus, and leaves the caret ready for the next message.
      SendMessageButton.Focus();
      ChatTextBox.Focus();
      var viewModel = DataContext as PlayerProfileViewModel;
      if (viewModel != null)
        viewModel.SendPrivateMessageCommand.Execute(null);
    }

    protected override void OnClosed(EventArgs e)
    {
      var disposable = DataContext as IDisposable;
      if (disposable != null) disposable.Dispose();
      base.OnClosed(e);
    }

    private void PlayerProfileView_OnInitialized(object sender, EventArgs e)
    {
      Top = Properties.Settings1.Default.PlayerProfileWindowTop;
      Left = Properties.Settings1.Default.PlayerProfileWindowLeft;
      Height = Properties.Settings1.Default.PlayerProfileWindowHeight;
      Width = Properties.Settings1.Default.PlayerProfileWindowWidth;
      WindowState = Properties.Settings1.Default.PlayerProfileWindowState;
    }

    private void PlayerProfileView_OnClosing(object sender, CancelEventArgs e)
    {
      // A minimized window is not saved, so reopening restores the last normal or maximized
      // placement.
      if (WindowState != WindowState.Minimized)
      {
        Properties.Settings1.Default.PlayerProfileWindowTop = Top;
        Properties.Settings1.Default.PlayerProfileWindowLeft = Left;
        Properties.Settings1.Default.PlayerProfileWindowHeight = Height;
        Properties.Settings1.Default.PlayerProfileWindowWidth = Width;
        Properties.Settings1.Default.PlayerProfileWindowState = WindowState;

        Properties.Settings1.Default.Save();
      }
    }
  }
}
