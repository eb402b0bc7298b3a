using Sfs2X.Core;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// A line from the server API's log.
    /// </summary>
    public class DebugMessage
    {
        public string Message { get; private set; }

        public DebugMessage(BaseEvent evt)
        {
            Message = evt.Params["message"] as string;
        }
    }
}
