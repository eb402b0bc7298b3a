namespace BridgeBaron.Enum
{
    /// <summary>
    /// Tells the receiver of a closed MessagePopper which question it answered.
    /// </summary>
    public enum ecMessageTags
    {
        NO_TAG,
        ASK_CALL_HINT,
        ASK_PLAY_HINT,
        SAVE_MATCH,
        EXIT_MATCH,
        INVITATION_SEND,
        INVITATION_ARRIVED
    }
}
