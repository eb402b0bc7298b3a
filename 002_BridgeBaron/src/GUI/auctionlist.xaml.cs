/*
 * Renders a bridge auction as images in a four-column grid under four header labels, and passes
 * the index of a clicked call to a deal manager. The Rotate dependency property is bound to the
 * shared GameManager.gameData when that exists. Each change to Rotate reorders ColumnLabels,
 * rewrites the compass names and redraws whichever call list LoadAuction last stored. Both
 * LoadAuction overloads use one layout: StartColumn turns the dealer and the game's rotation into
 * a first-row column, and calls then fill cells left to right, row by row. The vulnerability
 * setters colour headers through ColumnLabels, so its entries must be in place before they are
 * set.
 */
#define CODE_ANALYSIS

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using BridgeBaron.Models;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using BridgeBaron.Types;
using BridgeBaronEngine;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for AuctionList.xaml
    /// </summary>
    public partial class AuctionList : UserControl
    {
        /// <summary>
        /// Header labels in compass order. After the constructor's fallback or any handled Rotate
        /// value, index 0 holds the label reading North, 1 East, 2 South and 3 West, whichever
        /// physical label that is. Tracing case 90: LabelRO is added first and given North, then
        /// LabelMe is added and given East, and so on. The vulnerability setters rely on this
        /// order.
        /// </summary>
        protected Collection<Label> ColumnLabels = new Collection<Label>();

        /// <summary>
        /// Defaults to -1, which matches no case in OnRotateChanged. The callback runs only when
        /// the value changes, so the labels are built once a bound value differs from -1.
        /// </summary>
        public static DependencyProperty RotateProperty = DependencyProperty.Register("Rotate", typeof(int), typeof(AuctionList),
                new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnRotateChanged)));

        public AuctionList()
        {
            InitializeComponent();

            // With game data present, the labels are left for OnRotateChanged to build once the
            // binding supplies a rotation. Without game data, the lines below set the same order
            // and names as rotation 0.
            if (GameManager.gameData != null)
            {
                // Bind to GameData Rotate property
                System.Windows.Data.Binding myBinding = new System.Windows.Data.Binding("Rotate");
                myBinding.Source = GameManager.gameData;
                System.Windows.Data.BindingOperations.SetBinding(this, AuctionList.RotateProperty, myBinding);
            }
            else
            {
                ColumnLabels.Add(LabelP);
                ColumnLabels.Add(LabelRO);
                ColumnLabels.Add(LabelMe);
                ColumnLabels.Add(LabelLO);

                LabelRO.Content = BBStrings.GetString("East");
                LabelLO.Content = BBStrings.GetString("West");
                LabelP.Content = BBStrings.GetString("North");
                LabelMe.Content = BBStrings.GetString("South");
            }

        }

        /// <summary>
        /// Wrapper over RotateProperty; setting a different value runs OnRotateChanged.
        /// </summary>
        public int Rotate
        {
            get { return (int)GetValue(RotateProperty); }
            set { SetValue(RotateProperty, value); }
        }

        protected static void OnRotateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            AuctionList c = (AuctionList)source;

            // Cleared first because each case appends four labels; without this a second rotation
            // would leave eight entries and shift every index. A value other than 0, 90, 180 or
            // 270 matches no case, so the list stays empty.
            c.ColumnLabels.Clear();

            switch ((int)e.NewValue)
            {
            case 0:
                c.ColumnLabels.Add(c.LabelP);
                c.ColumnLabels.Add(c.LabelRO);
                c.ColumnLabels.Add(c.LabelMe);
                c.ColumnLabels.Add(c.LabelLO);

                c.LabelRO.Content = BBStrings.GetString("East");
                c.LabelLO.Content = BBStrings.GetString("West");
                c.LabelP.Content  = BBStrings.GetString("North");
                c.LabelMe.Content = BBStrings.GetString("South");
                break;
            case 90:
                c.ColumnLabels.Add(c.LabelRO);
                c.ColumnLabels.Add(c.LabelMe);
                c.ColumnLabels.Add(c.LabelLO);
                c.ColumnLabels.Add(c.LabelP);

                c.LabelLO.Content = BBStrings.GetString("South");
                c.LabelRO.Content = BBStrings.GetString("North");
                c.LabelP.Content  = BBStrings.GetString("West");
                c.LabelMe.Content = BBStrings.GetString("East");
                break;
            case 180:
                c.ColumnLabels.Add(c.LabelMe);
                c.ColumnLabels.Add(c.LabelLO);
                c.ColumnLabels.Add(c.LabelP);
                c.ColumnLabels.Add(c.LabelRO);

                c.LabelLO.Content = BBStrings.GetString("East");
                c.LabelRO.Content = BBStrings.GetString("West");
                c.LabelP.Content  = BBStrings.GetString("South");
                c.LabelMe.Content = BBStrings.GetString("North");
                break;
            case 270:
                c.ColumnLabels.Add(c.LabelLO);
                c.ColumnLabels.Add(c.LabelP);
                c.ColumnLabels.Add(c.LabelRO);
                c.ColumnLabels.Add(c.LabelMe);

                c.LabelLO.Content = BBStrings.GetString("North");
                c.LabelRO.Content = BBStrings.GetString("South");
                c.LabelP.Content  = BBStrings.GetString("East");
                c.LabelMe.Content = BBStrings.GetString("West");
                break;
            }

            // Redraws from the list LoadAuction stored last, since each overload nulls the other
            // field, so the calls line up under the relabelled headers. Nothing is drawn if no
            // auction has been loaded.
            if (c.ICalls != null)
                c.LoadAuction(c.ICalls, c.dealer); // redraw
            else if (c.WCalls != null)
                c.LoadAuction(c.WCalls, c.dealer); // redraw
        }

        private bool _NSVulnerability = false;

        [DescriptionAttribute("NSVulnerability")]
        [Browsable(true)]
        [CategoryAttribute("Appearance")]
        public bool NSVulnerability
        {
            get { return _NSVulnerability; }
            set
            {
                _NSVulnerability = value;
                // Indices 0 and 2 are the North and South entries of ColumnLabels, so this marks
                // that pair white on red; clearing gives a null background and black text. The
                // list must already hold at least three labels.
                if (value)
                {
                    ColumnLabels[0].Background = CardDeck.redBrush;
                    ColumnLabels[2].Background = CardDeck.redBrush;
                    ColumnLabels[0].Foreground = CardDeck.whiteBrush;
                    ColumnLabels[2].Foreground = CardDeck.whiteBrush;
                }
                else
                {
                    ColumnLabels[0].Background = null;
                    ColumnLabels[2].Background = null;
                    ColumnLabels[0].Foreground = CardDeck.blackBrush;
                    ColumnLabels[2].Foreground = CardDeck.blackBrush;
                }

            }
        }

        private bool _EWVulnerability = false;

        [Browsable(true)]
        [DescriptionAttribute("EW Vulnerability")]
        [CategoryAttribute("Appearance")]
        public bool EWVulnerability
        {
            get { return _EWVulnerability; }
            set
            {
                _EWVulnerability = value;
                // Indices 1 and 3 are the East and West entries of ColumnLabels, so all four
                // labels must be present before this runs.
                if (value)
                {
                    ColumnLabels[3].Background = CardDeck.redBrush;
                    ColumnLabels[1].Background = CardDeck.redBrush;
                    ColumnLabels[3].Foreground = CardDeck.whiteBrush;
                    ColumnLabels[1].Foreground = CardDeck.whiteBrush;
                }
                else
                {
                    ColumnLabels[3].Background = null;
                    ColumnLabels[1].Background = null;
                    ColumnLabels[3].Foreground = CardDeck.blackBrush;
                    ColumnLabels[1].Foreground = CardDeck.blackBrush;
                }
            }
        }

        /// <summary>
        /// Last dealer and call list given to LoadAuction, kept so OnRotateChanged can redraw.
        /// After any LoadAuction call at most one of the two lists is non-null.
        /// </summary>
        int dealer = 0;
        ObservableCollection<int> ICalls = null;
        ObservableCollection<wCallInfo> WCalls = null;

        /// <summary>
        /// Places auction calls within the grid
        /// </summary>
        /// <param name="calls">List of calls to place</param>
        /// <param name="Dealer">Position of dealer at the table</param>
        public void LoadAuction(ObservableCollection<int> calls, int Dealer) // integer list
        {
            // Stores the dealer and this list for redraws on rotation, and drops any wCallInfo
            // list so OnRotateChanged picks this one.
            dealer = Dealer;
            ICalls = calls;
            WCalls = null;
            // Every child is removed, so a reload replaces the whole auction rather than appending
            // to it.
            CallListGrid.Children.RemoveRange(0, CallListGrid.Children.Count); // delete previous results
            int startColumn = StartColumn(Dealer);
            int iC = 0;
            int rows = 1;

            // Rows come from the grid's RowDefinitions. Calls beyond the last defined cell are not
            // placed, and the loop simply ends.
            for (int iR = 0; iR < CallListGrid.RowDefinitions.Count(); iR++)
            {
                bool sC = true;
                for (int iCol = 0; iCol < 4; iCol++)
                {
                    // Only in the first row, and only on its first pass, the column jumps to the
                    // dealer's start column, leaving the cells before it empty. Example: with
                    // startColumn 2 and six calls, calls 0 and 1 go in row 0, columns 2 and 3.
                    // Calls 2 to 5 fill row 1, and the method returns when the index reaches 6.
                    if ((iR == 0) && (sC))
                    {
                        iCol = startColumn;
                        sC = false;
                    }

                    // Returns as soon as every call is placed; an empty list returns before
                    // anything is added.
                    if (iC >= calls.Count())
                        return;

                    Image localC = new Image();
                    localC.Source = Calls.Instance.getImage(calls.ElementAt(iC));
                    localC.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(obj_MouseLeftButtonUp);
                    // The tag is the call's position in the list, which the click handler passes
                    // on as the call index.
                    localC.Tag = iC;
                    CallListGrid.Children.Add(localC); // add it to the grid object
                    Grid.SetRow(localC, iR);
                    Grid.SetColumn(localC, iCol);
                    rows = iR;
                    // From row 6 on, the scroller moves to (row - 5) image heights, so row 7
                    // scrolls two heights down and later rows come into view.
                    if (rows > 5)
                    {
                        KeyScroller.ScrollToVerticalOffset((rows - 5) * localC.Height);
                    }
                    iC++;
                }
            }
        }

        /// <summary>
        /// Places wCall auction calls within the grid
        /// </summary>
        /// <param name="calls">List of calls to place</param>
        /// <param name="Dealer">Position of dealer at the table</param>
        public void LoadAuction(ObservableCollection<wCallInfo> calls, int Dealer) // wcallinfo list
        {
            // Same layout as the integer overload, with an alert marker added for alertable calls.
            dealer = Dealer;
            ICalls = null;
            WCalls = calls;
            CallListGrid.Children.RemoveRange(0, CallListGrid.Children.Count); // delete previous results
            int startColumn = StartColumn(Dealer);
            int iC = 0;
            int rows = 1;

            for (int iR = 0; iR < CallListGrid.RowDefinitions.Count(); iR++)
            {
                bool sC = true;
                for (int iCol = 0; iCol < 4; iCol++)
                {
                    if ((iR == 0) && (sC))
                    {
                        iCol = startColumn;
                        sC = false;
                    }

                    if (iC >= calls.Count())
                        return;

                    wCallInfo call=calls.ElementAt(iC);

                    // Alertable calls get a "!" text in the same cell. It is added before the
                    // image, so the image is the later child of that cell.
                    if (call.Alertable)
                    {
                        TextBlock localalert=new TextBlock();
                        localalert.Text = "!";
                        CallListGrid.Children.Add(localalert); // add it to the grid object
                        Grid.SetRow(localalert, iR);
                        Grid.SetColumn(localalert, iCol);
                    }


                    Image localC = new Image();
                    // The image is looked up from the call's Value, so both overloads use the same
                    // image source for a given call.
                    localC.Source = Calls.Instance.getImage(call.Value);
                    localC.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(obj_MouseLeftButtonUp);
                    localC.Tag = iC;
                    CallListGrid.Children.Add(localC); // add it to the grid object
                    Grid.SetRow(localC, iR);
                    Grid.SetColumn(localC, iCol);
                    rows = iR;
                    if (rows > 5)
                    {
                        KeyScroller.ScrollToVerticalOffset((rows - 5) * localC.Height);
                    }
                    iC++;
                }
            }
        }

        /// <summary>
        /// Returns true only when the tag equals one of the eight listed values, and false for any
        /// other value.
        /// </summary>
        private bool localize(int callTag)
        {
            int[] passtags = new int[] { 0, 20, 36, 52, 68, 84, 100, 116 };
            foreach (int passtag in passtags)
            {
                if (callTag == passtag)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the dealer to the grid column of the first call. For Dealer 0 to 3, every table
        /// below equals (Dealer + 1 + rotate / 90) mod 4; for example, with rotate 90 and Dealer 3,
        /// (3 + 1 + 1) mod 4 = 1. Dealers missing from a table, and rotations outside 0, 90, 180
        /// and 270, fall back to the default 0.
        /// </summary>
        private int StartColumn(int Dealer)
        {
            int StartColumn = 0;
            // Without game data the layout follows rotation 0.
            if (GameManager.gameData == null)
            {
                switch (Dealer)
                {
                    case 0:
                        StartColumn = 1;
                        break;
                    case 1:
                        StartColumn = 2;
                        break;
                    case 2:
                        StartColumn = 3;
                        break;
                }
            }
            else
                switch (GameManager.gameData.rotate)
                {
                    // Reads gameData.rotate directly, not this control's Rotate value.
                    case 0:
                        switch (Dealer)
                        {
                            case 0:
                                StartColumn = 1;
                                break;
                            case 1:
                                StartColumn = 2;
                                break;
                            case 2:
                                StartColumn = 3;
                                break;
                        }
                        break;
                    case 90:
                        switch (Dealer)
                        {
                            case 3:
                                StartColumn = 1;
                                break;
                            case 0:
                                StartColumn = 2;
                                break;
                            case 1:
                                StartColumn = 3;
                                break;
                        }
                        break;
                    case 180:
                        switch (Dealer)
                        {
                            case 2:
                                StartColumn = 1;
                                break;
                            case 3:
                                StartColumn = 2;
                                break;
                            case 0:
                                StartColumn = 3;
                                break;
                        }
                        break;
                    case 270:
                        switch (Dealer)
                        {
                            case 1:
                                StartColumn = 1;
                                break;
                            case 2:
                                StartColumn = 2;
                                break;
                            case 3:
                                StartColumn = 3;
                                break;
                        }
                        break;

                }

            return StartColumn;
        }

        /// <summary>
        /// Does nothing in convention practice or challenges mode. Otherwise the clicked image's
        /// tag goes as a call index to MyDealManager when there is no game data or edit mode is on,
        /// and to GameManager in all other cases. The casts assume sender is an Image with an int
        /// Tag, as LoadAuction sets up.
        /// </summary>
        void obj_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if ((GameManager.gameData != null) && (GameManager.gameData.ConventionPracticeMode || GameManager.gameData.ChallengesMode))
                return;
            if ((GameManager.gameData == null) || (GameManager.gameData.NewEditMode))
            {
                MyDealManager.Instance.ForceCall((int)((Image)sender).Tag);
            }
            else
            {
                GameManager.Instance.ForceCall((int)((Image)sender).Tag);
            }
        }
    }
}
