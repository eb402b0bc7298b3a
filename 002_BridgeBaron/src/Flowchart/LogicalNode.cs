using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BridgeBaron.Flowchart
{
    /// <summary>
    /// Contains the box and comment texts, along with the name of the dependent flowchart (if any)
    /// </summary>
    [SerializableAttribute]
    internal struct LogicalNode
    {
        /// <summary>
        /// No constructor fills these lists, so a default LogicalNode has null BoxText and
        /// CommentText, and copying the struct shares the same lists between copies.
        /// </summary>
        List<string> _nodeText;
        List<string> _nodeComments;
        String _newFlowchartName;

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

        public String NewFlowchartName
        {
            get { return _newFlowchartName; }
            set { _newFlowchartName = value; }
        }
    }
}
