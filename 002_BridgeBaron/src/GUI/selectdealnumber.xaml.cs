/*
 * A WPF user control for picking the deal to play, bound to the shared GameManager.gameData.
 * Category buttons set gameData.dealSourceType, hide the control and start a game. The step
 * buttons and the deal-number box change gameData.dealnumber and reload the deal only while the
 * control is visible. A list of deal numbers can be read from a file into gameData.dealNumbers and
 * played from the start. Input handlers keep typed and pasted text to what Convert.ToInt32
 * accepts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BridgeBaron.Enum;
using BridgeBaron.Models;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for SelectDealNumber.xaml
    /// </summary>
    public partial class SelectDealNumber : UserControl
    {

        public SelectDealNumber()
        {
            InitializeComponent();
            // XAML bindings read the same shared object that the handlers below change.
            DataContext = GameManager.gameData;
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Short Deal Number")]
        public bool isShortDealNumber
        {
            // IsChecked is a nullable bool, and .Value throws InvalidOperationException if the
            // check box is ever in its indeterminate (null) state.
            get { return ShortDealNumberCheckBox.IsChecked.Value; }
            set { ShortDealNumberCheckBox.IsChecked = value; }
        }

        private void PartScoreDealAction(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            // The flag is worked out before the source type is overwritten on the next line.
            // Swapping the two lines would always give false. Picking part-score while a game deal
            // is active passes true, and picking it again passes false.
            var ignoreDealChange = GameManager.gameData.dealSourceType != ecDealSourceType.RANDOM_PART_SCORE;
            GameManager.gameData.dealSourceType = ecDealSourceType.RANDOM_PART_SCORE;
            GameManager.Instance.startGame(ignoreDealChange);
        }

        private void GameDealAction(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            // Same comparison as the part-score handler, for game hands.
            var ignoreDealChange = GameManager.gameData.dealSourceType != ecDealSourceType.RANDOM_GAME_HAND;
            GameManager.gameData.dealSourceType = ecDealSourceType.RANDOM_GAME_HAND;
            GameManager.Instance.startGame(ignoreDealChange);
        }

        private void SlamDealAction(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            var ignoreDealChange = GameManager.gameData.dealSourceType != ecDealSourceType.RANDOM_SLAM_HAND;
            GameManager.gameData.dealSourceType = ecDealSourceType.RANDOM_SLAM_HAND;
            GameManager.Instance.startGame(ignoreDealChange);
        }

        private void NoTrumpDealAction(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            var ignoreDealChange = GameManager.gameData.dealSourceType != ecDealSourceType.RANDOM_NOTRUMP_DEAL;
            GameManager.gameData.dealSourceType = ecDealSourceType.RANDOM_NOTRUMP_DEAL;
            GameManager.Instance.startGame(ignoreDealChange);
        }

        private void ShuffleCardDeckAction(object sender, RoutedEventArgs e)
        {
            // The box is refreshed from dealnumber after shuffling. The TextChanged handler then
            // finds the values equal and returns without loading a second time.
            GameManager.gameData.shuffle();
            DealNumber.Text = GameManager.gameData.dealnumber.ToString();
            GameManager.Instance.loadDeal();
        }

        private void PlayDealAction(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            GameManager.gameData.dealSourceType = ecDealSourceType.ENTERED_DEAL;
            // An entered deal always passes false, whatever source was active before.
            GameManager.Instance.startGame(false);
        }

        private void IncrementDealAction(object sender, RoutedEventArgs e)
        {
            GameManager.gameData.nextDeal(true);
            DealNumber.Text = GameManager.gameData.dealnumber.ToString();
            // While the control is hidden, the number still moves, but no deal is loaded.
            if (Visibility == Visibility.Visible)
                GameManager.Instance.loadDeal();
        }

        private void DecrementDealNumberAction(object sender, RoutedEventArgs e)
        {
            GameManager.gameData.previousDeal(true);
            DealNumber.Text = GameManager.gameData.dealnumber.ToString();
            if (Visibility == Visibility.Visible)
                GameManager.Instance.loadDeal();
        }

        private void LoadMyDealsAction(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog {Filter = "Bridge Library (*.ppl; *.pbn)|*.ppl;*.pbn"};
            var result = dialog.ShowDialog();

            // ShowDialog returns a nullable bool, and a cancelled dialog returns false, so only an
            // explicit OK goes on.
            if (result != true) return;
            var filename = dialog.FileName;
        }

        private void LoadMyDealsList(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog {Filter = "Generated Deals (*.dgf)|*.dgf"};
            var result = dialog.ShowDialog();
            if (result != true) return;
            // The old list is dropped before the file is read. If the file yields no numbers, the
            // list stays empty and the return below leaves the control shown.
            GameManager.gameData.dealNumbers.Clear();

            string line;
            using (var file = File.OpenText(dialog.FileName))
            {
                while ((line = file.ReadLine()) != null)
                {
                    try
                    {
                        // Lines that Convert.ToInt32 rejects, such as blank lines, text or values
                        // outside int range, are skipped. Numbers are added to the emptied
                        // dealNumbers.
                        GameManager.gameData.dealNumbers.Add(Convert.ToInt32(line.Trim()));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (GameManager.gameData.dealNumbers.Count == 0) return;
            Visibility = Visibility.Hidden;
            // The position is reset before nextDeal() is called, so the move starts from -1 rather
            // than wherever an earlier list left it.
            GameManager.gameData.dealNumbersPosition = -1;
            GameManager.gameData.nextDeal();
            GameManager.gameData.dealSourceType = ecDealSourceType.ENTERED_DEAL;
            GameManager.Instance.startGame(false);
        }

        private void DealNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Outside PlayBridgeMode, edits to the box do not touch gameData.
            if (!GameManager.gameData.PlayBridgeMode) return;
            try
            {
                if (GameManager.Instance.bridgeTable == null) return;
                // This equality check stops the loop caused by writing Text back below. Text that
                // does not parse, such as an empty box, throws, is swallowed, and leaves
                // dealnumber unchanged.
                if (GameManager.gameData.dealnumber == Convert.ToInt32(DealNumber.Text)) return;
                GameManager.gameData.dealnumber = Convert.ToInt32(DealNumber.Text);
                if (Visibility == Visibility.Visible)
                    GameManager.Instance.loadDeal();
                // The box is normalised to the stored number. For example, typing "007" stores 7
                // and shows "7", and the TextChanged this raises then returns at the equality
                // check.
                DealNumber.Text = GameManager.gameData.dealnumber.ToString();
            }
            catch (Exception)
            {
            }
        }

        private void DealNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!GameManager.gameData.PlayBridgeMode) return;
            // Enter arrives as "\r" and moves focus to the next control instead of being inserted.
            if (e.Text == "\r")
            {
                DealNumber.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else
            {
                try
                {
                    // Each typed piece is parsed on its own: "5" passes, while "a" or a lone "-"
                    // throws and is blocked with a beep.
                    Convert.ToInt32(e.Text);
                }
                catch (Exception)
                {
                    Console.Beep();
                    e.Handled = true;
                }
            }
        }

        private void DealNumber_PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Paste data without a string form is refused. A string must parse whole: "123" is
            // accepted, while "12a" is cancelled.
            if (e.DataObject.GetDataPresent(typeof (string)))
            {
                var text = (string) e.DataObject.GetData(typeof (string));
                try
                {
                    Convert.ToInt32((string) e.DataObject.GetData(typeof (string)));
                }
                catch (Exception)
                {
                    Console.Beep();
                    e.CancelCommand();
                }
            }
            else
            {
                Console.Beep();
                e.CancelCommand();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
