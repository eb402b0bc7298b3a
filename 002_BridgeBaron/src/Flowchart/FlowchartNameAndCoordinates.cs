namespace BridgeBaron.Flowchart
{
    /// <summary>
    /// A position in a named flowchart.
    /// </summary>
    public struct FlowchartNameAndCoordinates
    {
        public string FlowchartName;
        public int X;
        public int Y;
    }
}
