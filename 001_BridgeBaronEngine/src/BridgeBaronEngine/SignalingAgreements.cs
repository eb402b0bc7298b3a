/*
 * Wraps one native signaling-agreement profile for a bridge partnership. The constructor loads it
 * from a file and keeps a raw pointer to it. Every property and accessor reads or writes that same
 * profile, either directly through struct fields or through NativeEngine and Module1 calls.
 * saveToFile writes the profile back, and the finalizer deletes it. Changes made through setters
 * live only in native memory until saveToFile is called, and all members depend on the pointer
 * staying valid for the object's whole life.
 */
namespace BridgeBaronEngine
{
    public class SignalingAgreements
    {
        /// <summary>
        /// Native profile owned by this object and shared by every member. It is assigned only in
        /// the constructor and freed only in the finalizer, so it must not be deleted or replaced
        /// anywhere else.
        /// </summary>
        unsafe sPairProfile* pairProfile;

        /// <summary>
        /// Loads the agreements saved at path into a profile this object owns.
        /// </summary>
        public unsafe SignalingAgreements(string path)
        {
            // The profile is loaded exactly once here, and the pointer obtained is the only
            // profile this object uses afterwards.
            pairProfile = NativeEngine.LoadPairProfile(path);
        }

        /// <summary>
        /// The profile is freed only when the garbage collector finalizes this wrapper, and no
        /// other member releases it. The native memory therefore lives as long as the wrapper stays
        /// reachable, and any copy of the pointer taken elsewhere must not be used after that.
        /// </summary>
        unsafe ~SignalingAgreements()
        {
            NativeEngine.delete(pairProfile);
        }

        /// <summary>
        /// Writes the current in-memory profile to path, including every change made through
        /// setters since loading. Without this call, edits are not persisted.
        /// </summary>
        public unsafe void saveToFile(string path)
        {
            NativeEngine.SavePairProfile(pairProfile, path);
        }

        /// <summary>
        /// The card led from A K (bare, or with small cards): 0x1000 the ace, 0x800 the king, -1 either.
        /// </summary>
        public unsafe int SpecialFromAK {
            get { return pairProfile->SpecialFromAK; }
            set { pairProfile->SpecialFromAK = value; }
        }
        /// <summary>
        /// Read and written directly on the native struct field with no range check, so any int
        /// assigned is stored exactly as given.
        /// </summary>
        public unsafe int SpecialFromAKx {
            get { return pairProfile->SpecialFromAKx; }
            set { pairProfile->SpecialFromAKx = value; }
        }

