/*
 * Code-behind for a view with an invite button that shows a confirmation popper centered on its
 * host window. The view implements iMessagePopper, but both close callbacks are empty, so closing
 * the popper has no effect here.
 */
namespace BridgeBaron.GUI
{
  using System.Windows;
  using Enum;
  using Models;
  using Types;

  public partial class PlayerScroreView : iMessagePopper
  {
    public PlayerScroreView()
    {
      InitializeComponent();
    }

    public void MessageClosedWithOK(MessagePopper message)
    {
    }


    public void MessageClosedWithCancel(MessagePopper message)
    {
    }

    private void InviteButton_Click(object sender, RoutedEventArgs e)
    {
      Window mainWindow = Window.GetWindow(this);
      // The center is half the window's rendered size, so an 800 by 600 window gives the point
      // (400, 300).
      Point locationToCenterPopper = new Point(mainWindow.ActualWidth/2, mainWindow.ActualHeight/2);
      new MessagePopper
        (ecMessageTags.INVITATION_SEND,
        BBStrings.GetString("InvitationSent"),
        BBStrings.GetString("YouCanClickOkToContinue"),
        null,
        null,
        BBStrings.GetString("OK"),
        null,
        locationToCenterPopper).Show();
    }
  }
}
