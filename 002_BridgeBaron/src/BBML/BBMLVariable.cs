namespace BridgeBaron.BBML
{
    /// <summary>
    /// A variable of an HTML template: _Name@_ is replaced by Text and $Name@$ by CssClass.
    /// </summary>
    public class BBMLVariable
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string CssClass { get; set; }
    }
}
