namespace BridgeBaron.Properties
{
    /// <summary>
    /// Texts that the XAML reads with x:Static.
    /// </summary>
    public static class MainResources
    {
        public static string GenerateDealsNearMiss { get { return "Also generate near misses"; } }
    }
}
