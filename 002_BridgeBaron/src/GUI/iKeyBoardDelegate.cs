namespace BridgeBaron.GUI
{
    /// <summary>
    /// Receives the keys of the auction keyboard.
    /// </summary>
    public interface iKeyBoardDelegate
    {
        void MakeCall(int call);
        void Undo();
        void AuctionHint();
    }
}
