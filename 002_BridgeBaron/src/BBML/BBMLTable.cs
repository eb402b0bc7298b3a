/*
 * Holds the full state of one bridge table as plain settable properties: four seat hands and a
 * central hand, a trick tray, two auction lists, paired info and label strings, display flags and
 * trick counters. Copy builds an independent table by copying each hand and part through its own
 * Copy, copying the auction lists item by item and sharing PlayPlanSteps. GetXML writes a
 * lessonbridgetable element whose cardplay attribute lists the finished tricks and then the cards
 * on the table for the current trick, each in seat order from its leader, followed by the hands'
 * own markup, the objective and the auction. UpdateWithTable merges only rotation, each hand's
 * active and face-up flags and two info strings from another table.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
using BridgeBaron.Models;

namespace BridgeBaron.BBML
{
    public class BBMLTable
    {
        /// <summary>
        /// Copied by Copy, written into the rotate attribute by GetXML and overwritten by
        /// UpdateWithTable.
        /// </summary>
        private int rotation;
        /// <summary>
        /// Seat index of the player leading the current trick; GetXML uses 0 to 3 as North, East,
        /// South and West, and the constructor leaves it at -1, which matches no case, so no
        /// current-trick cards are written.
        /// </summary>
        private int leader;
        private int dealer;
        /// <summary>
        /// Ends at -1 after construction, because the later assignment in the constructor replaces
        /// the earlier zero.
        /// </summary>
        private int lastTrickleader;
        private bool engine;
        private string loaddeal;
        /// <summary>
        /// GetXML writes this value, not loaddeal, into the loaddeal attribute, and Copy carries
        /// over only this one of the two.
        /// </summary>
        private string loaddealnumber;

        private bool vulnerable_EW;
        private bool vulnerable_NS;
        private bool showAuction;
        private bool showLastTrick;
        private bool wideScreen;
        private bool originalhand;
        /// <summary>
        /// Copied by Copy but not written by GetXML.
        /// </summary>
        public bool SmallCross { get; set; }
        public bool LargeCross { get; set; }

        /// <summary>
        /// Items are cast to BBMLCall by GetXML, so any other object type placed here throws
        /// InvalidCastException while writing the auction.
        /// </summary>
        private List<object> auction;
        /// <summary>
        /// When non-null it replaces auction entirely in GetXML output, even if auction is also
        /// set.
        /// </summary>
        private List<object> engineauction;
        /// <summary>
        /// Copy hands the same list instance to the new table, so changes made through either table
        /// are visible to both.
        /// </summary>
        private List<object> play_plan_steps;
        private BBMLHand northHand;
        private BBMLHand eastHand;
        private BBMLHand southHand;
        private BBMLHand westHand;
        /// <summary>
        /// Copied by Copy, but neither written by GetXML nor merged by UpdateWithTable.
        /// </summary>
        private BBMLHand centralHand;
        private BBMLTrickTray trickTray;
        private BBMLMessage blueBoxMessage;
        private BBMLMessage blueBoxCenterMessage;
        private BBMLPlayPlan playplan;
        private string dealer_info;
        private string dealerlabel_info;
        private string deal_info;
        private string deallabel_info;
        private string declarer_info;
        private string declarerlabel_info;
        private string vuln_info;
        private string vulnlabel_info;
        private BBMLCall contract_Info;
        private string overunder_Info;
        private string contract_info;
        private string contractlabel_info;
        private string objective_Info;
        private string objectivelabel_info;

        private string cardplay;
        private string tricks;
        /// <summary>
        /// These three counters start at -1 and are carried over unchanged by Copy.
        /// </summary>
        private int correctnumberoftricks;
        private int currentnumberoftricks;
        private int currentnumberofenginesteps;
        /// <summary>
        /// Starts at 3 and is carried over by Copy; no member shown here reads it.
        /// </summary>
        private int suitorder;
        private BBMLExpertPlay expertPlay;
        private BBMLCall hintcall;
        private string guidedplay;
        private string guidedauction;
        private BBMLBiddingLadder biddingLadder;

        /// <summary>
        /// Sets every field to a known default: the info strings start null, the six label strings
        /// start with English captions, loaddealnumber and overunder_Info start empty rather than
        /// null, and the auction is shown by default.
        /// </summary>
        public BBMLTable()
        {
            rotation = 0;
            Leader = 0;
            lastTrickleader = 0;
            northHand = null;
            eastHand = null;
            southHand = null;
            westHand = null;
            centralHand = null;
            trickTray = null;
            wideScreen = false;
            // These assignments come after the earlier zeros, so both leaders begin at -1.
            lastTrickleader = -1;
            Leader = -1;
            DealInfo = null;
            DealerInfo = null;
            VulnInfo = null;
            DeclarerInfo = null;
            ContractInfo = null;
            ObjectiveInfo = null;
            // Only the labels get text; the matching info strings stay null until a caller sets
            // them.
            ContractLabelInfo = "Contract:";
            DealerLabelInfo = "Dealer:";
            DealLabelInfo = "Deal:";
            VulnLabelInfo = "Vulnerability:";
            DeclarerLabelInfo = "Declarer:";
            ObjectiveLabelInfo = "Objective:";
            BiddingLadder = null;
            auction = null;
            dealer = 0;
            blueBoxMessage = null;
            playplan = null;
            engine = false;
            loaddeal = null;
            vulnerable_EW = false;
            vulnerable_NS = false;
            cardplay = null;
            showAuction = true;
            engineauction = null;
            showLastTrick = false;
            correctnumberoftricks = -1;
            currentnumberoftricks = -1;
            currentnumberofenginesteps = -1;
            blueBoxCenterMessage = null;
            PlayPlanSteps = null;
            suitorder = 3;
            expertPlay = null;
            originalhand = false;
            tricks = null;
            contract_Info = null;
            loaddealnumber = "";
            SmallCross = false;
            LargeCross = false;
            guidedplay = null;
            guidedauction = null;
            hintcall = null;
            overunder_Info = "";
        }
        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        /// <summary>
        /// GetXML reads every hand's EngineCurrentTrickCard when this is 0 to 3, so all four seat
        /// hands must be set before serializing a table with a leader.
        /// </summary>
        public int Leader
        {
            get { return leader; }
            set { leader = value; }
        }
        public int Dealer
        {
            get { return dealer; }
            set { dealer = value; }
        }
        public int LastTrickleader
        {
            get { return lastTrickleader; }
            set { lastTrickleader = value; }
        }
        public bool Engine
        {
            get { return engine; }
            set { engine = value; }
        }
        public string Loaddeal
        {
            get { return loaddeal; }
            set { loaddeal = value; }
        }
        public string Loaddealnumber
        {
            get { return loaddealnumber; }
            set { loaddealnumber = value; }
        }
        /// <summary>
        /// Combined with VulnNS in GetXML: both true gives 'both', only NS gives 'ns', only EW
        /// gives 'ew', neither gives 'none'.
        /// </summary>
        public bool VulnEW
        {
            get { return vulnerable_EW; }
            set { vulnerable_EW = value; }
        }
        public bool VulnNS
        {
            get { return vulnerable_NS; }
            set { vulnerable_NS = value; }
        }
        /// <summary>
        /// Decides whether GetXML writes visible='true' or visible='false' on the auction element.
        /// </summary>
        public bool ShowAuction
        {
            get { return showAuction; }
            set { showAuction = value; }
        }
        public bool ShowLastTrick
        {
            get { return showLastTrick; }
            set { showLastTrick = value; }
        }
        public bool WideScreen
        {
            get { return wideScreen; }
            set { wideScreen = value; }
        }
        public bool Originalhand
        {
            get { return originalhand; }
            set { originalhand = value; }
        }
        public List<object> Auction
        {
            get { return auction; }
            set { auction = value; }
        }
        public List<object> EngineAuction
        {
            get { return engineauction; }
            set { engineauction = value; }
        }
        public List<object> PlayPlanSteps
        {
            get { return play_plan_steps; }
            set { play_plan_steps = value; }
        }
        public BBMLHand NorthHand
        {
            get { return northHand; }
            set { northHand = value; }
        }
        public BBMLHand EastHand
        {
            get { return eastHand; }
            set { eastHand = value; }
        }
        public BBMLHand SouthHand
        {
            get { return southHand; }
            set { southHand = value; }
        }
        public BBMLHand WestHand
        {
            get { return westHand; }
            set { westHand = value; }
        }
        /// <summary>
        /// Copied by Copy; no other shown member reads it.
        /// </summary>
        public BBMLHand CentralHand
        {
            get { return centralHand; }
            set { centralHand = value; }
        }
        public BBMLTrickTray TrickTray
        {
            get { return trickTray; }
            set { trickTray = value; }
        }
        public BBMLMessage BlueBoxMessage
        {
            get { return blueBoxMessage; }
            set { blueBoxMessage = value; }
        }

        public BBMLMessage BlueBoxCenterMessage
        {
            get { return blueBoxCenterMessage; }
            set { blueBoxCenterMessage = value; }
        }
        public BBMLPlayPlan PlayPlan
        {
            get { return playplan; }
            set { playplan = value; }
        }

        public string DealerInfo
        {
            get { return dealer_info; }
            set { dealer_info = value; }
        }
        public string DealerLabelInfo
        {
            get { return dealerlabel_info; }
            set { dealerlabel_info = value; }
        }
        public string DealInfo
        {
            get { return deal_info; }
            set { deal_info = value; }
        }
        public string DealLabelInfo
        {
            get { return deallabel_info; }
            set { deallabel_info = value; }
        }
        public string DeclarerInfo
        {
            get { return declarer_info; }
            set { declarer_info = value; }
        }
        public string DeclarerLabelInfo
        {
            get { return declarerlabel_info; }
            set { declarerlabel_info = value; }
        }
        public string VulnInfo
        {
            get { return vuln_info; }
            set { vuln_info = value; }
        }
        public string VulnLabelInfo
        {
            get { return vulnlabel_info; }
            set { vulnlabel_info = value; }
        }
        /// <summary>
        /// A call object rather than text; Copy makes a separate copy of it, and when it is null
        /// the copy's contract stays null from the constructor.
        /// </summary>
        public BBMLCall Contract
        {
            get { return contract_Info; }
            set { contract_Info = value; }
        }
        /// <summary>
        /// Copy turns a null value into an empty string, matching the constructor default.
        /// </summary>
        public string Overunder
        {
            get { return overunder_Info; }
            set { overunder_Info = value; }
        }
        public string ContractInfo
        {
            get { return contract_info; }
            set { contract_info = value; }
        }
        public string ContractLabelInfo
        {
            get { return contractlabel_info; }
            set { contractlabel_info = value; }
        }
        public string ObjectiveInfo
        {
            get { return objective_Info; }
            set { objective_Info = value; }
        }
        public string ObjectiveLabelInfo
        {
            get { return objectivelabel_info; }
            set { objectivelabel_info = value; }
        }
        public string CardPlay
        {
            get { return cardplay; }
            set { cardplay = value; }
        }
        public string Tricks
        {
            get { return tricks; }
            set { tricks = value; }
        }
        public int Correctnumberoftricks
        {
            get { return correctnumberoftricks; }
            set { correctnumberoftricks = value; }
        }
        public int Currentnumberoftricks
        {
            get { return currentnumberoftricks; }
            set { currentnumberoftricks = value; }
        }
        public int Currentnumberofenginesteps
        {
            get { return currentnumberofenginesteps; }
            set { currentnumberofenginesteps = value; }
        }

        public int Suitorder
        {
            get { return suitorder; }
            set { suitorder = value; }
        }
        public BBMLExpertPlay ExpertPlay
        {
            get { return expertPlay; }
            set { expertPlay = value; }
        }

        public BBMLCall HintCall
        {
            get { return hintcall; }
            set { hintcall = value; }
        }

        public string GuidedPlay
        {
            get { return guidedplay; }
            set { guidedplay = value; }
        }
        public string GuidedAuction
        {
            get { return guidedauction; }
            set { guidedauction = value; }
        }

        public BBMLBiddingLadder BiddingLadder
        {
            get { return biddingLadder; }
            set { biddingLadder = value; }
        }

        /// <summary>
        /// Builds a new table, copies the scalar flags and counters, then copies the nested parts
        /// so that editing the copy's hands, tray, messages, ladder or contract leaves this table
        /// untouched. Loaddeal, Tricks, PlayPlan, ExpertPlay, HintCall, GuidedPlay and
        /// GuidedAuction are not assigned and so keep the constructor's null defaults in the
        /// result.
        /// </summary>
        public BBMLTable Copy()
        {
            BBMLTable result = new BBMLTable();
            result.Rotation = Rotation;
            result.Leader = Leader;
            result.Dealer = Dealer;
            result.LastTrickleader = LastTrickleader;
            result.Engine = Engine;
            result.VulnEW = VulnEW;
            result.VulnNS = VulnNS;
            result.ShowAuction = ShowAuction;
            result.ShowLastTrick = ShowLastTrick;
            result.WideScreen = WideScreen;
            result.Suitorder = Suitorder;
            result.Correctnumberoftricks = Correctnumberoftricks;
            result.Currentnumberoftricks = Currentnumberoftricks;
            result.Currentnumberofenginesteps = Currentnumberofenginesteps;
            result.Originalhand = Originalhand;
            result.Rotation = Rotation;
            result.Loaddealnumber = Loaddealnumber;
            result.SmallCross = SmallCross;
            result.LargeCross = LargeCross;
            // The new list is separate, so adding or removing calls on the copy leaves this
            // table's list alone, but the call objects inside are the same instances.
            if (Auction != null)
                result.Auction = new List<object>(Auction);
            if (EngineAuction != null)
                result.EngineAuction = new List<object>(EngineAuction);
            // Unlike the auctions, the list itself is shared rather than copied.
            result.PlayPlanSteps = PlayPlanSteps;
            // The four seat hands, CentralHand and the parts below may be null.
            if (NorthHand != null)
                result.NorthHand = NorthHand.Copy();
            if (EastHand != null)
                result.EastHand = EastHand.Copy();
            if (SouthHand != null)
                result.SouthHand = SouthHand.Copy();
            if (WestHand != null)
                result.WestHand = WestHand.Copy();
            if (CentralHand != null)
                result.CentralHand = CentralHand.Copy();
            if (TrickTray != null)
                result.TrickTray = TrickTray.Copy();
            if (BlueBoxMessage != null)
                result.BlueBoxMessage = BlueBoxMessage.Copy();
            if (BlueBoxCenterMessage != null)
                result.BlueBoxCenterMessage = BlueBoxCenterMessage.Copy();
            if (BiddingLadder != null)
                result.BiddingLadder = BiddingLadder.Copy();
            // Either branch leaves the copy equal to the source, so a null label here replaces the
            // constructor's default caption in the copy with null.
            if (DealerInfo != null)
                result.DealerInfo = DealerInfo;
            else
                result.DealerInfo = null;
            if (DealerLabelInfo != null)
                result.DealerLabelInfo = DealerLabelInfo;
            else
                result.DealerLabelInfo = null;
            if (DealInfo != null)
                result.DealInfo = DealInfo;
            else
                result.DealInfo = null;
            if (DealLabelInfo != null)
                result.DealLabelInfo = DealLabelInfo;
            else
                result.DealLabelInfo = null;
            if (DeclarerInfo != null)
                result.DeclarerInfo = DeclarerInfo;
            else
                result.DeclarerInfo = null;
            if (DeclarerLabelInfo != null)
                result.DeclarerLabelInfo = DeclarerLabelInfo;
            else
                result.DeclarerLabelInfo = null;
            if (ContractInfo != null)
                result.ContractInfo = ContractInfo;
            else
                result.ContractInfo = null;
            if (ContractLabelInfo != null)
                result.ContractLabelInfo = ContractLabelInfo;
            else
                result.ContractLabelInfo = null;
            if (ObjectiveInfo != null)
                result.ObjectiveInfo = ObjectiveInfo;
            else
                result.ObjectiveInfo = null;
            if (ObjectiveLabelInfo != null)
                result.ObjectiveLabelInfo = ObjectiveLabelInfo;
            else
                result.ObjectiveLabelInfo = null;
            // Tests the field but assigns through the property; both hold the same value.
            if (cardplay != null)
                result.CardPlay = CardPlay;
            else
                result.CardPlay = null;

            // A null Overunder becomes an empty string in the copy rather than null.
            if (Overunder!= null)
                result.Overunder = Overunder;
            else
                result.Overunder = "";


            if (VulnInfo != null)
                result.VulnInfo = VulnInfo;
            else
                result.VulnInfo = null;
            if (VulnLabelInfo != null)
                result.VulnLabelInfo = VulnLabelInfo;
            else
                result.VulnLabelInfo = null;

            if (Contract != null)
                result.Contract = Contract.Copy();

            return result;
        }

        /// <summary>
        /// Writes the table as markup text by appending attributes, the cardplay sequence, each
        /// hand's markup, the objective and the auction into one StringBuilder, and returns the
        /// result; values are inserted with String.Format as they stand.
        /// </summary>
        public string GetXML()
        {
            StringBuilder bld = new StringBuilder();
            bld.Append("<lessonbridgetable ");
            // With the default empty Loaddealnumber only the '@' suffix appears inside the quotes.
            bld.Append(String.Format(" loaddeal='{0}@' ",Loaddealnumber));

            // The engine attribute is written only when Engine is true and is left out otherwise.
            if (Engine)
                bld.Append(" engine='true' ");
            bld.Append(String.Format(" rotate='{0}i' ", Rotation));
            bld.Append(String.Format(" deal='{0}@' ", DealInfo));

            // The attribute's value is built by two passes, finished tricks and then the current
            // trick, and its closing quote is appended after both.
            bld.Append(" cardplay='");
            //handle the trick tray
            if (TrickTray != null && TrickTray.TrickHistory != null && TrickTray.TrickHistory.Count > 0)
            {
                foreach (BBMLTrick trick in TrickTray.TrickHistory)
                {
                    switch (trick.Leader)
                    {
                        case 0:     //north lead
                            // Card tags stored on the trick are turned into names through
                            // CardDeck.Instance.getCardByTag, and each name is followed by '@' and
                            // a space.
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.NorthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.EastHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.SouthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.WestHand).cardName));
                            break;
                        case 1:     //east lead
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.EastHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.SouthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.WestHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.NorthHand).cardName));
                            break;
                        case 2:     //south lead
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.SouthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.WestHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.NorthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.EastHand).cardName));
                            break;
                        case 3: //west lead
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.WestHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.NorthHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.EastHand).cardName));
                            bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(trick.SouthHand).cardName));
                            break;
                    }
                }
            }
            // Lists the cards already on the table for the trick in progress, in the same round
            // order from Leader, skipping any seat whose EngineCurrentTrickCard is -1 because it
            // has not played yet. For example, with Leader 1 and only East and South having
            // played, East's card then South's card are written.
            switch (Leader)
            {
                case 0: //north is leading
                    if (NorthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(NorthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (EastHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(EastHand.EngineCurrentTrickCard).cardName));
                    }
                    if (SouthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(SouthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (WestHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(WestHand.EngineCurrentTrickCard).cardName));
                    }
                    break;
                case 1:// east is leading
                    if (EastHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(EastHand.EngineCurrentTrickCard).cardName));
                    }
                    if (SouthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(SouthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (WestHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(WestHand.EngineCurrentTrickCard).cardName));
                    }
                    if (NorthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(NorthHand.EngineCurrentTrickCard).cardName));
                    }
                    break;
                case 2: //south is leading
                    if (SouthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(SouthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (WestHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(WestHand.EngineCurrentTrickCard).cardName));
                    }
                    if (NorthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(NorthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (EastHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(EastHand.EngineCurrentTrickCard).cardName));
                    }
                    break;
                case 3: //west is leading
                    if (WestHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(WestHand.EngineCurrentTrickCard).cardName));
                    }
                    if (NorthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(NorthHand.EngineCurrentTrickCard).cardName));
                    }
                    if (EastHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(EastHand.EngineCurrentTrickCard).cardName));
                    }
                    if (SouthHand.EngineCurrentTrickCard != -1)
                    {
                        bld.Append(String.Format("{0}@ ", CardDeck.Instance.getCardByTag(SouthHand.EngineCurrentTrickCard).cardName));
                    }
                    break;
            }

            // Closes the cardplay attribute value.
            bld.Append("' ");

            //close the tag
            bld.Append(">\n");

            // Hands are written in North, East, South, West order by their own GetXMl, and a
            // missing hand is skipped.
            if (NorthHand != null)
                bld.Append(NorthHand.GetXMl());
            if (EastHand != null)
                bld.Append(EastHand.GetXMl());
            if (SouthHand != null)
                bld.Append(SouthHand.GetXMl());
            if (WestHand != null)
                bld.Append(WestHand.GetXMl());

            // The objective element is written whatever ObjectiveInfo holds, including null, which
            // formats as empty text before the suffix.
            bld.Append(String.Format("<objectiveInfo><![CDATA[{0}@]]></objectiveInfo>\\n", ObjectiveInfo));

            // The auction element appears only when at least one of the two call lists is set.
            if (EngineAuction != null || Auction != null)
            {
                // The dealer seat index is turned into its short seat text by
                // Player.playerShortStrNotLocalized.
                bld.Append(String.Format("<auction dealer='{0}@' ", Player.playerShortStrNotLocalized(Dealer)));
                if (ShowAuction)
                    bld.Append(" visible='true' ");
                else
                    bld.Append(" visible='false' ");

                // Both sides vulnerable is tested first so that it does not fall into the
                // single-side branches.
                if (VulnEW && VulnNS)
                    bld.Append(" vuln='both' ");
                else if (VulnNS)
                    bld.Append(" vuln='ns' ");
                else if (VulnEW)
                    bld.Append(" vuln='ew' ");
                else
                    bld.Append(" vuln='none' ");
                bld.Append(">\\n");

                // EngineAuction wins when both lists are set; Auction is written only when
                // EngineAuction is null.
                if (EngineAuction != null)
                {
                    foreach (Object item in EngineAuction)
                    {
                        BBMLCall call = (BBMLCall)item;
                        bld.Append(call.GetXML());
                    }
                }
                else if (Auction != null)
                {
                    foreach (Object item in Auction)
                    {
                        BBMLCall call = (BBMLCall)item;
                        bld.Append(call.GetXML());
                    }
                }
                bld.Append("</auction>\\n");
            }

            // An empty biddingladder element is written regardless of the BiddingLadder property.
            bld.Append(String.Format("<biddingladder/>\\n"));
            // The trick tray and last trick elements are written empty, and only when a trick tray
            // exists.
            if (TrickTray != null)
            {
                bld.Append("<tricktray trickwinners='' />\\n");
                bld.Append("<lasttrick />\\n");
            }
            bld.Append("</lessonbridgetable>\\n");
            return bld.ToString();
        }


        /// <summary>
        /// Merges display state from another table into this one without replacing any hand object:
        /// rotation always, each hand's active and face-up flags when both tables have that hand,
        /// and the objective and deal text when the source has them. Every other property,
        /// including the cards, auctions and leaders, stays as it was.
        /// </summary>
        public void UpdateWithTable(BBMLTable result)
        {
            //setup hands to know if they are foldedup or active
            Rotation = result.Rotation;
            // A hand missing on either side is skipped, so its flags keep their current values.
            if (result.NorthHand != null && NorthHand != null)
            {
                NorthHand.IsActive = result.NorthHand.IsActive;
                NorthHand.Faceup = result.NorthHand.Faceup;
            }
            if (result.EastHand != null && EastHand != null)
            {
                EastHand.IsActive = result.EastHand.IsActive;
                EastHand.Faceup = result.EastHand.Faceup;
            }
            if (result.SouthHand != null && SouthHand != null)
            {
                SouthHand.IsActive = result.SouthHand.IsActive;
                SouthHand.Faceup = result.SouthHand.Faceup;
            }
            if (result.WestHand != null && WestHand != null)
            {
                WestHand.IsActive = result.WestHand.IsActive;
                WestHand.Faceup = result.WestHand.Faceup;
            }
            // A null value in the source does not erase existing text; for example a source with
            // ObjectiveInfo null and DealInfo set changes only DealInfo.
            if (result.ObjectiveInfo != null)
                ObjectiveInfo = result.ObjectiveInfo;
            if (result.DealInfo != null)
                DealInfo = result.DealInfo;
        }
    }
}
