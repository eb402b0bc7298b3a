using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BridgeBaron.Flowchart
{
    /// <summary>
    /// Object of every flowchart screen element including position, path and node info, plus flowchart name and
    /// node details.
    /// </summary>
    [SerializableAttribute]
    public class ScreenElement
    {
        int _x, _y;                                     // Coordinates of element's left edge and top edge on the screen
        int _xOffset, _yOffset;                         // x and y offsets from element's left edge and top edge to draw the text
        bool _isOnPath;
        bool _isNode;
        string _newFlowchartName;
        List<string> _nodeText;                            // Node text
        List<string> _nodeComments;                        // Node comments (asterisk text)

        XYDirection _yesDir, _noDir;                    // Direction (if any) to travel when the box's text is true or false
        XYDirection _directionInto;                     // Direction taken by path into this element
        XYDirection _directionOutOf;                    // Direction taken by path away from this element

        /// <summary>
        /// Both lists start empty, so text can be added without a null check; NewFlowchartName
        /// stays null until it is set.
        /// </summary>
        public ScreenElement()
        {
            _nodeText = new List<string>();
            _nodeComments = new List<string>();
        }

        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Text is drawn relative to the element's corner, so X = 100 with XOffset = 8 starts the
        /// text at 108.
        /// </summary>
        public int XOffset
        {
            get { return _xOffset; }
            set { _xOffset = value; }
        }

        public int YOffset
        {
            get { return _yOffset; }
            set { _yOffset = value; }
        }

        public bool IsOnPath
        {
            get { return _isOnPath; }
            set { _isOnPath = value; }
        }

        public bool IsNode
        {
            get { return _isNode; }
            set { _isNode = value; }
        }

        public string NewFlowchartName
        {
            get { return _newFlowchartName; }
            set { _newFlowchartName = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list itself, so later changes to that list show up here,
        /// and assigning null is stored as is.
        /// </summary>
        public List<string> BoxText
        {
            get { return _nodeText; }
            set { _nodeText = value; }
        }

        public List<string> CommentText
        {
            get { return _nodeComments; }
            set { _nodeComments = value; }
        }

        public XYDirection YesDir
        {
            get { return _yesDir; }
            set { _yesDir = value; }
        }

        public XYDirection NoDir
        {
            get { return _noDir; }
            set { _noDir = value; }
        }

        /// <summary>
        /// Kept apart from YesDir and NoDir: those give the branch for a true or false box, while
        /// this records the path that was actually taken.
        /// </summary>
        public XYDirection DirectionInto                                        // Direction path takes into this node
        {
            get { return _directionInto; }
            set { _directionInto = value; }
        }

        public XYDirection DirectionOutOf                                       // Direction path takes away from this node
        {
            get { return _directionOutOf; }
            set { _directionOutOf = value; }
        }
    }
}
