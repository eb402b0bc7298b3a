/*
 * Holds one guided-play pattern as properties that simply pass through to private fields, with no
 * validation or logic. Most criteria come in groups: an exact value plus Min and Max bounds for
 * this trick's suit and rank, for player ranks and for player lengths. Some have one side only:
 * MinNumPlays beside NumPlays, MaxLedLen and MinLen. A Speed flag and a CardName array complete
 * the pattern. The class has no access modifier, so it is internal to its assembly.
 */
using System;

namespace BridgeBaron.BBML
{
    class BBMLGuidedPlay
    {
        /// <summary>
        /// The Array fields are untyped, so this class fixes neither their element type nor their
        /// length. Any array, or null, can be stored in them.
        /// </summary>
        private Array _thisTrickSuit;
        private Array _minThisTrickSuit;
        private Array _thisTrickRank;
        private Array _maxThisTrickSuit;
        private Array _minThisTrickRank;
        private Int32 _currentPlayer;
        private Int32 _numPlays;
        private Int32 _minNumPlays;
        private Int32 _numTricks;
        private Array _maxThisTrickRank;
        private Array _playerRanks;
        private Array _maxPlayerRanks;
        private Array _minPlayerRanks;
        private Array _playerLen;
        private Array _minPlayerLen;
        private Array _maxPlayerLen;
        private Int32 _maxLedLen;
        private Array _minLen;
        private Array _cardName;

        /// <summary>
        /// Set only through the Speed property. Nothing in this class reads it.
        /// </summary>
        private bool _speed;

        /// <summary>
        /// Setters store the reference as given, so a caller that changes the array afterwards also
        /// changes what this object holds.
        /// </summary>
        public Array ThisTrickSuit
        {
            get { return _thisTrickSuit; }
            set { _thisTrickSuit = value; }
        }

        public Array MinThisTrickSuit
        {
            get { return _minThisTrickSuit; }
            set { _minThisTrickSuit = value; }
        }

        public Array MaxThisTrickSuit
        {
            get { return _maxThisTrickSuit; }
            set { _maxThisTrickSuit = value; }
        }

        public Array ThisTrickRank
        {
            get { return _thisTrickRank; }
            set { _thisTrickRank = value; }
        }

        public Array MinThisTrickRank
        {
            get { return _minThisTrickRank; }
            set { _minThisTrickRank = value; }
        }

        public Array MaxThisTrickRank
        {
            get { return _maxThisTrickRank; }
            set { _maxThisTrickRank = value; }
        }

        public Array PlayerRanks
        {
            get { return _playerRanks; }
            set { _playerRanks = value; }
        }

        public Array MaxPlayerRanks
        {
            get { return _maxPlayerRanks; }
            set { _maxPlayerRanks = value; }
        }

        public Array MinPlayerRanks
        {
            get { return _minPlayerRanks; }
            set { _minPlayerRanks = value; }
        }

        public Array PlayerLen
        {
            get { return _playerLen; }
            set { _playerLen = value; }
        }

        public Array MinPlayerLen
        {
            get { return _minPlayerLen; }
            set { _minPlayerLen = value; }
        }

        public Array MaxPlayerLen
        {
            get { return _maxPlayerLen; }
            set { _maxPlayerLen = value; }
        }

        public Array MinLen
        {
            get { return _minLen; }
            set { _minLen = value; }
        }

        public Array CardName
        {
            get { return _cardName; }
            set { _cardName = value; }
        }

        /// <summary>
        /// The integer properties hold whatever is assigned, with no range check.
        /// </summary>
        public Int32 CurrentPlayer
        {
            get { return _currentPlayer; }
            set { _currentPlayer = value; }
        }

        public Int32 NumPlays
        {
            get { return _numPlays; }
            set { _numPlays = value; }
        }

        public Int32 MinNumPlays
        {
            get { return _minNumPlays; }
            set { _minNumPlays = value; }
        }

        public Int32 NumTricks
        {
            get { return _numTricks; }
            set { _numTricks = value; }
        }

        public Int32 MaxLedLen
        {
            get { return _maxLedLen; }
            set { _maxLedLen = value; }
        }

        public bool Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        /// <summary>
        /// Every Array property starts null. NumPlays, MinNumPlays, NumTricks and MaxLedLen start
        /// at -1, CurrentPlayer starts at 4 and Speed starts false. A caller must set a property
        /// before relying on it holding anything other than these starting values.
        /// </summary>
        public BBMLGuidedPlay()
        {
            CardName = null;
            MaxLedLen = -1;
            CurrentPlayer = 4;
            NumPlays = -1;
            MinNumPlays = -1;
            Speed = false;
            NumTricks = -1;
            ThisTrickSuit = null;
            MinThisTrickSuit = null;
            MaxThisTrickSuit = null;
            ThisTrickRank = null;
            MinThisTrickRank = null;
            MaxThisTrickRank = null;
            PlayerLen = null;
            MinPlayerLen = null;
            MaxPlayerLen = null;
            PlayerRanks = null;
            MaxPlayerRanks = null;
            MinPlayerRanks = null;
            MinLen = null;
        }
    }
}
