/*
 * Holds a won count and a lost count as plain settable integers, both zero until assigned.
 */
namespace BridgeBaron.Models
{
    public class ImPs
    {
        private int wonField;
        private int lostField;

        public int Won
        {
            get => wonField;
            set => wonField = value;
        }

        public int Lost
        {
            get => lostField;
            set => lostField = value;
        }

        public ImPs()
        {
        }
    }
}
