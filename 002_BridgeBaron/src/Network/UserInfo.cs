using System.Collections.Generic;
using BridgeBaron.ViewModels;

namespace BridgeBaron.Network
{
    /// <summary>
    /// What the server told about the logged-in user: the public address and the buddy list.
    /// </summary>
    public class UserInfo
    {
        private static readonly UserInfo _instance = new UserInfo();

        public static UserInfo Instance
        {
            get { return _instance; }
        }

        public string MyPublicIp { get; private set; }

        public List<UserViewModel> BuddyList { get; private set; }

        private UserInfo()
        {
            MyPublicIp = string.Empty;
            BuddyList = new List<UserViewModel>();
        }

        public void SetMyPublicIp(string ip)
        {
            MyPublicIp = ip ?? string.Empty;
        }
    }
}
