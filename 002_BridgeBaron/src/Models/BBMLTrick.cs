using System;

namespace BridgeBaron.Models
{
    /// <summary>
    /// The BBMLTrick is the XML Object that Handles each Trick
    /// </summary>
    public class BBMLTrick
    {
        /// <summary>
        /// The hand that the north played
        /// </summary>
        private int _northHand;

        /// <summary>
        /// The East player's hand
        /// </summary>
        private int _eastHand;

        /// <summary>
        /// South's hand
        /// </summary>
        private int _southHand;

        /// <summary>
        /// The Hand played by anyone at the west position
        /// </summary>
        private int _westHand;

        /// <summary>
        /// The person that won the trick
        /// </summary>
        private int _winner;

        /// <summary>
        /// The player that lead that trick
        /// </summary>
        private int _leader;

        /// <summary>
        /// The hand that the North played
        /// </summary>
        /// <value>The north hand.</value>
        public int NorthHand
        {
            // None of these setters checks the range, so any int, including a negative one, is
            // stored and returned as given.
            get { return _northHand; }
            set { _northHand = value; }
        }

        /// <summary>
        /// The Hand that the East played
        /// </summary>
        /// <value>The east hand.</value>
        public int EastHand
        {
            get { return _eastHand; }
            set { _eastHand = value; }
        }

        /// <summary>
        /// The hand that was played by South
        /// </summary>
        /// <value>The south hand.</value>
        public int SouthHand
        {
            get { return _southHand; }
            set { _southHand = value; }
        }

        /// <summary>
        /// The hand that was played by the West
        /// </summary>
        /// <value>The west hand.</value>
        public int WestHand
        {
            get { return _westHand; }
            set { _westHand = value; }
        }

        /// <summary>
        /// Person that won the turn
        /// </summary>
        /// <value>The winner.</value>
        public int Winner
        {
            // Winner and Leader are separate ints. Nothing here checks that they match any of the
            // four hand fields.
            get { return _winner; }
            set { _winner = value; }
        }

        /// <summary>
        /// Person that lead the trick
        /// </summary>
        /// <value>The leader.</value>
        public int Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }

        /// <summary>
        /// Gets as XML.
        /// </summary>
        /// <returns>The as XML.</returns>
        public string GetAsXML()
        {
            return null;
        }

        /// <summary>
        /// Copying the instance of the Bridgbaron Model
        /// </summary>
        /// <returns>The copy.</returns>
        public BBMLTrick Copy()
        {
            // Each of the six ints is copied by value, so the copy shares nothing with the
            // original. A field added to the class must also be copied here, or the copy keeps the
            // default 0.
            BBMLTrick copyTrick = new BBMLTrick();
            copyTrick.NorthHand = this.NorthHand;
            copyTrick.EastHand = this.EastHand;
            copyTrick.SouthHand = this.SouthHand;
            copyTrick.WestHand = this.WestHand;
            copyTrick.Winner = this.Winner;
            copyTrick.Leader = this.Leader;
            return copyTrick;
        }
    }
}
