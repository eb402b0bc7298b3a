namespace BridgeBaron.Enum
{
    /// <summary>
    /// States of the engine's table supervisor, as its InternalState reports them.
    /// </summary>
    public enum InternalStateMachine
    {
        STATE_NO_DEAL = 0
    }
}
