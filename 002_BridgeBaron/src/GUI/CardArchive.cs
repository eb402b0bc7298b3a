/*
 * Keeps a plain copy of a card's trick position, winner flag and tag, taken once when constructed.
 */
namespace BridgeBaron.GUI
{
    public class CardArchive
    {
        public int Tag;
        public int TrickPosition = 0;
#pragma warning disable 0414, 0169
        public bool winnerCard = false;
#pragma warning restore 0414, 0169

        public CardArchive(Card card)
        {
            TrickPosition = card.TrickPosition;
            winnerCard = card.winnerCard;
            // The card's tag is stored as an int.
            Tag = (int)card.Tag;
        }
    }
}
