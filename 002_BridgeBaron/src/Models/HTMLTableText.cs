namespace BridgeBaron.Models
{
    /// <summary>
    /// The HTML table text shown with a lesson step.
    /// </summary>
    public class HTMLTableText
    {
    }
}
