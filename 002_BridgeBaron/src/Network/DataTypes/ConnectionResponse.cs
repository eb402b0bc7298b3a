using Sfs2X.Core;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// The outcome of connecting to the server; Message holds the error when it failed.
    /// </summary>
    public class ConnectionResponse
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }

        public ConnectionResponse(BaseEvent evt)
        {
            Success = (bool)evt.Params["success"];
            Message = evt.Params["errorMessage"] as string;
        }
    }
}
