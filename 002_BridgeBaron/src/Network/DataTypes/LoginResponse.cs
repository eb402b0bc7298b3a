using Sfs2X.Core;
using Sfs2X.Entities;

namespace BridgeBaron.Network.DataTypes
{
    /// <summary>
    /// The server's login reply; it succeeded when it names the logged-in user.
    /// </summary>
    public class LoginResponse
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }

        public LoginResponse(BaseEvent evt)
        {
            var user = evt.Params["user"] as User;
            Success = user != null;
            Message = Success ? "Logged in as " + user.Name : "The login reply names no user";
        }
    }
}
