using System;
using System.Collections.Generic;

namespace BridgeBaron.Models
{
    /// <summary>
    /// An IndexPath, similar of an array of int but mainly used like a matrix [X,Y].
    /// </summary>
    public class IndexPath
    {
        /// <summary>
        /// The _index list.
        /// </summary>
        private List<int> _indexList;

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeBaron.Models.IndexPath"/> class.
        /// </summary>
        public IndexPath()
        {
            _indexList = new List<int>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeBaron.Models.IndexPath"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        public IndexPath(int index)
        {
            _indexList = new List<int>();
            _indexList.Add(index);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeBaron.Models.IndexPath"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="length">Length.</param>
        public IndexPath(int index, int length)
        {
            // IndexPath(4, 2) holds [4, 4], so Section and Row both return 4. A length of zero or
            // less adds nothing and leaves the list empty.
            _indexList = new List<int>();
            for (int i = 0; i < length; ++i)
                _indexList.Add(index);
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        public int Section
        {
            get
            {
                // This throws ArgumentOutOfRangeException when the list is empty, as it is after
                // the parameterless constructor or a length of zero.
                return _indexList[0];
            }
        }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <value>
        /// The row.
        /// </value>
        public int Row
        {
            get
            {
                // With a single index, Row returns -1 instead of throwing. For example,
                // IndexPath(3) gives Section 3 and Row -1.
                if (_indexList.Count > 1)
                    return _indexList[1];
                else
                    return -1;
            }
        }
    }
}
