namespace BridgeBaron.Types
{
    /// <summary>
    /// An item that has a help text to show.
    /// </summary>
    public interface IInfoProvider
    {
        string GetInfo();
    }
}
