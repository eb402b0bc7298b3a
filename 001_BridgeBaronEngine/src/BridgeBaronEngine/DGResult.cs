namespace BridgeBaronEngine
{
    /// <summary>
    /// A deal found by the deal generator: one row of the results list.
    /// </summary>
    public class DGResult
    {
        public DGResult(int dealNumber, int conventionId)
        {
            DealNumber = dealNumber;
            ConventionId = conventionId;
        }

        public int DealNumber { get; private set; }

        /// <summary>
        /// The convention (deal type) the deal was found for, as given to addConvention; -1 when
        /// none was asked for.
        /// </summary>
        public int ConventionId { get; private set; }
    }
}
