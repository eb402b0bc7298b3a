namespace BridgeBaronEngine {
    /// <summary>
    /// A seat seen from a player: the player, the left-hand opponent, the partner and the
    /// right-hand opponent, in the order of play.
    /// </summary>
    public enum RelativePosition {
        Self,
        LeftHandOpponent,
        Partner,
        RightHandOpponent
    }
}
