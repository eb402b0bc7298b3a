namespace BridgeBaron.Models
{
    //this is the internal representation of a players hand.  It is a 4 length array of ints, with each int representing one suit.
    //each int is broken up as a 1 2 4 .. bitfield, with each bit representing a single rank of the card.  Thus, spade AK would be
    //1100000000000 ==> 6144
    public class Hand:System.Collections.ObjectModel.ObservableCollection<int>
    {
        public Hand() { }

        /// <summary>
        /// Stored clubs first: index 0 is clubs and 3 is spades, opposite to the parameter order.
        /// </summary>
        public Hand(int spades, int hearts, int diamonds, int clubs)
        {
            Add(clubs);
            Add(diamonds);
            Add(hearts);
            Add(spades);
        }

        public bool isInThisHand(int suit, int rank)
        {
            // Ranks count up from bit 0, so ace is rank 12, bit value 4096.
            if ((1 << rank & this[suit]) != 0)
                return true;
            return false;
        }
    }
}
