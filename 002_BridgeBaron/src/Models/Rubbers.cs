namespace BridgeBaron.Models
{
    /// <summary>
    /// A player's rubber results, kept beside the ImPs results.
    /// </summary>
    public class Rubbers
    {
    }
}
