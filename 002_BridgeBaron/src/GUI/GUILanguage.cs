namespace BridgeBaron.GUI
{
    /// <summary>
    /// Texts that the XAML reads with x:Static.
    /// </summary>
    public static class GUILanguage
    {
        public static string GenerateDeals { get { return "Generate Deals"; } }
        public static string DealsPerInstance { get { return "Deals per instance"; } }
        public static string Deal { get { return "Deal"; } }
        public static string NumberOfDeals { get { return "Number of deals"; } }
    }
}
