/*
 * Holds a fixed set of bidding flowcharts and loads each one from its ".fv" file the first time it
 * is needed. A loaded chart becomes a list of grid elements: decision nodes, plus link cells that
 * carry a line from one node to the next. Each chart also gets grid bounds, layout offsets and a
 * row index that Find uses to look up an element by coordinates. StartNewPath and SetStartLocation
 * pick a chart and put the cursor on its root at (0,0). StartNewPath also marks a path from a
 * string of yes/no answers and keeps any answers it could not use for the next chart a node names.
 * The movement methods then step the shared cursor (_curFlowchartIndex, _curElementIndex and _cur)
 * from node to node, following link cells until they reach a node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BridgeBaron.Helpers;

//This code loads one or more ".fv" files which contain the definitions of various bidding
//flowcharts.

namespace BridgeBaron.Flowchart
{
// ReSharper disable once InconsistentNaming
public class FlowchartScreen
{
    /// <summary>
    /// Every list built here is indexed by chart number, so entry i of each list describes the same
    /// chart. The loop at the end sizes every per-chart list from the title count, so a new chart
    /// needs a name and a title added at matching positions.
    /// </summary>
    public FlowchartScreen()
    {
        _flowchartTitles = new List<string>();
        _flowchartNames = new List<string>();
        _fc = new List<List<ScreenElement>>();
        // A chart's position in this list is its index everywhere else. Each name is also the base
        // of its ".fv" file name and the string a node stores in NewFlowchartName to jump to this
        // chart.
        _flowchartNames.Add("Opening");
        _flowchartNames.Add("AOpening");
        _flowchartNames.Add("LOpening");
        _flowchartNames.Add("FOpening");
        _flowchartNames.Add("Overcall");
        _flowchartNames.Add("RespSuit");
        _flowchartNames.Add("RespNT");
        _flowchartNames.Add("Leben");
        _flowchartNames.Add("Jacoby");
        _flowchartNames.Add("DblResp");
        _flowchartNames.Add("Unusual");
        _flowchartNames.Add("RespOver");
        _flowchartNames.Add("Balance");
        _flowchartNames.Add("OpenRbd");
        _flowchartNames.Add("Support");
        _flowchartNames.Add("Forc1NT");
        _flowchartNames.Add("Reverse");
        _flowchartNames.Add("Inverted");
        _flowchartNames.Add("DblRebid");
        _flowchartNames.Add("Reopen");
        _flowchartNames.Add("Forced");
        _flowchartNames.Add("Constr1");
        _flowchartNames.Add("Constr2");
        _flowchartNames.Add("Solo");
        _flowchartNames.Add("Slam");
        _flowchartNames.Add("Convresp");
        _flowchartNames.Add("Convres2");
        _flowchartNames.Add("Stayman");
        _flowchartNames.Add("Cappelle");
        _flowchartNames.Add("POpen");
        _flowchartNames.Add("PDefense");
        _flowchartNames.Add("PResp");
        _flowchartNames.Add("PInter");
        _flowchartNames.Add("P2C");
        _flowchartNames.Add("P2D");
        _flowchartNames.Add("P1C1D");
        _flowchartNames.Add("PPos");
        _flowchartNames.Add("P1C1NT");
        _flowchartNames.Add("P1C2NT");
        _flowchartNames.Add("PJumps");
        _flowchartNames.Add("P1DRebid");
        _flowchartNames.Add("PRes1C1D");
        _flowchartNames.Add("PTrAsk");
        _flowchartNames.Add("PCuebid");
        _flowchartNames.Add("PGF");

        // Titles must stay in the same order as the names above: the title at index i describes
        // the chart whose file name is at index i.
        _flowchartTitles.Add("Deciding on an Opening Bid");
        _flowchartTitles.Add("Deciding on an Opening Bid (Acol)");
        _flowchartTitles.Add("Deciding on an Opening Bid (La Majeure 5eme)");
        _flowchartTitles.Add("Deciding on an Opening Bid (Forum D)");
        _flowchartTitles.Add("Bidding or Doubling After an Opening Bid on Your Right");
        _flowchartTitles.Add("Responding to an Opening Suit Bid");
        _flowchartTitles.Add("Responding to an Opening No Trump Bid");
        _flowchartTitles.Add("Lebensohl");
        _flowchartTitles.Add("Rebids and Continuations After a Jacoby Transfer");
        _flowchartTitles.Add("Responding to a Take-Out Double");
        _flowchartTitles.Add("Responding to, and Rebidding after, a Two-Suited Bid");
        _flowchartTitles.Add("Responding to Your Partner's Overcall");
        _flowchartTitles.Add("Balancing After an Opening Bid and Two Passes");
        _flowchartTitles.Add("Opener's Rebid");
        _flowchartTitles.Add("Support Doubles");
        _flowchartTitles.Add("Response and Rebid After a Forcing 1NT");
        _flowchartTitles.Add("Response and Rebid After a Reverse");
        _flowchartTitles.Add("Inverted Minor Raise Auctions");
        _flowchartTitles.Add("Rebidding After a Take-Out Double");
        _flowchartTitles.Add("Responding to a Reopening Double");
        _flowchartTitles.Add("Bidding After Partner Has Made a Forcing Bid");
        _flowchartTitles.Add("Bidding When Partner Has Bid (I)");
        _flowchartTitles.Add("Bidding When Partner Has Bid (II)");
        _flowchartTitles.Add("Bidding When Partner Has Passed Throughout");
        _flowchartTitles.Add("Bidding When a Slam is Likely");
        _flowchartTitles.Add("Responding to, and Rebidding after, Conventions (I)");
        _flowchartTitles.Add("Responding to, and Rebidding after, Conventions (II)");
        _flowchartTitles.Add("Rebidding After a Response to Stayman 2C");
        _flowchartTitles.Add("Response and Rebid After Cappelletti");
        _flowchartTitles.Add("Deciding on an Opening Bid (Precision)");
        _flowchartTitles.Add("Defending against a Precision Opening");
        _flowchartTitles.Add("Responding to a Precision 1C Opening Bid");
        _flowchartTitles.Add("Responding to a Precision 1C Opening after Interference");
        _flowchartTitles.Add("Responding to a Precision 2C Opening Bid");
        _flowchartTitles.Add("Responding to a Precision 2D Opening Bid");
        _flowchartTitles.Add("Continuations in a Precision 1C-1D Auction");
        _flowchartTitles.Add("Opener's Rebid after a Precision 1C Positive Response");
        _flowchartTitles.Add("Continuations in a Precision 1C-1NT Auction");
        _flowchartTitles.Add("Precision 1C-2NT and 1C-3NT Auctions");
        _flowchartTitles.Add("Opener's Rebid after a Precision 1C Jump Response");
        _flowchartTitles.Add("Opener's Rebid after a Precision 1D Opening Bid");
        _flowchartTitles.Add("Responder's Rebid after a 1C-1D Precision Auction");
        _flowchartTitles.Add("Precision Asking Bids");
        _flowchartTitles.Add("Cue Bids in a Precision Auction");
        _flowchartTitles.Add("Continuations in Game Forcing Precision Auctions");

        // One placeholder instance goes at index 0 of every flowchart's list, at grid (0,0) with
        // no exits. Reading a chart's file removes it from that chart's list. While it remains,
        // a change to any of its fields shows in every chart that still holds it.
        ScreenElement S = new ScreenElement();
        // Grid (0,0) is where every path, SetStartLocation and MoveRoot begin, so putting the
        // placeholder there lets Find(i, 0, 0) succeed before any file has been read.
        S.X = S.Y = S.XOffset = S.YOffset = 0;
        S.IsOnPath = false;
        S.IsNode = true;
        S.BoxText.Add("Flowchart not read");
        S.CommentText.Add("Unable to read this flowchart.");
        S.YesDir = XYDirection.NO_DIRECTION;
        S.NoDir = XYDirection.NO_DIRECTION;
        S.DirectionInto = XYDirection.NO_DIRECTION;
        S.DirectionOutOf = XYDirection.NO_DIRECTION;

        //ReadFVFile results in three structures:
        //_fc is a vector, one element per flowchart. Each element is a 
        //vector of screen element nodes that compose the flowchart.
        //Second is are vectors that hold the minimum and maximum X and Y values for
        //each of the flowcharts in _fc.
        //Third is the _flowchartIntros to describe each flowchart before we get into it.
        _minFlowchartX = new List<int>();
        _maxFlowchartX = new List<int>();
        _minFlowchartY = new List<int>();
        _maxFlowchartY = new List<int>();
        _flowchartIntros = new List<List<string>>();

        //The Find function has two vectors, _fcFindHelper and
        //_fcFindHelperIndices. These help us search the _fc vector
        //based on x and y coordinates.
        _fcFindHelper = new List<List<int>>();
        _fcFindHelperIndices = new List<List<int>>();
        // Each chart starts in a default state: only the placeholder, bounds of 0, a one-line
        // intro message, and a find helper that covers a single row.
        for (int i = 0; i < _flowchartTitles.Count(); i++)
        {
            List<ScreenElement> elements = new List<ScreenElement>();
            elements.Add(S);
            _fc.Add(elements);
            _minFlowchartX.Add(0);
            _maxFlowchartX.Add(0);
            _minFlowchartY.Add(0);
            _maxFlowchartY.Add(0);
            List<string> intro = new List<string>();
            intro.Add("Unable to read this flowchart intro.");
            _flowchartIntros.Add(intro);

            // The helper describes one row, y = 0, that holds element 0, and its boundary list [0,
            // 1] means that row covers helper positions 0 up to but not including 1. Find(i, 0, 0)
            // therefore returns 0 and every other coordinate returns -1.
            _fcFindHelper.Add(new List<int>());
            _fcFindHelper[i].Add(0);
            _fcFindHelperIndices.Add(new List<int>());
            _fcFindHelperIndices[i].Add(0);
            _fcFindHelperIndices[i].Add(1);
        }

        // The cursor starts on chart 0 at the placeholder, which is element 0 of every list.
        _curFlowchartIndex = 0;
        _curElementIndex = 0;
    }

    /// <summary>
    /// Returns the internal list itself rather than a copy, so a caller that changes it also
    /// changes the titles stored here.
    /// </summary>
    public List<string> GetVectorOfFlowchartTitles()
    {
        return _flowchartTitles;
    }

    /// <summary>
    /// Uses an exact, case-sensitive comparison and returns -1 when no name matches. MoveOnPath
    /// relies on this to turn a node's NewFlowchartName into a chart index.
    /// </summary>
    public int WhichFlowchartIndex(string flowchartName)
    {
        for (int i = 0; i < _flowchartNames.Count(); i++)
            if (_flowchartNames[i] == flowchartName)
                return i;
        return -1;
    }

    /// <summary>
    /// An out-of-range index gets a new one-line list. Any other index triggers a file read first,
    /// and the stored intro keeps its default message when the file does not exist.
    /// </summary>
    public List<string> GetFlowchartIntro(int flowchartIndex)
    {
        List<string> intro = new List<string>();
        intro.Add("No such flowchart");
        if (flowchartIndex < 0 || flowchartIndex >= _fc.Count())
            return intro;
        ReadFVFileIfNotAlready(flowchartIndex);
        return _flowchartIntros[flowchartIndex];
    }

    /// <summary>
    /// Each 'y' in ynString takes a node's Yes exit, and any other character takes its No exit (see
    /// PreparePath). The index is checked here, so out-of-range values throw before any state
    /// changes.
    /// </summary>
    public void StartNewPath(int flowchartIndex, string ynString)
    {
        if (flowchartIndex < 0 || flowchartIndex >= _fc.Count())
            throw new ArgumentOutOfRangeException();
        _curFlowchartIndex = flowchartIndex;
        List<ScreenElement> cur_vector = _fc[_curFlowchartIndex];
        // PreparePath always marks the root, so an unmarked root means no earlier path is left to
        // clear.
        if (cur_vector[Find(flowchartIndex, 0, 0)].IsOnPath)
            for (int i = 0; i < cur_vector.Count(); i++)
                cur_vector[i].IsOnPath = false;
        ReadFVFileIfNotAlready(flowchartIndex);
        // The answers go through a field because PreparePath reads them from there and writes back
        // the part it could not use, for a later chart jump.
        _otherFlowchartsString = ynString;
        PreparePath();
    }

    /// <summary>
    /// Puts the cursor on the root without marking any path. The IsOnPath flags and the stored
    /// leftover answers stay as they were.
    /// </summary>
    public void SetStartLocation(int flowchartIndex)
    {
        if (flowchartIndex < 0 || flowchartIndex >= _fc.Count())
            throw new ArgumentOutOfRangeException();
        _curFlowchartIndex = flowchartIndex;
        ReadFVFileIfNotAlready(flowchartIndex);
        _cur.FlowchartName = _flowchartNames[_curFlowchartIndex];
        _cur.X = _cur.Y = 0;
        _curElementIndex = Find(_curFlowchartIndex, 0, 0);
    }

    private FlowchartNameAndCoordinates CurrentLocation()
    {
        return _cur;
    }

    /// <summary>
    /// Bounds start at 0 and a read only widens them, so min ≤ 0 ≤ max always holds. The layout
    /// code depends on this when it indexes slot 0 - min.
    /// </summary>
    public int GetCurrentFlowchartMinX()
    {
        return _minFlowchartX[_curFlowchartIndex];
    }

    public int GetCurrentFlowchartMaxX()
    {
        return _maxFlowchartX[_curFlowchartIndex];
    }

    public int GetCurrentFlowchartMinY()
    {
        return _minFlowchartY[_curFlowchartIndex];
    }

    public int GetCurrentFlowchartMaxY()
    {
        return _maxFlowchartY[_curFlowchartIndex];
    }

    /// <summary>
    /// Returns the comment lines of the element the cursor is on. For an unread chart, this is the
    /// placeholder's message.
    /// </summary>
    public List<string> CurrentCommentText()
    {
        return _fc[_curFlowchartIndex][_curElementIndex].CommentText;
    }

    /// <summary>
    /// Returns the live element list of the current chart. For an unread chart, this is the single
    /// shared placeholder.
    /// </summary>
    public List<ScreenElement> GetAllElements()
    {
        return _fc[_curFlowchartIndex];
    }

    /// <summary>
    /// Find returns -1 when no element sits at (x, y), and the list indexer then throws, so callers
    /// must pass the coordinates of an existing element.
    /// </summary>
    private ScreenElement GetXYElement(int x, int y)
    {
        return _fc[_curFlowchartIndex][Find(_curFlowchartIndex, x, y)];
    }

    /// <summary>
    /// Rows become zero-based row numbers relative to the chart's minimum Y and are clamped to the
    /// rows that exist. The method then walks the find helper from the start of the first row to
    /// the end of the last and keeps elements whose X is inside the range. For example, with minY =
    /// -2, four rows (boundary count 5), ymin = -1 and ymax = 5, min_y becomes 1 and max_y is
    /// clamped to 3. The walk then covers helper positions from indices[1] to indices[4].
    /// </summary>
    private List<ScreenElement> GetElementsInBoundaries(int xmin, int xmax, int ymin, int ymax)
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        List<ScreenElement> result = new List<ScreenElement>();

        int min_y = ymin - _minFlowchartY[_curFlowchartIndex];
        if (min_y < 0) min_y = 0;
        // The boundary list has one more entry than there are rows. A first row at or beyond the
        // row count means nothing can match.
        if (min_y + 1 >= _fcFindHelperIndices[_curFlowchartIndex].Count())
            return result;

        int max_y = ymax - _minFlowchartY[_curFlowchartIndex];
        // A range whose top row comes before its bottom row is empty, and this check also catches
        // a ymax below the chart's minimum Y.
        if (max_y < min_y) return result;
        if (max_y + 1 >= _fcFindHelperIndices[_curFlowchartIndex].Count())
            max_y = _fcFindHelperIndices[_curFlowchartIndex].Count() - 2;

        for (int i = _fcFindHelperIndices[_curFlowchartIndex][min_y]; i < _fcFindHelperIndices[_curFlowchartIndex][max_y + 1]; i++)
        {
            //We sort of walk along one row at a time, choosing the elements that
            //are within the xmin and xmax values.
            if (v[_fcFindHelper[_curFlowchartIndex][i]].X >= xmin &&
                v[_fcFindHelper[_curFlowchartIndex][i]].X <= xmax)
                result.Add(v[_fcFindHelper[_curFlowchartIndex][i]]);
        }
        return result;
    }

    /// <summary>
    /// Moves one step toward +X in one of two ways. If the current node has an exit toward +X, the
    /// cursor follows it and walks forward through link cells to the node where that line ends.
    /// Otherwise it may move against an arrow: into a neighbouring node whose own exit points back
    /// at −X, or into a link cell whose line leaves toward −X, walking that line backwards to the
    /// node that starts it. In any other case the cursor stays put. This is the only public move
    /// method, and the other three directions mirror it.
    /// </summary>
    public void MoveXPlus()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].YesDir == XYDirection.XPLUS ||
            v[_curElementIndex].NoDir == XYDirection.XPLUS)
        {
            _cur.X += 1;
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            // Each link cell passes the cursor on in its DirectionOutOf until a node is reached.
            // Each cell on the line must have a successor, because Find's -1 is used directly as
            // an index.
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
        else
        {
            //It's possible that the target is available by link
            int target_index = Find(_curFlowchartIndex, _cur.X + 1, _cur.Y);
            // With no element one step to +X, the cursor and element index stay unchanged.
            if (target_index == -1) return; //CASE no such element, do nothing.
            // A neighbouring node is entered only if one of its own exits points back toward the
            // current cell. The cursor then lands on that node after a single step.
            if (v[target_index].IsNode)
            {
                if (v[target_index].YesDir == XYDirection.XMINUS ||
                    v[target_index].NoDir == XYDirection.XMINUS)
                {
                    _cur.X += 1;
                    _curElementIndex = target_index;
                }
            }
            else
            {
                if (v[target_index].DirectionOutOf == XYDirection.XMINUS)
                {
                    _cur.X += 1;
                    _curElementIndex = target_index;
                    // Walking backwards subtracts DirectionInto, because a cell entered while
                    // travelling in some direction lies one step along that direction from its
                    // predecessor. For example, a link at (3,0) with DirectionInto XPLUS was
                    // entered from (2,0), so the walk moves there next. It stops at the node where
                    // the line starts, which can be several cells away.
                    while (!v[_curElementIndex].IsNode)
                    {
                        _cur.X -= DirectionX(v[_curElementIndex].DirectionInto);
                        _cur.Y -= DirectionY(v[_curElementIndex].DirectionInto);
                        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of MoveXPlus toward −X: it follows the node's own −X exit forward, or reaches back
    /// against a neighbour's +X exit or against a link line leaving toward +X.
    /// </summary>
    private void MoveXMinus()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].YesDir == XYDirection.XMINUS ||
            v[_curElementIndex].NoDir == XYDirection.XMINUS)
        {
            _cur.X -= 1;
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
        else
        {
            //It's possible that the target is available by link
            int target_index = Find(_curFlowchartIndex, _cur.X - 1, _cur.Y);
            if (target_index == -1) return; //CASE no such element, do nothing.
            if (v[target_index].IsNode)
            {
                if (v[target_index].YesDir == XYDirection.XPLUS ||
                    v[target_index].NoDir == XYDirection.XPLUS)
                {
                    _cur.X -= 1;
                    _curElementIndex = target_index;
                }
            }
            else
            {
                if (v[target_index].DirectionOutOf == XYDirection.XPLUS)
                {
                    _cur.X -= 1;
                    _curElementIndex = target_index;
                    while (!v[_curElementIndex].IsNode)
                    {
                        _cur.X -= DirectionX(v[_curElementIndex].DirectionInto);
                        _cur.Y -= DirectionY(v[_curElementIndex].DirectionInto);
                        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of MoveXPlus toward +Y: it follows the node's own +Y exit forward, or reaches back
    /// against a neighbour's −Y exit or against a link line leaving toward −Y.
    /// </summary>
    private void MoveYPlus()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].YesDir == XYDirection.YPLUS ||
            v[_curElementIndex].NoDir == XYDirection.YPLUS)
        {
            _cur.Y += 1;
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
        else
        {
            //It's possible that the target is available by link
            int target_index = Find(_curFlowchartIndex, _cur.X, _cur.Y + 1);
            if (target_index == -1) return; //CASE no such element, do nothing.
            if (v[target_index].IsNode)
            {
                if (v[target_index].YesDir == XYDirection.YMINUS ||
                    v[target_index].NoDir == XYDirection.YMINUS)
                {
                    _cur.Y += 1;
                    _curElementIndex = target_index;
                }
            }
            else
            {
                if (v[target_index].DirectionOutOf == XYDirection.YMINUS)
                {
                    _cur.Y += 1;
                    _curElementIndex = target_index;
                    while (!v[_curElementIndex].IsNode)
                    {
                        _cur.X -= DirectionX(v[_curElementIndex].DirectionInto);
                        _cur.Y -= DirectionY(v[_curElementIndex].DirectionInto);
                        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of MoveXPlus toward −Y: it follows the node's own −Y exit forward, or reaches back
    /// against a neighbour's +Y exit or against a link line leaving toward +Y.
    /// </summary>
    private void MoveYMinus()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].YesDir == XYDirection.YMINUS ||
            v[_curElementIndex].NoDir == XYDirection.YMINUS)
        {
            _cur.Y -= 1;
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
        else
        {
            //It's possible that the target is available by link
            int target_index = Find(_curFlowchartIndex, _cur.X, _cur.Y - 1);
            if (target_index == -1) return; //CASE no such element, do nothing.
            if (v[target_index].IsNode)
            {
                if (v[target_index].YesDir == XYDirection.YPLUS ||
                    v[target_index].NoDir == XYDirection.YPLUS)
                {
                    _cur.Y -= 1;
                    _curElementIndex = target_index;
                }
            }
            else
            {
                if (v[target_index].DirectionOutOf == XYDirection.YPLUS)
                {
                    _cur.Y -= 1;
                    _curElementIndex = target_index;
                    while (!v[_curElementIndex].IsNode)
                    {
                        _cur.X -= DirectionX(v[_curElementIndex].DirectionInto);
                        _cur.Y -= DirectionY(v[_curElementIndex].DirectionInto);
                        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows the Yes exit one cell, then walks forward through any link cells to the next node.
    /// If the node has no Yes exit, the cursor does not move.
    /// </summary>
    private void MoveYes()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].YesDir == XYDirection.NO_DIRECTION)
            return;
        _cur.X += DirectionX(v[_curElementIndex].YesDir);
        _cur.Y += DirectionY(v[_curElementIndex].YesDir);
        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
        while (!v[_curElementIndex].IsNode)
        {
            _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
            _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
        }
    }

    /// <summary>
    /// Same as MoveYes, but it uses the No exit.
    /// </summary>
    private void MoveNo()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        if (v[_curElementIndex].NoDir == XYDirection.NO_DIRECTION)
            return;
        _cur.X += DirectionX(v[_curElementIndex].NoDir);
        _cur.Y += DirectionY(v[_curElementIndex].NoDir);
        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
        while (!v[_curElementIndex].IsNode)
        {
            _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
            _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
        }
    }

    /// <summary>
    /// Puts the cursor back on the root and leaves every IsOnPath flag as it is.
    /// </summary>
    private void MoveRoot()
    {
        _cur.X = _cur.Y = 0;
        _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
    }

    /// <summary>
    /// Takes one step along the path that PreparePath marked. A node that names another chart
    /// switches to that chart first, whatever exits it has. Otherwise the Yes exit is taken if the
    /// cell it leads to is marked, and failing that the No exit under the same test. If neither
    /// applies, or the current element is not marked, the cursor stays put.
    /// </summary>
    private void MoveOnPath()
    {
        List<ScreenElement> v = _fc[_curFlowchartIndex];

        if (!v[_curElementIndex].IsOnPath)
            return;
        if (v[_curElementIndex].NewFlowchartName != "")
        {
            // After the switch, PreparePath consumes the answers left over from the previous
            // chart, marks them in the new chart and puts the cursor on the new chart's root.
            _curFlowchartIndex = WhichFlowchartIndex(v[_curElementIndex].NewFlowchartName);
            ReadFVFileIfNotAlready(_curFlowchartIndex);
            PreparePath();
        }
        else if (v[_curElementIndex].YesDir != XYDirection.NO_DIRECTION &&
                v[Find(_curFlowchartIndex, _cur.X + DirectionX(v[_curElementIndex].YesDir),
                    _cur.Y + DirectionY(v[_curElementIndex].YesDir))].IsOnPath)
        {
            _cur.X += DirectionX(v[_curElementIndex].YesDir);
            _cur.Y += DirectionY(v[_curElementIndex].YesDir);
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
        else if (v[_curElementIndex].NoDir != XYDirection.NO_DIRECTION &&
                 v[Find(_curFlowchartIndex, _cur.X + DirectionX(v[_curElementIndex].NoDir),
                        _cur.Y + DirectionY(v[_curElementIndex].NoDir))].IsOnPath)
        {
            _cur.X += DirectionX(v[_curElementIndex].NoDir);
            _cur.Y += DirectionY(v[_curElementIndex].NoDir);
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            }
        }
    }

    /// <summary>
    /// Turns a direction into a one-cell X step: +1 for XPLUS, −1 for XMINUS, and 0 for every other
    /// value, including NO_DIRECTION and ERROR_DIRECTION.
    /// </summary>
    private static int DirectionX(XYDirection dir)
    {
        if (dir == XYDirection.XPLUS) return 1;
        else if (dir == XYDirection.XMINUS) return -1;
        else return 0;
    }

    /// <summary>
    /// Same as DirectionX for the Y axis: +1 for YPLUS, −1 for YMINUS, and 0 otherwise.
    /// </summary>
    private static int DirectionY(XYDirection dir)
    {
        if (dir == XYDirection.YPLUS) return 1;
        else if (dir == XYDirection.YMINUS) return -1;
        else return 0;
    }

    /// <summary>
    /// Set from the second line of each file as it is read, so it holds the name from the most
    /// recently read file, not the current chart's name.
    /// </summary>
    public string FlowchartName { get; set; }

    //CONSTRUCTION AND READING CODE

//Root path for all the .fv files.
    private static readonly string FVPath = Path.Combine(FileHelper.DataFilesPath, "ENG\\Flowcharts");

    /// <summary>
    /// Parses a chart file in this order: a first line that is read but not kept, a name line, an
    /// intro line count followed by that many lines, and a logical node count followed by its
    /// blocks. Next come a graph node count with one line per node and a link count with one line
    /// per link. After that it computes bounds and layout offsets and builds the find helper.
    /// Counts and fields are read with int.Parse, so a non-numeric value throws FormatException.
    /// </summary>
    private void ReadFVFileIfNotAlready(int fcIndex)
    {
        // Each list starts with only the shared placeholder, which a read replaces, so more than
        // one element means the file has already been parsed. When the file is missing, the list stays at one element
        // and the read is tried again on every later call.
        if (_fc[fcIndex].Count > 1) return;
        string FVFullName = Path.Combine(FVPath, _flowchartNames[fcIndex] + ".fv");
        if (!File.Exists(FVFullName)) return;
        FileStream fileStream = new FileStream(FVFullName, FileMode.Open, FileAccess.Read, FileShare.Read);
        string s;
        List<ScreenElement> v = _fc[fcIndex];
        // Removes the placeholder only from this chart's list. The other unread charts still hold
        // the same instance.
        v.RemoveAt(0);
        using (StreamReader sr = new StreamReader(fileStream))
        {
            string flo = sr.ReadLine();
            FlowchartName = sr.ReadLine();
            int n = int.Parse(sr.ReadLine());
            _flowchartIntros[fcIndex].Clear();
            for (int i = 0; i < n; i++)
            {
                s = sr.ReadLine();
                _flowchartIntros[fcIndex].Add(s + " ");
            }

            List<LogicalNode> logical_nodes = new List<LogicalNode>();
            LogicalNode temp;
            temp = new LogicalNode();

            // Each logical node block is a box line count, those lines, a comment line count,
            // those lines, and a line naming another chart. A graph node takes the BoxText and
            // CommentText lists of the logical node at its index, so graph nodes that give the
            // same index share the same list objects.
            int number_of_logical_nodes = int.Parse(sr.ReadLine());
            for (int i = 0; i < number_of_logical_nodes; i++)
            {
                temp.BoxText = new List<string>();
                int count_box_text = int.Parse(sr.ReadLine());
                for (int j = 0; j < count_box_text; j++)
                {
                    s = sr.ReadLine();
                    temp.BoxText.Add(s);
                }
                temp.CommentText = new List<string>();
                int count_comment_text = int.Parse(sr.ReadLine());
                for (int j = 0; j < count_comment_text; j++)
                {
                    s = sr.ReadLine();
                    temp.CommentText.Add(s + " ");
                }
                // An empty line means the node names no other chart, and MoveOnPath switches
                // charts only when this value is non-empty.
                temp.NewFlowchartName = sr.ReadLine();
                logical_nodes.Add(temp);
            }

            // Each graph node line has seven space-separated fields: logical node index, x, y, two
            // counts, Yes direction and No direction. Split(' ') means the fields must be
            // separated by exactly one space each.
            int number_of_graph_nodes = int.Parse(sr.ReadLine());
            List<int> logical_node_index_values = new List<int>();
            for (int i = 0; i < number_of_graph_nodes; i++)
            {
                // ReSharper disable once UseObjectOrCollectionInitializer
                ScreenElement temp_me = new ScreenElement();
                temp_me.IsOnPath = false;
                temp_me.IsNode = true;
                temp_me.DirectionOutOf = temp_me.DirectionInto = XYDirection.ERROR_DIRECTION;
                s = sr.ReadLine();
                string[] card_coords = s.Split(' ');
                logical_node_index_values.Add(int.Parse(card_coords[0]));
                temp_me.X = int.Parse(card_coords[1]);
                temp_me.Y = int.Parse(card_coords[2]);
                int num_in = int.Parse(card_coords[3]);
                int num_out = int.Parse(card_coords[4]);
                int yes_dir = int.Parse(card_coords[5]);
                int no_dir = int.Parse(card_coords[6]);
                // A value of -1 means the exit does not exist. Any other value is cast directly to
                // XYDirection, so the file's numbers must match the enum's numeric values.
                if (yes_dir == -1) temp_me.YesDir = XYDirection.NO_DIRECTION;
                else temp_me.YesDir = (XYDirection) yes_dir;
                if (no_dir == -1) temp_me.NoDir = XYDirection.NO_DIRECTION;
                else temp_me.NoDir = (XYDirection) no_dir;
                // Bounds grow from their starting value of 0, so the final range always includes
                // the root's column and row.
                if (temp_me.X < _minFlowchartX[fcIndex]) _minFlowchartX[fcIndex] = temp_me.X;
                if (temp_me.X > _maxFlowchartX[fcIndex]) _maxFlowchartX[fcIndex] = temp_me.X;
                if (temp_me.Y < _minFlowchartY[fcIndex]) _minFlowchartY[fcIndex] = temp_me.Y;
                if (temp_me.Y > _maxFlowchartY[fcIndex]) _maxFlowchartY[fcIndex] = temp_me.Y;

                temp_me.BoxText = logical_nodes[logical_node_index_values[i]].BoxText;
                temp_me.CommentText = logical_nodes[logical_node_index_values[i]].CommentText;
                temp_me.NewFlowchartName = logical_nodes[logical_node_index_values[i]].NewFlowchartName;
                v.Add(temp_me);
            }
            // Each link line has seven fields: three integers, DirectionInto, DirectionOutOf, x
            // and y. Every link cell shares one empty list for both box and comment text, so links
            // add 0 width and 0 height to the layout.
            int number_of_link_nodes = int.Parse(sr.ReadLine());
            List<string> link_comment = new List<string>();
            for (int i = 0; i < number_of_link_nodes; i++)
            {
                // ReSharper disable once UseObjectOrCollectionInitializer
                ScreenElement temp_me = new ScreenElement();
                temp_me.IsNode = false;
                temp_me.BoxText = link_comment;
                temp_me.CommentText = link_comment;
                temp_me.YesDir = XYDirection.NO_DIRECTION;
                temp_me.NoDir = XYDirection.NO_DIRECTION;
                s = sr.ReadLine();
                string[] card_coords = s.Split(' ');
                int linkXPlus = int.Parse(card_coords[0]);
                int linkXMinus = int.Parse(card_coords[1]);
                int linkYPlus = int.Parse(card_coords[2]);
                int dir_into = int.Parse(card_coords[3]);
                int dir_out = int.Parse(card_coords[4]);
                temp_me.X = int.Parse(card_coords[5]);
                temp_me.Y = int.Parse(card_coords[6]);
                if (temp_me.X < _minFlowchartX[fcIndex]) _minFlowchartX[fcIndex] = temp_me.X;
                if (temp_me.X > _maxFlowchartX[fcIndex]) _maxFlowchartX[fcIndex] = temp_me.X;
                if (temp_me.Y < _minFlowchartY[fcIndex]) _minFlowchartY[fcIndex] = temp_me.Y;
                if (temp_me.Y > _maxFlowchartY[fcIndex]) _maxFlowchartY[fcIndex] = temp_me.Y;
                // Both directions are cast directly from the file's numbers. Link cells keep
                // NO_DIRECTION for their Yes and No exits, which is why MoveYes and MoveNo do
                // nothing on them.
                temp_me.DirectionInto = (XYDirection) dir_into;
                temp_me.DirectionOutOf = (XYDirection) dir_out;
                v.Add(temp_me);
            }

            //Now we have all the node information. The biggest and smallest x and y
            //are known from this run through the data.
            //Dividing up that space, we create the X and Y offsets.
            //By passing through the data again, we can position the elements.

            //Step zero: Determine how much space we need vertically and
            //horizontally for each column and row in this flowchart.
            List<int> minx_per_x = new List<int>();
            // One slot per grid column from minX to maxX inclusive, where slot index = x − minX.
            // The row list below is built the same way from Y.
            for (int i = 0; i < _maxFlowchartX[fcIndex] - _minFlowchartX[fcIndex] + 1; i++)
            {
                minx_per_x.Add(0);
            }
            List<int> miny_per_y = new List<int>();
            for (int i = 0; i < _maxFlowchartY[fcIndex] - _minFlowchartY[fcIndex] + 1; i++)
            {
                miny_per_y.Add(0);
            }
            // A column's width is its longest box line in
            // characters, and a row's height is its largest number of box lines.
            for (int i = 0; i < v.Count(); i++)
            {
                int hor = v[i].X;
                int vert = v[i].Y;
                int width = 0;
                int height = v[i].BoxText.Count();
                for (int j = 0; j < height; j++)
                    if (v[i].BoxText[j].Count() > width)
                        width = v[i].BoxText[j].Count();
                // Example: a node at x = 2 in a chart with minX = −1 goes in slot 3. If its
                // longest box line has 8 characters, that column's width becomes at least 8.
                if (width > minx_per_x[hor - _minFlowchartX[fcIndex]])
                    minx_per_x[hor - _minFlowchartX[fcIndex]] = width;
                if (height > miny_per_y[vert - _minFlowchartY[fcIndex]])
                    miny_per_y[vert - _minFlowchartY[fcIndex]] = height;
            }

            //Step 1: Produce x and y offsets: i.e. for each x of the graph
            //between [_minFlowchartX[fcIndex], _maxFlowchartX[fcIndex]+1] inclusive,
            //produce the distance from the left edge of the flowchart.
            //Similarly for the y offsets.
            List<int> minx_xoffsets = new List<int>();
            for (int i = 0; i < _maxFlowchartX[fcIndex] - _minFlowchartX[fcIndex] + 1; i++)
            {
                minx_xoffsets.Add(0);
            }
            List<int> miny_yoffsets = new List<int>();
            for (int i = 0; i < _maxFlowchartY[fcIndex] - _minFlowchartY[fcIndex] + 1; i++)
            {
                miny_yoffsets.Add(0);
            }
            // The root column's offset is 0, and the other columns are laid out outward from it.
            // Each step away adds the widths of both neighbouring columns plus 15, so columns left
            // of the root get negative offsets. Example: minX = −1 and widths [6, 10, 4] give slot
            // 1 (x = 0) offset 0, slot 2 offset 0 + 10 + 4 + 15 = 29, and slot 0 offset 0 − (6 +
            // 10 + 15) = −31.
            minx_xoffsets[0 - _minFlowchartX[fcIndex]] = 0;
            for (int i = 0 - _minFlowchartX[fcIndex] + 1; i < _maxFlowchartX[fcIndex] - _minFlowchartX[fcIndex] + 1; i++)
                minx_xoffsets[i] = minx_xoffsets[i - 1] + minx_per_x[i - 1] + minx_per_x[i] + 15;
            for (int i = 0 - _minFlowchartX[fcIndex] - 1; i >= 0; i--)
                minx_xoffsets[i] = (minx_xoffsets[i + 1] - (minx_per_x[i] + minx_per_x[i + 1] + 15));
            // Rows are spaced the same way, using line counts and a gap of 2. Example: minY = 0
            // and heights [2, 3] give row 0 offset 0 and row 1 offset 0 + 2 + 3 + 2 = 7.
            miny_yoffsets[0 - _minFlowchartY[fcIndex]] = 0;
            for (int i = 0 - _minFlowchartY[fcIndex] + 1; i < _maxFlowchartY[fcIndex] - _minFlowchartY[fcIndex] + 1; i++)
                miny_yoffsets[i] = (miny_yoffsets[i - 1] + miny_per_y[i - 1] + miny_per_y[i] + 2);
            for (int i = 0 - _minFlowchartY[fcIndex] - 1; i >= 0; i--)
                miny_yoffsets[i] = (miny_yoffsets[i + 1] - (miny_per_y[i] + miny_per_y[i + 1] + 2));
            // Every element receives the offsets of its cell.
            for (int i = 0; i < v.Count(); i++)
            {
                v[i].XOffset = minx_xoffsets[v[i].X - _minFlowchartX[fcIndex]];
                v[i].YOffset = miny_yoffsets[v[i].Y - _minFlowchartY[fcIndex]];
            }

            // The helper is rebuilt only now, because it buckets elements by Y − minY and needs
            // the final minimum Y and the full element list.
            BuildFCFindHelper(fcIndex);
        }
    }

    /// <summary>
    /// Turns y into a row number relative to the chart's minimum Y and scans that row's slice of
    /// the find helper for an element with matching X. It returns the element's index in the chart
    /// list, or -1 when the row does not exist or nothing matches. Rows list indices in ascending
    /// order, and graph nodes are added before links, so if a node and a link share a cell, the
    /// node wins.
    /// </summary>
    private int Find(int fcIndex, int x, int y)
    {
        int loc_y = y - _minFlowchartY[fcIndex];
        if (loc_y < 0 || loc_y + 1 >= _fcFindHelperIndices[fcIndex].Count())
            return -1;
        for (int i = _fcFindHelperIndices[fcIndex][loc_y]; i < _fcFindHelperIndices[fcIndex][loc_y + 1]; ++i)
            if (_fc[fcIndex][_fcFindHelper[fcIndex][i]].X == x)
                return _fcFindHelper[fcIndex][i];
        return -1;
    }

    /// <summary>
    /// Marks the path for the stored answer string. Starting at the root, each answer moves the
    /// cursor one cell through that node's Yes or No exit, and it then follows link cells forward
    /// to the next node. Every cell the cursor enters is marked on the way. If a node lacks the
    /// requested exit, marking stops and the remaining answers are saved. The cursor finally
    /// returns to the root, so MoveOnPath can replay the marked path from the start.
    /// </summary>
    private void PreparePath()
    {
        _cur.FlowchartName = _flowchartNames[_curFlowchartIndex];
        _cur.Y = _cur.X = 0;
        _curElementIndex = Find(_curFlowchartIndex, 0, 0);
        List<ScreenElement> v = _fc[_curFlowchartIndex];
        string other_flowcharts_string = _otherFlowchartsString;
        // Cleared first, so when every answer is used here, nothing is left over for a later chart
        // jump.
        _otherFlowchartsString = string.Empty;
        v[_curElementIndex].IsOnPath = true;
        for (int i = 0; i < other_flowcharts_string.Length; i++)
        {
            if (other_flowcharts_string[i] == 'y')
            {
                if (v[_curElementIndex].YesDir == XYDirection.NO_DIRECTION)
                {
                    // Substring(i) keeps the answer that could not be used, so it becomes the
                    // first answer applied in the next chart. Example: for "yyn" where the node
                    // reached after the first 'y' has no Yes exit, "yn" is saved.
                    _otherFlowchartsString = other_flowcharts_string.Substring(i);
                    break;
                }
                _cur.X += DirectionX(v[_curElementIndex].YesDir);
                _cur.Y += DirectionY(v[_curElementIndex].YesDir);
            }
            else
            {
                if (v[_curElementIndex].NoDir == XYDirection.NO_DIRECTION)
                {
                    _otherFlowchartsString = other_flowcharts_string.Substring(i);
                    break;
                }
                _cur.X += DirectionX(v[_curElementIndex].NoDir);
                _cur.Y += DirectionY(v[_curElementIndex].NoDir);
            }
            _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
            v[_curElementIndex].IsOnPath = true;
            while (!v[_curElementIndex].IsNode)
            {
                _cur.X += DirectionX(v[_curElementIndex].DirectionOutOf);
                _cur.Y += DirectionY(v[_curElementIndex].DirectionOutOf);
                _curElementIndex = Find(_curFlowchartIndex, _cur.X, _cur.Y);
                v[_curElementIndex].IsOnPath = true;
            }
        }
        // The walk above leaves the cursor at the end of the path, so it is reset to the root for
        // MoveOnPath and the move methods.
        _cur.Y = _cur.X = 0;
        _curElementIndex = Find(_curFlowchartIndex, 0, 0);
    }

    /// <summary>
    /// Groups element indices by row, then concatenates the groups into vfx and records where each
    /// row starts in vfy. Row r occupies vfx positions vfy[r] up to but not including vfy[r+1], so
    /// vfy has one entry more than there are rows. Example: elements 0 and 2 at y = 1 and element 1
    /// at y = 0, with rows 0 to 2, give vfx = [1, 0, 2] and vfy = [0, 1, 3, 3].
    /// </summary>
    private void BuildFCFindHelper(int fcIndex)
    {
        int minY = _minFlowchartY[fcIndex];
        var v = _fc[fcIndex];  // ReSharper disable once SuggestVarOrType_Elsewhere
        var vfx = _fcFindHelper[fcIndex];  // ReSharper disable once SuggestVarOrType_Elsewhere
        var vfy = _fcFindHelperIndices[fcIndex];

        List<List<int>> vectorOfVectors = new List<List<int>>();
        for (int i = 0; i < _maxFlowchartY[fcIndex] - minY + 1; i++)
        {
            vectorOfVectors.Add(new List<int>());
        }
        for (int i = 0; i < v.Count; i++)
        {
            vectorOfVectors[v[i].Y - minY].Add(i);
        }
        // The lists are cleared in place because vfx and vfy are the same list objects stored in
        // _fcFindHelper and _fcFindHelperIndices, so Find sees the new contents.
        vfx.Clear();
        vfy.Clear();
        vfy.Add(0);
        for (int i = 0; i < vectorOfVectors.Count; i++)
        {
            vfx.AddRange(vectorOfVectors[i]);
            vfy.Add(vfx.Count);
        }
    }

    private string _fvFileLocation;

    //The X and Y values move within the grid and keep track of the current cell.
    //Other elements keep track of the FlowchartScreen information.
    private FlowchartNameAndCoordinates _cur;
    /// <summary>
    /// One element list per chart, in chart-index order. Before a chart's file is read, its list
    /// holds only the shared placeholder.
    /// </summary>
    private List<List<ScreenElement>> _fc;
    private int _curFlowchartIndex, _curElementIndex;
    private List<string> _flowchartNames;
    private List<string> _flowchartTitles;
    private List<List<string>> _flowchartIntros;
    private List<int> _minFlowchartX;
    private List<int> _maxFlowchartX;
    private List<int> _minFlowchartY;
    private List<int> _maxFlowchartY;
    /// <summary>
    /// Answers left unused by PreparePath, used by the next PreparePath call after MoveOnPath
    /// switches charts.
    /// </summary>
    private string _otherFlowchartsString;
    /// <summary>
    /// The find helper for each chart: element indices grouped by row, and the start position of
    /// each row within that grouping (see BuildFCFindHelper).
    /// </summary>
    private List<List<int>> _fcFindHelper;
    private List<List<int>> _fcFindHelperIndices;
}
}
