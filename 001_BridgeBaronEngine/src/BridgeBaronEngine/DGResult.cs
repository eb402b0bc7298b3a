namespace BridgeBaronEngine
{
    /// <summary>
    /// A deal found by the deal generator: one row of the results list.
    /// </summary>
    public class DGResult
    {
        public DGResult(int dealNumber)
        {
            DealNumber = dealNumber;
        }

        public int DealNumber { get; private set; }
    }
}
