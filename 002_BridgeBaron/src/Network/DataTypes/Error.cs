using Sfs2X.Core;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// The server's error text, from a login or join error.
    /// </summary>
    public class Error
    {
        public string Message { get; private set; }

        public Error(BaseEvent evt)
        {
            Message = evt.Params["errorMessage"] as string;
        }
    }
}
