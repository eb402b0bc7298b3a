namespace BridgeBaron.Flowchart
{
    /// <summary>
    /// Direction of a flowchart link; the flowchart files store the number.
    /// </summary>
    public enum XYDirection
    {
        XPLUS = 0,
        XMINUS = 1,
        YPLUS = 2,
        YMINUS = 3,
        NO_DIRECTION = 4,
        ERROR_DIRECTION = 5
    }
}