        // The chosen value of row index of each list: a bitmask of the cards that may be played,
        // or on/off. Each name has one signature only, as the program finds them by name.
        unsafe int Chosen(eSignalingAgreementList list, int index) { return NativeEngine.GetChosen(pairProfile, list, index); }
        /// <summary>
        /// The argument order here is list, index, value, but the public setters below take the
        /// value first and the index second. Each setter swaps them when it calls Choose, so a new
        /// list must do the same.
        /// </summary>
        unsafe void Choose(eSignalingAgreementList list, int index, int value) { NativeEngine.SetChosen(pairProfile, list, index, value); }
        /// <summary>
        /// Bitmask lists return the stored int unchanged, and their setters store the given mask
        /// unchanged at that row. The caller is responsible for the mask format and for keeping the
        /// index within the list's rows.
        /// </summary>
        public int getChosenUnbidOpeningLeadsAgainstSuit(int index) { return Chosen(eSignalingAgreementList.UnbidOpeningLeadsAgainstSuit, index); }
        public void setChosenUnbidOpeningLeadsAgainstSuit(int bitmask, int index) { Choose(eSignalingAgreementList.UnbidOpeningLeadsAgainstSuit, index, bitmask); }
        public int getChosenUnbidLaterLeadsAgainstSuit(int index) { return Chosen(eSignalingAgreementList.UnbidLaterLeadsAgainstSuit, index); }
        public void setChosenUnbidLaterLeadsAgainstSuit(int bitmask, int index) { Choose(eSignalingAgreementList.UnbidLaterLeadsAgainstSuit, index, bitmask); }
        public int getChosenPdSuitOpeningLeadsAgainstSuit(int index) { return Chosen(eSignalingAgreementList.PdSuitOpeningLeadsAgainstSuit, index); }
        public void setChosenPdSuitOpeningLeadsAgainstSuit(int bitmask, int index) { Choose(eSignalingAgreementList.PdSuitOpeningLeadsAgainstSuit, index, bitmask); }
        public int getChosenBothSuitOpeningLeadsAgainstSuit(int index) { return Chosen(eSignalingAgreementList.BothSuitOpeningLeadsAgainstSuit, index); }
        public void setChosenBothSuitOpeningLeadsAgainstSuit(int bitmask, int index) { Choose(eSignalingAgreementList.BothSuitOpeningLeadsAgainstSuit, index, bitmask); }
        public int getChosenUnbidOpeningLeadsAgainstNotrump(int index) { return Chosen(eSignalingAgreementList.UnbidOpeningLeadsAgainstNotrump, index); }
        public void setChosenUnbidOpeningLeadsAgainstNotrump(int bitmask, int index) { Choose(eSignalingAgreementList.UnbidOpeningLeadsAgainstNotrump, index, bitmask); }
        public int getChosenUnbidLaterLeadsAgainstNotrump(int index) { return Chosen(eSignalingAgreementList.UnbidLaterLeadsAgainstNotrump, index); }
        public void setChosenUnbidLaterLeadsAgainstNotrump(int bitmask, int index) { Choose(eSignalingAgreementList.UnbidLaterLeadsAgainstNotrump, index, bitmask); }
        public int getChosenPdSuitOpeningLeadsAgainstNotrump(int index) { return Chosen(eSignalingAgreementList.PdSuitOpeningLeadsAgainstNotrump, index); }
        public void setChosenPdSuitOpeningLeadsAgainstNotrump(int bitmask, int index) { Choose(eSignalingAgreementList.PdSuitOpeningLeadsAgainstNotrump, index, bitmask); }
        public int getChosenOppSuitOpeningLeadsAgainstNotrump(int index) { return Chosen(eSignalingAgreementList.OppSuitOpeningLeadsAgainstNotrump, index); }
        public void setChosenOppSuitOpeningLeadsAgainstNotrump(int bitmask, int index) { Choose(eSignalingAgreementList.OppSuitOpeningLeadsAgainstNotrump, index, bitmask); }
        public int getChosenBothSuitOpeningLeadsAgainstNotrump(int index) { return Chosen(eSignalingAgreementList.BothSuitOpeningLeadsAgainstNotrump, index); }
        public void setChosenBothSuitOpeningLeadsAgainstNotrump(int bitmask, int index) { Choose(eSignalingAgreementList.BothSuitOpeningLeadsAgainstNotrump, index, bitmask); }
        /// <summary>
        /// On/off lists turn the stored int into a bool: any non-zero value reads as true, so a
        /// stored 2 reads true. The setter writes only 1 or 0, so reading a row and writing it back
        /// turns a stored 2 into 1.
        /// </summary>
        public bool getChosenSpecialOpeningLeads(int index) { return Chosen(eSignalingAgreementList.SpecialOpeningLeads, index) != 0; }
        public void setChosenSpecialOpeningLeads(bool on, int index) { Choose(eSignalingAgreementList.SpecialOpeningLeads, index, on ? 1 : 0); }
        public bool getChosenSpecialLaterLeads(int index) { return Chosen(eSignalingAgreementList.SpecialLaterLeads, index) != 0; }
        public void setChosenSpecialLaterLeads(bool on, int index) { Choose(eSignalingAgreementList.SpecialLaterLeads, index, on ? 1 : 0); }
        public bool getChosenThirdHandAgreements(int index) { return Chosen(eSignalingAgreementList.ThirdHandAgreements, index) != 0; }
        public void setChosenThirdHandAgreements(bool on, int index) { Choose(eSignalingAgreementList.ThirdHandAgreements, index, on ? 1 : 0); }
        public bool getChosenDiscardingAgreements(int index) { return Chosen(eSignalingAgreementList.DiscardingAgreements, index) != 0; }
        public void setChosenDiscardingAgreements(bool on, int index) { Choose(eSignalingAgreementList.DiscardingAgreements, index, on ? 1 : 0); }
        public bool getChosenSuitPreferenceAgreements(int index) { return Chosen(eSignalingAgreementList.SuitPreferenceAgreements, index) != 0; }
        public void setChosenSuitPreferenceAgreements(bool on, int index) { Choose(eSignalingAgreementList.SuitPreferenceAgreements, index, on ? 1 : 0); }

