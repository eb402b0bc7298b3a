/*
 * Holds one player's standing for display: per-board Imps, Boards and Raw for the board just
 * scored, running Cummulative totals, and, on an opponent, My fields holding the current player's
 * side against it. The score breakdown and Contract text are filled from engine score data, and
 * the deal records give playedBoards.
 */
using MarkupConverter;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;

namespace BridgeBaron.Models
{
    public class PlayerScoreInfo : BaseModel
    {
        public string Name { get; private set; }
        public int Index { get; private set; }
        public int Imps { get; set; }
        /// <summary>
        /// Boards is a double because a tied board counts half to each side.
        /// </summary>
        public double Boards { get; set; }
        public int Raw { get; set; }
        public int CummulativeImps { get; set; }
        public double CummulativeBoards { get; set; }
        public int CummulativeRaw { get; set; }
        public int MyImps { get; set; }
        public double MyBoards { get; set; }
        public int MyRaw { get; set; }
        public int MyCummulativeImps { get; set; }
        public double MyCummulativeBoards { get; set; }
        public int MyCummulativeRaw { get; set; }
        public int TrickScore { get; set; }
        public int OverUnder { get; set; }
        public int Bonus { get; set; }
        public int Score { get; set; }

        public int playedBoards
        {
            get
            {
                return dealRecord.Count;
            }
        }

        public string Contract { get; set; }

        public ObservableCollection<BridgeBaronEngine.DealRecordWrapper> dealRecord = new ObservableCollection<BridgeBaronEngine.DealRecordWrapper>();

        public PlayerScoreInfo(string name, int index)
        {
            Name = name;
            Index = index;
        }

        /// <summary>
        /// A new FlowDocument is converted from the Contract markup on every read.
        /// </summary>
        public FlowDocument ContractDoc
        {
            get
            {
                return HTMLtoXAML.FlowDocumentFromString(Contract, TextAlignment.Left);
            }                
        }
    }
}
