using BridgeBaron.GUI;

namespace BridgeBaron.Models
{
    /// <summary>
    /// Receives the answer of a MessagePopper.
    /// </summary>
    public interface iMessagePopper
    {
        void MessageClosedWithOK(MessagePopper message);
        void MessageClosedWithCancel(MessagePopper message);
    }
}
