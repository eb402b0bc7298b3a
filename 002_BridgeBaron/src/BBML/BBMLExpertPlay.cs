/*
 * Holds expert-play settings as plain get/set properties with no checks: an opening book array,
 * lists of guided and speed plays, and a flag marking the opening book as special.
 */
using System;
using System.Collections.Generic;

namespace BridgeBaron.BBML
{
    public class BBMLExpertPlay
    {
        private Array _openingBook;
        private List<object> _guidedPlays;
        private List<object> _speedPlays;
        private bool _isOpeningBookSpecial;

        public Array OpeningBook
        {
            get { return _openingBook; }
            set { _openingBook = value; }
        }

        public List<object> GuidedPlays
        {
            get { return _guidedPlays; }
            set { _guidedPlays = value; }
        }

        public List<object> SpeedPlays
        {
            get { return _speedPlays; }
            set { _speedPlays = value; }
        }

        public bool IsOpeningBookSpecial
        {
            get { return _isOpeningBookSpecial; }
            set { _isOpeningBookSpecial = value; }
        }

        /// <summary>
        /// The opening book starts null, but both play lists start empty rather than null, so
        /// callers can add plays at once.
        /// </summary>
        public BBMLExpertPlay()
        {
            OpeningBook = null;
            GuidedPlays = new List<object>();
            SpeedPlays = new List<Object>();
            IsOpeningBookSpecial = false;
        }
    }
}