        /// <summary>
        /// Each lead-scheme property reads its state from a Module1 query. The setter calls the
        /// matching Module1 set routine only when given true. Assigning false makes no call at all
        /// and leaves the profile exactly as it was.
        /// </summary>
        public unsafe bool JournalistLeadsVsSuitAreOn {
            get { return Module1.AreJournalistLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetJournalistLeadsVsSuit(pairProfile); }
        }
        public unsafe bool RusinowLeadsAreOnVsSuit {
            get { return Module1.AreRusinowLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetRusinowLeadsVsSuit(pairProfile); }
        }
        public unsafe bool ZeroOrTwoHigherLeadsVsSuitAreOn {
            get { return Module1.AreZeroOrTwoHigherLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetZeroOrTwoHigherLeadsVsSuit(pairProfile); }
        }
        public unsafe bool MudLeadsVsSuitAreOn {
            get { return Module1.AreMudLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetMudLeadsVsSuit(pairProfile); }
        }
        public unsafe bool ThirdFifthLeadsVsSuitAreOn {
            get { return Module1.AreThirdFifthLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetThirdFifthLeadsVsSuit(pairProfile); }
        }
        public unsafe bool FourthBestLeadsVsSuitAreOn {
            get { return Module1.AreFourthBestLeadsVsSuitOn(pairProfile); }
            set { if (value) Module1.SetFourthBestLeadsVsSuit(pairProfile); }
        }
        /// <summary>
        /// Notrump counterparts of the suit schemes above, with the same true-only setter. This
        /// group has a lowest-leads scheme and no Rusinow scheme, unlike the suit group, so the two
        /// sets do not match one to one.
        /// </summary>
        public unsafe bool JournalistLeadsAreOnVsNt {
            get { return Module1.AreJournalistLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetJournalistLeadsVsNT(pairProfile); }
        }
        public unsafe bool ZeroOrTwoHigherLeadsAreOnVsNT {
            get { return Module1.AreZeroOrTwoHigherLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetZeroOrTwoHigherLeadsVsNT(pairProfile); }
        }
        public unsafe bool MudLeadsAreOnVsNt {
            get { return Module1.AreMudLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetMudLeadsVsNT(pairProfile); }
        }
        public unsafe bool ThirdFifthLeadsAreOnVsNt {
            get { return Module1.AreThirdFifthLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetThirdFifthLeadsVsNT(pairProfile); }
        }
        public unsafe bool FourthBestLeadsAreOnVsNt {
            get { return Module1.AreFourthBestLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetFourthBestLeadsVsNT(pairProfile); }
        }
        public unsafe bool LowestLeadsAreOnVsNt {
            get { return Module1.AreLowestLeadsVsNTOn(pairProfile); }
            set { if (value) Module1.SetLowestLeadsVsNT(pairProfile); }
        }
        /// <summary>
        /// From here to the end, each property directly reads or writes the same-named int field of
        /// the native profile. There is no validation, conversion or side effect, so values are
        /// stored exactly as given and any meaning they carry is applied by whatever reads the
        /// profile later. These three fields are set separately for ace-, king- and queen-headed
        /// holdings.
        /// </summary>
        public unsafe int GeneralCase_WeakestSufficientHoldingHeadedByAceForEncouragingDiscard { 
            get { return pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByAceForEncouragingDiscard; }
            set { pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByAceForEncouragingDiscard = value; } 
        }
        public unsafe int GeneralCase_WeakestSufficientHoldingHeadedByKingForEncouragingDiscard { 
            get { return pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByKingForEncouragingDiscard; }
            set { pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByKingForEncouragingDiscard = value; } 
        }
        public unsafe int GeneralCase_WeakestSufficientHoldingHeadedByQueenForEncouragingDiscard { 
            get { return pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByQueenForEncouragingDiscard; }
            set { pairProfile->GeneralCase_WeakestSufficientHoldingHeadedByQueenForEncouragingDiscard = value; }
        }
        /// <summary>
        /// The partner's-lead settings are three independent fields, so changing one leaves the
        /// other two untouched.
        /// </summary>
        public unsafe int GeneralCase_PrimaryPartnersLead { 
            get { return pairProfile->GeneralCase_PrimaryPartnersLead; }
            set { pairProfile->GeneralCase_PrimaryPartnersLead = value; }
        }
        public unsafe int GeneralCase_CardingPartnersLead { 
            get { return pairProfile->GeneralCase_CardingPartnersLead; }
            set { pairProfile->GeneralCase_CardingPartnersLead = value; }
        }
        public unsafe int GeneralCase_CardingCountPartnersLead { 
            get { return pairProfile->GeneralCase_CardingCountPartnersLead; }
            set { pairProfile->GeneralCase_CardingCountPartnersLead = value; }
        }
        /// <summary>
        /// Discard settings are separate fields from the partner's-lead settings above, even where
        /// the names match in part.
        /// </summary>
        public unsafe int GeneralCase_PrimaryDiscard { 
            get { return pairProfile->GeneralCase_PrimaryDiscard; }
            set { pairProfile->GeneralCase_PrimaryDiscard = value; }
        }
        public unsafe int GeneralCase_CardingCountDiscard { 
            get { return pairProfile->GeneralCase_CardingCountDiscard; }
            set { pairProfile->GeneralCase_CardingCountDiscard = value; }
        }
        /// <summary>
        /// Count signals to an opponent's lead are kept in separate fields for suit and notrump
        /// contracts, so changing one contract type does not affect the other.
        /// </summary>
        public unsafe int GeneralCase_AgainstSuitSignalCountToOpponentLead { 
            get { return pairProfile->GeneralCase_AgainstSuitSignalCountToOpponentLead; }
            set { pairProfile->GeneralCase_AgainstSuitSignalCountToOpponentLead = value; }
        }
        public unsafe int GeneralCase_AgainstNTSignalCountToOpponentLead { 
            get { return pairProfile->GeneralCase_AgainstNTSignalCountToOpponentLead; }
            set { pairProfile->GeneralCase_AgainstNTSignalCountToOpponentLead = value; }
        }
        /// <summary>
        /// Separate fields for the leader and for the leader's partner, each stored independently.
        /// </summary>
        public unsafe int GeneralCase_SmithSignalByLeader { 
            get { return pairProfile->GeneralCase_SmithSignalByLeader; }
            set { pairProfile->GeneralCase_SmithSignalByLeader = value; }
        }
        public unsafe int GeneralCase_SmithSignalByLeadersPartner { 
            get { return pairProfile->GeneralCase_SmithSignalByLeadersPartner; }
            set { pairProfile->GeneralCase_SmithSignalByLeadersPartner = value; }
        }
        /// <summary>
        /// Three trump-parity fields follow, one for each situation in the property names: ruffing,
        /// leading, and the opponent's lead. Each is its own int in the profile.
        /// </summary>
        public unsafe int GeneralCase_TrumpParityWhenRuffing { 
            get { return pairProfile->GeneralCase_TrumpParityWhenRuffing; }
            set { pairProfile->GeneralCase_TrumpParityWhenRuffing = value; }
        }
        public unsafe int GeneralCase_TrumpParityWhenLeading { 
            get { return pairProfile->GeneralCase_TrumpParityWhenLeading; }
            set { pairProfile->GeneralCase_TrumpParityWhenLeading = value; }
        }
        public unsafe int GeneralCase_TrumpParityToOpponentLead { 
            get { return pairProfile->GeneralCase_TrumpParityToOpponentLead; }
            set { pairProfile->GeneralCase_TrumpParityToOpponentLead = value; }
        }
        /// <summary>
        /// The two touching-honors settings for second hand are separate fields, and setting one
        /// does not change the other.
        /// </summary>
        public unsafe int GeneralCase_SecondHandPlayFromTouchingHonors { 
            get { return pairProfile->GeneralCase_SecondHandPlayFromTouchingHonors; }
            set { pairProfile->GeneralCase_SecondHandPlayFromTouchingHonors = value; }
        }
        public unsafe int GeneralCase_SecondHandRequireHonorFromTouchingHonors { 
            get { return pairProfile->GeneralCase_SecondHandRequireHonorFromTouchingHonors; }
            set { pairProfile->GeneralCase_SecondHandRequireHonorFromTouchingHonors = value; }
        }
        public unsafe int GeneralCase_ThirdHandPdSpotAgainstNTDummyMaximumRankForCountSignal { 
            get { return pairProfile->GeneralCase_ThirdHandPdSpotAgainstNTDummyMaximumRankForCountSignal; }
            set { pairProfile->GeneralCase_ThirdHandPdSpotAgainstNTDummyMaximumRankForCountSignal = value; }
        }
        /// <summary>
        /// The last field exposed. Like the others it is a plain int passed straight through, so
        /// what its values mean is decided by the native code that reads it.
        /// </summary>
        public unsafe int GeneralCase_ComputerOpponent { 
            get { return pairProfile->GeneralCase_ComputerOpponent; }
            set { pairProfile->GeneralCase_ComputerOpponent = value; }
        }

    }
}
