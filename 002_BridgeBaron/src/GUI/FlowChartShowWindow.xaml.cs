/*
 * Shows a flowchart from a FlowchartScreen as boxes on a WPF canvas and lets the user walk it with
 * the keyboard or a Next button. The constructor places one ContentControl per grid cell, tagged
 * "X&Y", draws connector lines and Y/N labels, and selects the first visible box. Cells that are
 * not nodes get empty, invisible controls that the walk steps through. Every move finds a target
 * cell through XYWay or IsWayTrue and looks up its control by tag with FindNextControl. An
 * invisible cell is hopped with FindAfterEmpty, then the selection, the description box and the
 * running scroll offsets are updated. In highlight mode the hint's y/n sequence is traced once to
 * mark the boxes on its path, and each Next click replays one step of it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using BridgeBaron.Flowchart;
using BridgeBaron.Models;
using Line = System.Windows.Shapes.Line;

namespace BridgeBaron.GUI
{
    public partial class FlowChartShowWindow : Window
    {
        /// <summary>
        /// Source of the grid elements; XYWay, IsWayTrue and SetCurrentComment call GetAllElements
        /// on it again instead of reading the list field.
        /// </summary>
        FlowchartScreen _screen;
        /// <summary>
        /// Box that is currently selected; its Tag, in the form "X&amp;Y", is the starting point of
        /// every keyboard move. It stays null when no element has visible box text.
        /// </summary>
        private ContentControl SelectedItem = null;
        /// <summary>
        /// First visible box created by the constructor; Home returns the selection to it.
        /// </summary>
        private ContentControl _startPoint = null;

        /// <summary>
        /// Running horizontal scroll offset. It is never read back from CanvasScroller: each step
        /// adds or subtracts 180 (one grid column) and then applies the value, so it tracks the
        /// selection only while every move goes through this class.
        /// </summary>
        private double xscrollposition = 0;
        /// <summary>
        /// Running vertical scroll offset, moved in steps of 120 (one grid row) in the same way.
        /// </summary>
        private double yscrollposition = 0;
        /// <summary>
        /// Hint as a sequence of characters; 'y' means follow the Yes branch and any other
        /// character the No branch.
        /// </summary>
        private String _hintCall;

        /// <summary>
        /// Index of the next hint character that the Next button will replay.
        /// </summary>
        private int nextposition = 0;

        /// <summary>
        /// Grid elements read once in the constructor and used to build the controls and draw the
        /// lines.
        /// </summary>
        private List<ScreenElement> list = new List<ScreenElement>();
        /// <summary>
        /// DirectionOutOf of each non-node cell, keyed by its "X&amp;Y" tag; FindAfterEmpty reads
        /// it to leave an invisible cell.
        /// </summary>
        private Dictionary<String, XYDirection> listOfUnVisibleNodesDirectionOut = new Dictionary<String, XYDirection>();
        /// <summary>
        /// DirectionInto of each non-node cell, keyed the same way; FindInEmptyIntro reads it when
        /// the outgoing direction gives no usable neighbour.
        /// </summary>
        private Dictionary<String, XYDirection> listOfUnVisibleNodesDirectionOn = new Dictionary<String, XYDirection>();

        /// <summary>
        /// Build order matters: controls are created first, then centering callbacks are queued,
        /// then lines and labels, whose label callbacks queue behind the centering ones. In
        /// highlight mode the hint path is marked last, once the start box is known.
        /// </summary>
        public FlowChartShowWindow(FlowchartScreen screen, bool isHighlight)
        {
            InitializeComponent();

            // The hint string is read once here and kept for the life of the window.
            _hintCall = GameManager.Instance.CurrentHintCallYesNoString;

            _screen = screen;

            FlowChartName.Content = _screen.FlowchartName;

            list = _screen.GetAllElements();

            //auto resize canvas
            DesignerCanvas.Height = GetMaxY(list)*4*100;
            // Size grows with the largest extent from the centre. With a largest |X| of 2 the
            // width is 2*4*140 = 1120, so w is 560 and columns -2..2 sit at 200..920. If every
            // counted X or Y is 0, that dimension is 0.
            DesignerCanvas.Width = GetMaxX(list)*4*140;
            //---------------------

            //Parameters for position on the canvas
            double h = DesignerCanvas.Height/2;
            // h and w put grid cell 0&0 at the canvas centre. Cell X&Y maps to (w + 180*X, h +
            // 120*Y), the same formula the line-drawing methods use, so boxes and lines meet at
            // the same points.
            double w = DesignerCanvas.Width/2;
            //----------------------------------
            ContentControl tempcontrol = new ContentControl();

            // Each element can yield a visible box, an invisible cell control, or both, in that
            // order. FindNextControl returns the first child with a matching tag, so for such an
            // element the visible box is the one found.
            for (int i = 0; i < list.Count; i++)
            {
                // Elements with no box text, or whose first line is the "Flowchart not read"
                // marker, get no visible box.
                if (list[i].BoxText.Count != 0 && list[i].BoxText[0] != "Flowchart not read") //position on the canvas is filled by control
                {
                    ContentControl content = new ContentControl();
                    // FindResource throws if DesignerItemStyle cannot be found in the resources.
                    content.Style = FindResource("DesignerItemStyle") as Style;
                    string str = string.Join(Environment.NewLine, list[i].BoxText);

                    //remove cut sign from text
                    str = str.Replace("$", string.Empty);

                    // The "$" marks are removed only from the displayed text; the element's
                    // BoxText is not changed.
                    content.Content = str;

                    // Tag is the cell address used for all lookups. For example, X=-1 and Y=2 give
                    // "-1&2", which is split on '&' and parsed back to ints throughout the class.
                    content.Tag = list[i].X + "&" + list[i].Y;
                    content.HorizontalContentAlignment = HorizontalAlignment.Center;
                    // The margin puts the box's top-left corner on the grid point;
                    // SetCurrentContentPosition later shifts it by half its size to centre it.
                    content.Margin = new Thickness(w + 180 * list[i].X, h + 120 * list[i].Y, 0, 0);
                    // Z-index 2 keeps boxes above the lines drawn at 0.
                    Panel.SetZIndex(content, 2);
                    DesignerCanvas.Children.Add(content);

                    // Only the first visible element reaches this branch, because SelectedItem is
                    // set inside it.
                    if (SelectedItem == null) // first control 
                    {
                        _startPoint = content;
                        tempcontrol = content;
                        Selector.SetIsSelected(tempcontrol, true);
                        SelectedItem = content;

                        // The description box starts with the comment text of the start box;
                        // SetCurrentComment replaces it on later moves.
                        DescriptionRichTextBox.Document.Blocks.Clear();
                        DescriptionRichTextBox.Document.Blocks.Add(new Paragraph(new Run(
                            GameManager.Instance.NormilizeFlowChartDesc(string.Join(Environment.NewLine, list[i].CommentText)))));
                    }
                }

                // Non-node cells become controls with no content and no style. They take part in
                // tag lookups, and KEYDown and SetHighlights recognise them by their null Content.
                if (!list[i].IsNode) //create invisible content
                {
                    ContentControl content = new ContentControl();
                    content.Tag = list[i].X + "&" + list[i].Y;

                    // Dictionary.Add throws ArgumentException if two non-node elements share the
                    // same X and Y.
                    listOfUnVisibleNodesDirectionOut.Add(content.Tag.ToString(), list[i].DirectionOutOf);
                    listOfUnVisibleNodesDirectionOn.Add(content.Tag.ToString(), list[i].DirectionInto);

                    content.Margin = new Thickness(w + 180 * list[i].X, h + 120 * list[i].Y, 0, 0);
                    Panel.SetZIndex(content, 2);
                    DesignerCanvas.Children.Add(content);
                }
            }

            // Must run before DrawingLines adds its Y/N labels. Label is a ContentControl, and
            // only the children present at this point are centred.
            SetCurrentContentPosition();

            // Node connectors are drawn first, then the segments leaving invisible cells.
            DrawingLines();
            DrawingScratchLines();

            // The start box is marked first, so SetHighlights walks from it and the button reads
            // Next. This path needs at least one visible box, because SelectedItem is used
            // directly.
            if (isHighlight)
            {
                OkNextButton.Content = "Next";
                SelectedItem.AllowDrop = true;
                SetHighlights();
            }
        
            // These assignments overwrite any offset changes made by XYWay and FindAfterEmpty
            // during SetHighlights. tempcontrol's margin is read before the queued centering runs,
            // so it is the uncentred grid position. With no visible box, tempcontrol is a fresh
            // control with a zero margin.
            xscrollposition = tempcontrol.Margin.Left - Width / 2 + 5;
            yscrollposition = tempcontrol.Margin.Top - Height / 4;
            CanvasScroller.ScrollToVerticalOffset(yscrollposition);
            CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
        }

        /// <summary>
        /// Линии от невидимых узлов схемы
        /// </summary>
        private void DrawingScratchLines()
        {
            // Each non-node cell gets one segment toward its DirectionOutOf neighbour, drawn only
            // if a control with that neighbour's tag exists. Its length is one grid step, 180
            // across or 120 down.
            double h = DesignerCanvas.Height / 2;
            double w = DesignerCanvas.Width / 2;

            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsNode)
                {
                    string keyFirst = list[i].X + "&" + list[i].Y;
                    ContentControl contentFirst = FindNextControl(keyFirst);

                    // The four direction tests are separate ifs, but a cell has a single
                    // DirectionOutOf, so at most one segment is drawn per cell.
                    if (list[i].DirectionOutOf == XYDirection.XMINUS)
                    {
                        string key = (list[i].X - 1) + "&" + list[i].Y;
                        ContentControl content = FindNextControl(key);
                        if (content != null)
                        {
                            Line myLine = new Line();
                            myLine.Stroke = Brushes.Black;
                            // End points use the uncentred grid formula, which is where the box
                            // centres end up after SetCurrentContentPosition. With w=560, h=400,
                            // cell 1&0 and XMINUS, the line runs from (740,400) to (560,400).
                            myLine.X1 = w + 180*list[i].X;
                            myLine.X2 = myLine.X1 - 180;
                            myLine.Y1 = h + 120*list[i].Y;
                            myLine.Y2 = myLine.Y1;
                            myLine.StrokeThickness = 1;
                            // Z-index 0 places the segment under the boxes at 2.
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                        }
                    }
                    if (list[i].DirectionOutOf == XYDirection.XPLUS)
                    {
                        string key = (list[i].X + 1) + "&" + list[i].Y;
                        ContentControl content = FindNextControl(key);
                        if (content != null)
                        {
                            Line myLine = new Line();
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180*list[i].X;
                            myLine.X2 = myLine.X1 + 180;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1;
                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                        }
                    }
                    if (list[i].DirectionOutOf == XYDirection.YMINUS)
                    {
                        string key = list[i].X + "&" + (list[i].Y - 1);
                        ContentControl content = FindNextControl(key);
                        if (content != null)
                        {
                            Line myLine = new Line();
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180*list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120*list[i].Y;
                            myLine.Y2 = myLine.Y1 - 120;
                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                        }
                    }
                    if (list[i].DirectionOutOf == XYDirection.YPLUS)
                    {
                        string key = list[i].X + "&" + (list[i].Y +1);
                        ContentControl content = FindNextControl(key);
                        if (content != null)
                        {
                            Line myLine = new Line();
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1 + 120;
                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Общее выравнивание контентов после выравнивании длин строк
        /// </summary>
        void SetCurrentContentPosition()
        {
            // ActualWidth and ActualHeight are 0 until layout has run, so each shift is queued at
            // Background priority, which the dispatcher runs after pending layout and rendering. A
            // box 100 wide and 40 high at margin (740,400) moves to (690,380), so its centre lands
            // on the grid point.
            foreach (var child in DesignerCanvas.Children)
            {
                if (child is ContentControl)
                {
                    ContentControl contentControl = child as ContentControl;
                    DesignerCanvas.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Background,
                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                        {
                            // Each callback runs once; running it again would shift the box a
                            // second time.
                            contentControl.Margin = new Thickness(contentControl.Margin.Left - contentControl.ActualWidth / 2, contentControl.Margin.Top - contentControl.ActualHeight / 2, 0, 0);
                            return null;
                        }), null);
                }
            }
        }

        /// <summary>
        /// Линии между блоками схемы с метками Y / N
        /// </summary>
        void DrawingLines()
        {
            // For every visible box, draws one segment toward the Yes neighbour and one toward the
            // No neighbour when a control with that tag exists, and adds a Y or N label beside it.
            // The tests are independent, so a box with both branches gets two segments.
            double h = DesignerCanvas.Height / 2;
            double w = DesignerCanvas.Width / 2;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].BoxText.Count != 0 && list[i].BoxText[0] != "Flowchart not read")
                {
                    //Подготовка
                    //---------------------------------------
                    string key = list[i].X + "&" + list[i].Y;
                    // newcontent is the box itself; the label callbacks read its margin and size.
                    ContentControl newcontent = FindNextControl(key);
                    //---------------------------------------

                    if (list[i].YesDir == XYDirection.XMINUS)
                    {
                        string newkey = (list[i].X - 1) + "&" + list[i].Y;
                        ContentControl newcontentyes = FindNextControl(newkey);

                        if (newcontentyes != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "Y" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1 - 180;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1;

                            // Label placement waits on the dispatcher like the centering
                            // callbacks. At the same priority it runs after them, so
                            // newcontent.Margin is already centred. The label goes 15 left of the
                            // box's left edge and 25 above the line.
                            DesignerCanvas.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Background,
                                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                        {
                                            //label
                                            label.Margin = new Thickness(newcontent.Margin.Left - 15, myLine.Y1 - 25, 0, 0);
                                            return null;
                                        }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].YesDir == XYDirection.XPLUS)
                    {
                        string newkey = (list[i].X + 1) + "&" + list[i].Y;
                        ContentControl newcontentyes = FindNextControl(newkey);

                        if (newcontentyes != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "Y" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1 + 180;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1;

                            // For a rightward branch the label goes 5 past the box's right edge,
                            // 25 above the line.
                            DesignerCanvas.Dispatcher.BeginInvoke(
                                       System.Windows.Threading.DispatcherPriority.Background,
                                       new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                       {
                                           //label
                                            label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth + 5, myLine.Y1 - 25, 0, 0);
                                           return null;
                                       }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].YesDir == XYDirection.YMINUS)
                    {
                        string newkey = list[i].X + "&" + (list[i].Y - 1);
                        ContentControl newcontentyes = FindNextControl(newkey);

                        if (newcontentyes != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "Y" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1 - 120;

                            // For an upward branch the label goes 5 right of the box's horizontal
                            // centre and 20 above its top edge.
                            DesignerCanvas.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Background,
                                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                        {
                                            //label
                                            label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth / 2 + 5, newcontent.Margin.Top -20, 0, 0);
                                            return null;
                                        }), null);

                            myLine.StrokeThickness = 1;

                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);

                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].YesDir == XYDirection.YPLUS)
                    {
                        string newkey = list[i].X + "&" + (list[i].Y + 1);
                        ContentControl newcontentyes = FindNextControl(newkey);

                        if (newcontentyes != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "Y" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1 + 120;

                            // For a downward branch the label sits at the box's horizontal centre,
                            // just below its bottom edge.
                            DesignerCanvas.Dispatcher.BeginInvoke(
                                       System.Windows.Threading.DispatcherPriority.Background,
                                       new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                       {
                                           //label
                                           label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth / 2, newcontent.Margin.Top + newcontent.ActualHeight, 0, 0);
                                           return null;
                                       }), null);

                            myLine.StrokeThickness = 1;

                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);

                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    // The No branch repeats the four Yes cases with an "N" label and slightly
                    // different offsets, for example 20 instead of 15 to the left and 25 instead
                    // of 20 above.
                    if (list[i].NoDir == XYDirection.XMINUS)
                    {
                        string newkey = (list[i].X - 1) + "&" + list[i].Y;
                        ContentControl newcontentno = FindNextControl(newkey);

                        if (newcontentno != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "N" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1 - 180;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1;

                            DesignerCanvas.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Background,
                                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                        {
                                            //label
                                            label.Margin = new Thickness(newcontent.Margin.Left - 20, myLine.Y1 - 25, 0, 0);
                                            return null;
                                        }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].NoDir == XYDirection.XPLUS)
                    {
                        string newkey = (list[i].X + 1) + "&" + list[i].Y;
                        ContentControl newcontentno = FindNextControl(newkey);

                        if (newcontentno != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "N" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1 + 180;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1;

                            DesignerCanvas.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Background,
                                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                        {
                                            //label
                                            label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth + 5, myLine.Y1 - 25, 0, 0);
                                            return null;
                                        }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].NoDir == XYDirection.YMINUS)
                    {
                        string newkey = list[i].X + "&" + (list[i].Y - 1);
                        ContentControl newcontentno = FindNextControl(newkey);

                        if (newcontentno != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "N" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1 - 120;

                            DesignerCanvas.Dispatcher.BeginInvoke(
                                        System.Windows.Threading.DispatcherPriority.Background,
                                        new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                        {
                                            //label
                                            label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth / 2 + 5, newcontent.Margin.Top - 25, 0, 0);
                                            return null;
                                        }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                    if (list[i].NoDir == XYDirection.YPLUS)
                    {
                        string newkey = list[i].X + "&" + (list[i].Y + 1);
                        ContentControl newcontentno = FindNextControl(newkey);

                        if (newcontentno != null)
                        {
                            Line myLine = new Line();
                            Label label = new Label { Content = "N" };
                            myLine.Stroke = Brushes.Black;
                            myLine.X1 = w + 180 * list[i].X;
                            myLine.X2 = myLine.X1;
                            myLine.Y1 = h + 120 * list[i].Y;
                            myLine.Y2 = myLine.Y1 + 120;

                            DesignerCanvas.Dispatcher.BeginInvoke(
                                      System.Windows.Threading.DispatcherPriority.Background,
                                      new System.Windows.Threading.DispatcherOperationCallback(delegate(object state)
                                      {
                                          //label
                                          label.Margin = new Thickness(newcontent.Margin.Left + newcontent.ActualWidth / 2, newcontent.Margin.Top + newcontent.ActualHeight, 0, 0);
                                          return null;
                                      }), null);

                            myLine.StrokeThickness = 1;
                            Panel.SetZIndex(label, 2);
                            Panel.SetZIndex(myLine, 0);
                            DesignerCanvas.Children.Add(myLine);
                            DesignerCanvas.Children.Add(label);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Пометка контентов на пути подсказки
        /// </summary>
        private void SetHighlights()
        {
            // Replays the hint from the start box without moving the selection. Each character
            // picks a branch through XYWay, an invisible target is hopped with FindAfterEmpty, and
            // the control reached gets AllowDrop = true, which KEYDown reads to show Next. With
            // hint "yn", the start box's Yes neighbour is marked, then that box's No neighbour.
            ContentControl tempStartControl = SelectedItem;

            for (int i = 0; i < _hintCall.Length; i++)
            {
                //Подготовка
                //------------------
                string key = tempStartControl.Tag.ToString();
                string[] xy = key.Split('&');
                Key wayToFollow;
                // Any character other than 'y' is treated as No.
                if (_hintCall[i] == 'y')
                {
                    wayToFollow = Key.Y;
                }
                else
                {
                    wayToFollow = Key.N;
                }
                //---------------

                string currentposition = XYWay(int.Parse(xy[0]), int.Parse(xy[1]), wayToFollow);

                // If the branch is missing, the walk stays on the same box and the next character
                // is tried from there.
                if (!string.IsNullOrEmpty(currentposition))
                {
                    ContentControl nextstep = FindNextControl(currentposition);

                    // Only one invisible cell is hopped. If FindAfterEmpty finds nothing, the
                    // invisible control itself is marked and becomes the next starting point.
                    if (nextstep != null && nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(currentposition, key);

                        if (!string.IsNullOrEmpty(aftercompress))
                            nextstep = FindNextControl(aftercompress);
                    }

                    if (nextstep != null)
                    {
                        nextstep.AllowDrop = true;
                        tempStartControl = nextstep;
                    }
                }
            }
        }


        /// <summary>
        /// Given an invisible cell and the tag of the cell the walk came from, returns the tag of
        /// the cell beyond it, or an empty string. It first steps in the cell's DirectionOutOf,
        /// rejecting the origin, then falls back to FindInEmptyIntro. Each success also shifts a
        /// scroll offset by one grid step. From "1&amp;3" into invisible "2&amp;3" with XPLUS, it
        /// returns "3&amp;3" and adds 180 horizontally.
        /// </summary>
        private string FindAfterEmpty(String position, string oldPosition)
        {
            // The indexer throws KeyNotFoundException if position is not a non-node cell; callers
            // pass only cells whose control has null Content.
            XYDirection xyDirection = listOfUnVisibleNodesDirectionOut[position];

            string[] xy = position.Split('&');
            int x = int.Parse(xy[0]);
            int y = int.Parse(xy[1]);

            // NO_DIRECTION ends the search at once, without trying the DirectionInto fallback.
            if (xyDirection == XYDirection.NO_DIRECTION)
            {
                return string.Empty;
            }
            if (xyDirection == XYDirection.XMINUS)
            {
                String key = ((x - 1) + "&" + y);
                // Comparing with the origin lets a walk that enters from the out side turn to the
                // other end of the cell instead of stepping straight back.
                if (FindNextControl(key) != null && key != oldPosition)
                {
                    xscrollposition -= 180;
                    return key;
                }
            }
            if (xyDirection == XYDirection.XPLUS)
            {
                String key = ((x + 1) + "&" + y);
                if (FindNextControl(key) != null && key != oldPosition)
                {
                    xscrollposition += 180;
                    return key;
                }
            }
            if (xyDirection == XYDirection.YMINUS)
            {
                String key = (x + "&" + (y - 1));
                if (FindNextControl(key) != null && key != oldPosition)
                {
                    yscrollposition -= 120;
                    return key;
                }
            }
            if (xyDirection == XYDirection.YPLUS)
            {
                String key = (x + "&" + (y + 1));
                if (FindNextControl(key) != null && key != oldPosition)
                {
                    yscrollposition += 120;
                    return key;
                }
            }

            // Reached when the out direction leads back to the origin or to a cell with no
            // control. The result may itself name another invisible cell, which is not followed
            // further.
            string result = FindInEmptyIntro(position);
            if (!string.IsNullOrEmpty(result))
                return result;

            return string.Empty;
        }

        /// <summary>
        /// Steps opposite to the cell's DirectionInto: XMINUS looks at x+1, XPLUS at x-1, YMINUS at
        /// y+1 and YPLUS at y-1. Unlike FindAfterEmpty, it does not exclude the origin. On success
        /// the scroll offsets move one grid step toward the result.
        /// </summary>
        private string FindInEmptyIntro(String position)
        {
            XYDirection xyDirection = listOfUnVisibleNodesDirectionOn[position];

            string[] xy = position.Split('&');
            int x = int.Parse(xy[0]);
            int y = int.Parse(xy[1]);

            if (xyDirection == XYDirection.NO_DIRECTION)
            {
                return string.Empty;
            }
            if (xyDirection == XYDirection.XMINUS)
            {
                String key = ((x + 1) + "&" + y);
                if (FindNextControl(key) != null)
                {
                    xscrollposition += 180;
                    return key;
                }
            }
            if (xyDirection == XYDirection.XPLUS)
            {
                String key = ((x - 1) + "&" + y);
                if (FindNextControl(key) != null)
                {
                    xscrollposition -= 180;
                    return key;
                }
                else return string.Empty;
            }
            if (xyDirection == XYDirection.YMINUS)
            {
                String key = (x + "&" + (y + 1));
                if (FindNextControl(key) != null)
                {
                    yscrollposition += 120;
                    return key;
                }
            }
            if (xyDirection == XYDirection.YPLUS)
            {
                String key = (x + "&" + (y - 1));
                if (FindNextControl(key) != null)
                {
                    yscrollposition -= 120;
                    return key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Экстренный выход
        /// </summary>
        void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the largest |X| over the elements from index 1 on; element 0 is not counted.
        /// With fewer than two elements, 0 is returned.
        /// </summary>
        private int GetMaxX(List<ScreenElement> list)
        {
            int val = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (val < Math.Abs(list[i].X))
                {
                    int l = Math.Abs(list[i].X);
                    val = l;
                }
            }
            return val;
        }

        /// <summary>
        /// Same as GetMaxX for Y: the largest |Y| from index 1 on, or 0 with fewer than two
        /// elements. The constructor multiplies it by 400 for the canvas height, so a largest |Y|
        /// of 3 gives 1200 and puts row 0 at 600.
        /// </summary>
        private int GetMaxY(List<ScreenElement> list)
        {
            int val = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (val < Math.Abs(list[i].Y))
                {
                    int l = Math.Abs(list[i].Y);
                    val = l;
                }
            }
            return val;
        }

        /// <summary>
        /// Moves the selection in response to a key. Arrow keys step to the adjacent cell when
        /// IsWayTrue reports a link from either end, so connections can be walked against the flow.
        /// Y and N follow the current box's branch, and Home returns to the start box. Finally the
        /// button text follows the selected box's AllowDrop mark; the early returns skip that
        /// update.
        /// </summary>
        private void KEYDown(Key inputKey)
        {
            //UP
            if (inputKey == Key.Up)
            {
                string tempTag = SelectedItem.Tag.ToString();
                string[] xy = tempTag.Split('&');
                int upKey = int.Parse(xy[1]);
                int nextUpKey = upKey - 1;

               	// The link can come from either end: the current box may exit upward, or the box
               	// above may exit downward. A non-node at either cell also counts, because
               	// IsWayTrue returns true for it whatever the key.
               	if (IsWayTrue(int.Parse(xy[0]), upKey, Key.Up) || IsWayTrue(int.Parse(xy[0]), nextUpKey, Key.Down))
                {
                    ContentControl nextstep = FindNextControl(xy[0] + "&" + nextUpKey);
                    if (nextstep == null)
                        return;

                    // A null Content marks an invisible cell, which is hopped with FindAfterEmpty.
                    // If nothing lies beyond it, the invisible control itself becomes the
                    // selection and the comment is left as it was.
                    if (nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(nextstep.Tag.ToString(), tempTag);

                        if (!string.IsNullOrEmpty(aftercompress))
                        {
                            nextstep = FindNextControl(aftercompress);

                            string[] xytemp = aftercompress.Split('&');
                            SetCurrentComment(int.Parse(xytemp[0]), int.Parse(xytemp[1]));
                        }
                    }
                    else
                    {
                        SetCurrentComment(int.Parse(xy[0]), nextUpKey);
                    }

                    // One row is always subtracted here, on top of any shift FindAfterEmpty
                    // already made. Moving up from 0&0 through invisible 0&-1 to 0&-2 subtracts
                    // 120 in FindAfterEmpty and 120 here, 240 in total for two rows.
                    yscrollposition -= 120;
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);

                    Selector.SetIsSelected(SelectedItem, false);
                    Selector.SetIsSelected(nextstep, true);
                    SelectedItem = nextstep;
                }
            }

            //DOWN
            if (inputKey == Key.Down)
            {
                string tempTag = SelectedItem.Tag.ToString();
                string[] xy = tempTag.Split('&');
                int downKey = int.Parse(xy[1]);
                int nextDownKey = downKey + 1;

                // Mirror of Up: a link exists if the current box exits downward or the box below
                // exits upward.
                if (IsWayTrue(int.Parse(xy[0]), downKey, Key.Down) || IsWayTrue(int.Parse(xy[0]), nextDownKey, Key.Up))
                {
                    ContentControl nextstep = FindNextControl(xy[0] + "&" + nextDownKey);
                    if (nextstep == null)
                        return;

                    if (nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(nextstep.Tag.ToString(), tempTag);

                        if (!string.IsNullOrEmpty(aftercompress))
                        {
                            nextstep = FindNextControl(aftercompress);

                            string[] xytemp = aftercompress.Split('&');
                            SetCurrentComment(int.Parse(xytemp[0]), int.Parse(xytemp[1]));
                        }
                    }
                    else
                    {
                        SetCurrentComment(int.Parse(xy[0]), nextDownKey);
                    }

                    // As in Up, this fixed step adds to any shift FindAfterEmpty made.
                    yscrollposition += 120;
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);

                    Selector.SetIsSelected(SelectedItem, false);
                    Selector.SetIsSelected(nextstep, true);
                    SelectedItem = nextstep;
                }
            }

            //LEFT
            if (inputKey == Key.Left)
            {
                string tempTag = SelectedItem.Tag.ToString();
                string[] xy = tempTag.Split('&');
                int leftKey = int.Parse(xy[0]);
                int nextLeftKey = leftKey - 1;

               // Horizontal moves test Left on the current cell and Right on the neighbour,
               // changing X instead of Y.
               if (IsWayTrue(leftKey, int.Parse(xy[1]), Key.Left) || IsWayTrue(nextLeftKey, int.Parse(xy[1]), Key.Right))
                {
                    ContentControl nextstep = FindNextControl(nextLeftKey + "&" + xy[1]);
                    if (nextstep == null)
                        return;

                    if (nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(nextstep.Tag.ToString(), tempTag);

                        if (!string.IsNullOrEmpty(aftercompress))
                        {
                            nextstep = FindNextControl(aftercompress);

                            string[] xytemp = aftercompress.Split('&');
                            SetCurrentComment(int.Parse(xytemp[0]), int.Parse(xytemp[1]));
                        }
                    }
                    else
                    {
                        SetCurrentComment(nextLeftKey, int.Parse(xy[1]));
                    }

                    // One column is 180 pixels, matching the spacing used when the boxes were
                    // placed.
                    xscrollposition -= 180;
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);

                    Selector.SetIsSelected(SelectedItem, false);
                    Selector.SetIsSelected(nextstep, true);
                    SelectedItem = nextstep;
                }
            }

            //RIGHT
            if (inputKey == Key.Right)
            {
                string tempTag = SelectedItem.Tag.ToString();
                string[] xy = tempTag.Split('&');
                int rightKey = int.Parse(xy[0]);
                int nextRightKey = rightKey + 1;

                // Right mirrors Left with X+1, testing Right on the current cell and Left on the
                // neighbour.
                if (IsWayTrue(rightKey, int.Parse(xy[1]), Key.Right) || IsWayTrue(nextRightKey, int.Parse(xy[1]), Key.Left))
                {
                    ContentControl nextstep = FindNextControl(nextRightKey + "&" + xy[1]);
                    if (nextstep == null)
                        return;
                    if (nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(nextstep.Tag.ToString(), tempTag);

                        if (!string.IsNullOrEmpty(aftercompress))
                        {
                            nextstep = FindNextControl(aftercompress);

                            string[] xytemp = aftercompress.Split('&');
                            SetCurrentComment(int.Parse(xytemp[0]), int.Parse(xytemp[1]));
                        }
                    }
                    else
                    {
                        SetCurrentComment(nextRightKey, int.Parse(xy[1]));
                    }

                    xscrollposition += 180;
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);

                    Selector.SetIsSelected(SelectedItem, false);
                    Selector.SetIsSelected(nextstep, true);
                    SelectedItem = nextstep;
                }
            }

            //HOME
            if (inputKey == Key.Home)
            {
                // Home recomputes the offsets from the start box's margin instead of adjusting
                // them, so drift from earlier steps is discarded. The formula differs from the
                // constructor's: it uses a third of the window width and subtracts the box's
                // MinWidth.
                if (_startPoint != null) //Level Flowchart
                {
                    string tempTag = _startPoint.Tag.ToString();
                    string[] xy = tempTag.Split('&');

                    Selector.SetIsSelected(SelectedItem, false);

                    SelectedItem = _startPoint;
                    SetCurrentComment(int.Parse(xy[0]), int.Parse(xy[1]));
                    Selector.SetIsSelected(SelectedItem, true);

                    xscrollposition = _startPoint.Margin.Left - Width / 3 - _startPoint.MinWidth;
                    yscrollposition = _startPoint.Margin.Top - Height / 4;
                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                }
            }

            //Yes & No
            if (inputKey == Key.Y || inputKey == Key.N)
            {
                string tempTag = SelectedItem.Tag.ToString();
                string[] xy = tempTag.Split('&');

                // This string local hides the int field nextposition. XYWay also moves the scroll
                // offsets when it finds a target.
                string nextposition = XYWay(int.Parse(xy[0]), int.Parse(xy[1]), inputKey);
                if (!string.IsNullOrEmpty(nextposition))
                {
                    ContentControl nextstep = FindNextControl(nextposition);

                    // This is the same single hop over an invisible cell as in SetHighlights, with
                    // the same arguments, so Y/N presses follow the path the hint marked.
                    if (nextstep != null && nextstep.Content == null)
                    {
                        string aftercompress = FindAfterEmpty(nextposition, tempTag);

                        if (!string.IsNullOrEmpty(aftercompress))
                            nextstep = FindNextControl(aftercompress);
                    }

                    if (nextstep == null)
                    {
                        return;
                    }

                    CanvasScroller.ScrollToVerticalOffset(yscrollposition);
                    CanvasScroller.ScrollToHorizontalOffset(xscrollposition);
                    Selector.SetIsSelected(SelectedItem, false);
                    Selector.SetIsSelected(nextstep, true);

                    string[] xytemp1 = nextstep.Tag.ToString().Split('&');
                    // Unlike the arrow keys, the comment is read from the tag of whichever control
                    // was reached, invisible or not.
                    SetCurrentComment(int.Parse(xytemp1[0]), int.Parse(xytemp1[1]));
                    SelectedItem = nextstep;
                }
            }

            // Boxes marked by SetHighlights show Next; any other selection shows OK.
            if (SelectedItem.AllowDrop)
                OkNextButton.Content = "Next";
            else
                OkNextButton.Content = "OK";
        }

        private void FlowChartShowWindow_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is forwarded; for keys KEYDown does not handle, only the button text
            // is refreshed.
            KEYDown(e.Key);
        }
     
        /// <summary>
        /// Returns the tag of the cell the Yes (Key.Y) or No (Key.N) branch of cell x&amp;y leads
        /// to, or an empty string. The target must have a control on the canvas. When one is found,
        /// a scroll offset moves one grid step, even for callers that only probe. Any other key
        /// returns empty. YesDir YPLUS at 1&amp;0 returns "1&amp;1" and adds 120 vertically.
        /// </summary>
        private string XYWay(int x, int y, Key key)
        {
            //Storage from screen
            List<ScreenElement> list = _screen.GetAllElements();

            // Elements at this position are checked in list order, and the first that yields a
            // target is returned.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].X == x && list[i].Y == y)
                {
                    //Y
                    if ((Key.Y == key) && (list[i].YesDir != XYDirection.NO_DIRECTION))
                    {
                        //XMINUS
                        if (list[i].YesDir == XYDirection.XMINUS)
                        {
                            string test = (x - 1) + "&" + y;
                            if (FindNextControl(test) != null)
                            {
                                xscrollposition -= 180;
                                return test;
                            }
                        }
                        //XPLUS
                        if (list[i].YesDir == XYDirection.XPLUS)
                        {
                            string test = (x + 1) + "&" + y;
                            if (FindNextControl(test) != null)
                            {
                                xscrollposition += 180;
                                return test;
                            }
                        }
                        //YMINUS
                        if (list[i].YesDir == XYDirection.YMINUS)
                        {
                            string test = x + "&" + (y - 1);
                            if (FindNextControl(test) != null)
                            {
                                yscrollposition -= 120;
                                return test;
                            }
                        }
                        //YPLUS
                        if (list[i].YesDir == XYDirection.YPLUS)
                        {
                            string test = x + "&" + (y + 1);
                            if (FindNextControl(test) != null)
                            {
                                yscrollposition += 120;
                                return test;
                            }
                        }
                    }
                    //N
                    if (Key.N == key && list[i].NoDir != XYDirection.NO_DIRECTION)
                    {
                        //XMINUS
                        if (list[i].NoDir == XYDirection.XMINUS)
                        {
                            string test = (x - 1) + "&" + y;
                            if (FindNextControl(test) != null)
                            {
                                xscrollposition -= 180;
                                return test;
                            }
                        }
                        //XPLUS
                        if (list[i].NoDir == XYDirection.XPLUS)
                        {
                            string test = (x + 1) + "&" + y;
                            if (FindNextControl(test) != null)
                            {
                                xscrollposition += 180;
                                return test;
                            }
                        }
                        //YMINUS
                        if (list[i].NoDir == XYDirection.YMINUS)
                        {
                            string test = x + "&" + (y - 1);
                            if (FindNextControl(test) != null)
                            {
                                yscrollposition -= 120;
                                return test;
                            }
                        }
                        //YPLUS
                        if (list[i].NoDir == XYDirection.YPLUS)
                        {
                            string test = x + "&" + (y + 1);
                            if (FindNextControl(test) != null)
                            {
                                yscrollposition += 120;
                                return test;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Linear search of the canvas children for the first ContentControl whose Tag string
        /// equals findas, for example "-1&amp;2"; returns null if none matches. Lines are not
        /// ContentControls and the Y/N labels have no Tag, so only cell controls can match.
        /// </summary>
        private ContentControl FindNextControl(string findas)
        {
            for (int i = 0; i < DesignerCanvas.Children.Count; i++)
            {
                if (DesignerCanvas.Children[i] is ContentControl &&
                    (DesignerCanvas.Children[i] as ContentControl).Tag != null &&
                    (DesignerCanvas.Children[i] as ContentControl).Tag.ToString() == findas)
                {
                    return DesignerCanvas.Children[i] as ContentControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Reports whether cell x&amp;y has an exit in the arrow key's direction on either its Yes
        /// or its No branch: Left means XMINUS, Right XPLUS, Up YMINUS and Down YPLUS. An element
        /// at that cell that is not a node returns true for every key. With no element at the cell,
        /// the result is false.
        /// </summary>
        private bool IsWayTrue(int x, int y, Key key)
        {
            //Storage from screen
            List<ScreenElement> list = _screen.GetAllElements();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].X == x && list[i].Y == y)
                {
                    if (((Key.Left == key) && list[i].YesDir == XYDirection.XMINUS) || ((Key.Left == key) && list[i].NoDir == XYDirection.XMINUS))
                        return true;
                    if (((Key.Right == key) && list[i].YesDir == XYDirection.XPLUS) || ((Key.Right == key) && list[i].NoDir == XYDirection.XPLUS))
                        return true;
                    if (((Key.Up == key) && list[i].YesDir == XYDirection.YMINUS) || ((Key.Up == key) && list[i].NoDir == XYDirection.YMINUS))
                        return true;
                    if (((Key.Down == key) && list[i].YesDir == XYDirection.YPLUS) || ((Key.Down == key) && list[i].NoDir == XYDirection.YPLUS))
                        return true;

                    // Non-node cells let arrow keys pass into or out of connector cells without
                    // checking their directions.
                    if (!list[i].IsNode)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// заполнение окна комментариями
        /// </summary>
        private void SetCurrentComment(int X, int Y)
        {
            // Clears the description and adds one paragraph for each element at X&Y, passed
            // through NormilizeFlowChartDesc. If no element sits there, the box stays empty.
            List<ScreenElement> list = _screen.GetAllElements();
            DescriptionRichTextBox.Document.Blocks.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].X == X && list[i].Y == Y)
                {
                    DescriptionRichTextBox.Document.Blocks.Add(new Paragraph(new Run(
                        GameManager.Instance.NormilizeFlowChartDesc(string.Join(Environment.NewLine, list[i].CommentText)))));
                }
            }

        }

        private void DesignerCanvas_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Keyboard focus goes back to the window whenever the canvas gets focus.
            Focus();
        }

        private void CanvasScroller_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Same for the scroll viewer: focus returns to the window.
            Focus();
        }

        /// <summary>
        /// Each click replays one hint character as a Y or N key press, starting at index 0. With
        /// hint "yn", the first click sends Y and the second sends N. nextposition then reaches 2
        /// and the button changes to OK.
        /// </summary>
        private void OkNextButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (OkNextButton.Content.ToString() == "OK")
            {
                Close();
            }

            // Once the hint is used up, further clicks send no key.
            if (nextposition < _hintCall.Length)
            {
                if (_hintCall[nextposition] == 'y')
                {
                    KEYDown(Key.Y);
                }
                else
                {
                    KEYDown(Key.N);
                }
            }
            nextposition++;

            // Runs after KEYDown, so once the hint is used up, OK replaces whatever text KEYDown
            // set from the AllowDrop mark.
            if (!(nextposition < _hintCall.Length))
            {
                OkNextButton.Content = "OK";
            }
        }

    }
}
