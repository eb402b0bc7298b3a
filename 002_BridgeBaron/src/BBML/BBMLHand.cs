using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.XPath;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Hand
	/// </summary>
	public class BBMLHand
	{
		private string _handStr;
		private int _numberOfCards;
		private string _firstLabel;
		private string _secondLabel;
		private string _thirdLabel;
		private int _size;
		private string _currentTrickCard;
		private bool _currentTrickCard_h;
		private string _lastTrickCard;
		private bool _trayHighlight;
		private bool _trayVisible;
		private bool _showArrow_h;
		private bool _showArrow_c;
		private bool _showArrow;
		private bool _dummy;
		
		private bool _doNotUpdate;
		
		private int _seat;
		private string _message;
		private List<double> _handCardTags; // used when _handStr not present
		
		private int _engineCurrentTrickCard;
		private int _engineLastTrickCard;
		private bool _faceup;
		private bool _isActive;
		private bool _autoPlay;
		private string _messageBottom;
		private string _messageTopRight;
		private string _highlightedcardsStr;
		private bool _vulnerable;
		private string _interpretation;
		private string _convention;
		
		/// <summary>
		/// Gets or sets the hand string.
		/// </summary>
		/// <value>
		/// The hand string.
		/// </value>
		public string HandStr
		{
			get { return _handStr; }
			set { _handStr = value; }
		}
	
		/// <summary>
		/// Gets or sets the number of cards.
		/// THIS IS SOME BOOK KEEPING REQUIRED BY v1.0 ENGINE.
		/// </summary>
		/// <value>
		/// The number of cards.
		/// </value>
		public int NumberOfCards
		{
			// Nothing in this class derives this from HandStr or HandCardTags; it changes only
			// when set.
			get { return _numberOfCards; }
			set { _numberOfCards = value; }
		}
	
		/// <summary>
		/// Gets or sets the first label.
		/// </summary>
		/// <value>
		/// The first label.
		/// </value>
		public string FirstLabel
		{
			get { return _firstLabel; }
			set { _firstLabel = value; }
		}
	
		/// <summary>
		/// Gets or sets the second label.
		/// </summary>
		/// <value>
		/// The second label.
		/// </value>
		public string SecondLabel
		{
			get { return _secondLabel; }
			set { _secondLabel = value; }
		}
	
		/// <summary>
		/// Gets or sets the third label.
		/// </summary>
		/// <value>
		/// The third label.
		/// </value>
		public string ThirdLabel
		{
			get { return _thirdLabel; }
			set { _thirdLabel = value; }
		}
		
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}
		
		/// <summary>
		/// Gets or sets the current trick card.
		/// </summary>
		/// <value>
		/// The current trick card.
		/// </value>
		public string CurrentTrickCard
		{
			get { return _currentTrickCard; }
			set { _currentTrickCard = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [current trick card_h].
		/// </summary>
		/// <value>
		///   <c>true</c> if [current trick card_h]; otherwise, <c>false</c>.
		/// </value>
		public bool CurrentTrickCard_h
		{
			get { return _currentTrickCard_h; }
			set { _currentTrickCard_h = value; }
		}
		
		/// <summary>
		/// Gets or sets the last trick card.
		/// </summary>
		/// <value>
		/// The last trick card.
		/// </value>
		public string LastTrickCard
		{
			get { return _lastTrickCard; }
			set { _lastTrickCard = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [tray highlight].
		/// </summary>
		/// <value>
		///   <c>true</c> if [tray highlight]; otherwise, <c>false</c>.
		/// </value>
		public bool TrayHighlight
		{
			get { return _trayHighlight; }
			set { _trayHighlight = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [tray visible].
		/// </summary>
		/// <value>
		///   <c>true</c> if [tray visible]; otherwise, <c>false</c>.
		/// </value>
		public bool TrayVisible
		{
			get { return _trayVisible; }
			set { _trayVisible = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [show arrow_h].
		/// If set to TRUE the arrow as shown for DECLARER and LEFT HAND OPP bidding boxes
		/// </summary>
		/// <value>
		///   <c>true</c> if [show arrow_h]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowArrow_h
		{
			get { return _showArrow_h; }
			set { _showArrow_h = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [show arrow_c].
		/// If set to TRUE the arrow as shown for DUMMY and RIGHT HAND OPP bidding boxes
		/// </summary>
		/// <value>
		///   <c>true</c> if [show arrow_c]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowArrow_c
		{
			get { return _showArrow_c; }
			set { _showArrow_c = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [show arrow].  Not Used by Web Application
		/// </summary>
		/// <value>
		///   <c>true</c> if [show arrow]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowArrow
		{
			get { return _showArrow; }
			set { _showArrow = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BBMLHand"/> is dummy.
		/// </summary>
		/// <value>
		///   <c>true</c> if dummy; otherwise, <c>false</c>.
		/// </value>
		public bool Dummy
		{
			get { return _dummy; }
			set { _dummy = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [do not update].
		/// Used by the Web Application to prevent the hand from being updated by play card.
		/// </summary>
		/// <value>
		///   <c>true</c> if [do not update]; otherwise, <c>false</c>.
		/// </value>
		public bool DoNotUpdate
		{
			get { return _doNotUpdate; }
			set { _doNotUpdate = value; }
		}
		
		/// <summary>
		/// Gets or sets the seat.
		/// 0 = North, 1 = East, 2 = South, 3 = West
		/// </summary>
		/// <value>
		/// The seat.
		/// </value>
		public int Seat
		{
			// GetXMl reads this value, and only 0 to 3 produce a name attribute.
			get { return _seat; }
			set { _seat = value; }
		}
	
		/// <summary>
		/// Gets or sets the message.  Not used by the Web Application.
		/// </summary>
		/// <value>
		/// The message.
		/// </value>
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}
		
		/// <summary>
		/// Gets or sets the hand card tags.  This is used when one the HandStr field is not complete.
		/// </summary>
		/// <value>
		/// The hand card tags.
		/// </value>
		public List<double> HandCardTags
		{
			get { return _handCardTags; }
			set { _handCardTags = value; }
		}
		
		/// <summary>
		/// Gets or sets the engine current trick card tag.
		/// </summary>
		/// <value>
		/// The engine current trick card.
		/// </value>
		public int EngineCurrentTrickCard
		{
			get { return _engineCurrentTrickCard; }
			set { _engineCurrentTrickCard = value; }
		}
		
		/// <summary>
		/// Gets or sets the engine last trick card tag.
		/// </summary>
		/// <value>
		/// The engine last trick card.
		/// </value>
		public int EngineLastTrickCard
		{
			get { return _engineLastTrickCard; }
			set { _engineLastTrickCard = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [faceup].
		/// </summary>
		/// <value>
		///   <c>true</c> if [faceup]; otherwise, <c>false</c>.
		/// </value>
		public bool Faceup
		{
			get { return _faceup; }
			set { _faceup = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BBMLHand"/> is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if active; otherwise, <c>false</c>.
		/// </value>
		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [auto play].
		/// </summary>
		/// <value>
		///   <c>true</c> if [auto play]; otherwise, <c>false</c>.
		/// </value>
		public bool AutoPlay
		{
			get { return _autoPlay; }
			set { _autoPlay = value; }
		}
		
		/// <summary>
		/// Gets or sets the message bottom.  Not used by the Web Application
		/// </summary>
		/// <value>
		/// The message bottom.
		/// </value>
		public string MessageBottom
		{
			get { return _messageBottom; }
			set { _messageBottom = value; }
		}
		
		/// <summary>
		/// Gets or sets the message top right.  Not used my the Web Application
		/// </summary>
		/// <value>
		/// The message top right.
		/// </value>
		public string MessageTopRight
		{
			get { return _messageTopRight; }
			set { _messageTopRight = value; }
		}
		
		/// <summary>
		/// Gets or sets the highlightedcards string.  This is used to show the users where cards are located.
		/// * will show in the upper left hand corner of the card.
		/// </summary>
		/// <value>
		/// The highlightedcards string.
		/// </value>
		public string HighlightedcardsStr
		{
			get { return _highlightedcardsStr; }
			set { _highlightedcardsStr = value; }
		}
	
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BBMLHand"/> is vulnerable.
		/// </summary>
		/// <value>
		///   <c>true</c> if vulnerable; otherwise, <c>false</c>.
		/// </value>
		public bool Vulnerable
		{
			get { return _vulnerable; }
			set { _vulnerable = value; }
		}
	
		/// <summary>
		/// Gets or sets the interpretation.  Not used by the web application.
		/// </summary>
		/// <value>
		/// The interpretation.
		/// </value>
		public string Interpretation
		{
			get { return _interpretation; }
			set { _interpretation = value; }
		}
	
		/// <summary>
		/// Gets or sets the convention.  Not used by the web application.
		/// </summary>
		/// <value>
		/// The convention.
		/// </value>
		public string Convention
		{
			get { return _convention; }
			set { _convention = value; }
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLHand"/> class.
		/// </summary>
		public BBMLHand()
		{
			// initialize our varibales
			HandStr = null;
			NumberOfCards = 0;
			FirstLabel = null;
			SecondLabel = null;
			ThirdLabel = null;
			
			CurrentTrickCard = null;
			CurrentTrickCard_h = false;
			LastTrickCard = null;
			TrayHighlight = false;
			// Size starts at 1, and the tray and the cards start visible. The other flags start
			// off.
			Size = 1;
			TrayVisible = true;
			ShowArrow_h = false;
			
			ShowArrow = false;
			ShowArrow_c = false;
			Vulnerable = false;
			Dummy = false;
			// -1 is outside 0 to 3, so GetXMl writes no name attribute for a hand whose seat was
			// never set.
			Seat = -1; // unknown
			Faceup = true;
			IsActive = false;
			Message = null;
			
			DoNotUpdate = false;
			HandCardTags = null;
			// -1 marks that there is no engine card for the current trick or the last trick.
			EngineCurrentTrickCard = -1;
			EngineLastTrickCard = -1;
			AutoPlay = false;
			
			MessageBottom = null;
			MessageTopRight = null;
			HighlightedcardsStr = null;
			
			Interpretation = null;
			Convention = null;
			
		}
	
		/// <summary>
		/// Gets the XML Delaration that declares this object.
		/// </summary>
		/// <returns></returns>
		public string GetXMl()
		{
			// Builds one hand element with name, visible, isActive and value attributes. The call
			// also writes to HandStr, so after it returns HandStr is never null.
			StringBuilder sb = new StringBuilder();
			
			sb.Append("<hand "); // start the tag
			
			// now add the tag properties
			switch (Seat)
			{
				// Seats 0 to 3 map to n, e, s and w. Any other value, including the default -1,
				// leaves out the name attribute entirely.
				case 0:
					sb.Append(" name='n' ");
					break;
				case 1:
					sb.Append(" name='e' ");
					break;
				case 2:
					sb.Append(" name='s'  ");
					break;
				case 3:
					sb.Append(" name='w'  ");
					break;
							
			}
			
			// Faceup is written out as the visible attribute.
			if (Faceup)
				sb.Append(" visible='true' ");
			else
				sb.Append(" visible='false' ");
			
			if (IsActive)
				sb.Append(" isActive='true' ");
			else
				sb.Append(" isActive='false' " );
			
			// set our hand
			if (HandStr == null)
				HandStr = "...";
			
			// When HandCardTags is set, the tags win over HandStr: the string is rebuilt from them
			// and stored back, replacing whatever was set before. Without tags, a null HandStr has
			// already become "...", which is four empty suits.
			if (HandCardTags != null)
			{
				string spade = "";
				string heart = "";
				string dia = "";
				string club = "";
				double card;
				
				GUI.Card c ;
				// Each tag is truncated to an int before lookup, so 12.9 looks up card 12. Cards
				// are grouped by suit in the order the tags arrive.
				foreach(double t in HandCardTags)
				{
					card = t;
					c = BridgeBaron.Models.CardDeck.Instance.getCardByTag( (int) Math.Truncate(card) );
					
					// The first character of cardName is dropped and the rest is appended to that
					// suit's run. A card whose suit matches none of the four is skipped.
					if (c.suit == BridgeBaron.Models.Call.SPADES)
						spade += c.cardName.Substring(1);
					else if (c.suit == BridgeBaron.Models.Call.HEARTS)
						heart += c.cardName.Substring(1);
					else if ( c.suit == BridgeBaron.Models.Call.DIAMONDS)
						dia += c.cardName.Substring(1);
					else if (c.suit == BridgeBaron.Models.Call.CLUBS)
						club += c.cardName.Substring(1);
				}
				// Suits are joined with dots in the order spades, hearts, diamonds, clubs, and an
				// empty suit leaves an empty slot. For example, a spade run "AK" and a diamond run
				// "Q" with no hearts or clubs give "AK..Q.".
				HandStr = String.Format("{0}.{1}.{2}.{3}",  spade, heart, dia, club );
			}
			
			sb.Append(String.Format(" value='{0}'>", HandStr  ));
			
			sb.Append("</hand>\\n");
			
			return sb.ToString();
		}
		
		/// <summary>
		/// Copies this instance.
		/// </summary>
		/// <returns></returns>
		public BBMLHand Copy()
		{
			// The copy starts from the constructor defaults and copies every field, so it matches
			// the source field for field.
			BBMLHand hand = new BBMLHand();
			
			// The tag list is shared, not cloned. Editing it through either hand changes both, and
			// both then rebuild the same HandStr in GetXMl.
			if(HandCardTags != null)
				hand.HandCardTags = HandCardTags;
			
			// These null checks copy null as null, so each block acts as a plain assignment.
			// Strings are immutable, so sharing them does not tie the two hands together.
			if(this.HandStr != null)
				hand.HandStr = this.HandStr ;
			else
				hand.HandStr = null;
			
			if(this.FirstLabel != null)
				hand.FirstLabel = this.FirstLabel;
			else
				hand.FirstLabel = null;
			
			if(this.SecondLabel != null )
				hand.SecondLabel  = this.SecondLabel;
			else
				hand.SecondLabel = null;
			
			if (this.ThirdLabel != null)
				hand.ThirdLabel = this.ThirdLabel;
			else
				hand.ThirdLabel = null;
			
			if (this.CurrentTrickCard != null)
				hand.CurrentTrickCard = this.CurrentTrickCard;
			else
				hand.CurrentTrickCard = null;
			
			
			
			if (this.LastTrickCard != null)
				hand.LastTrickCard = this.LastTrickCard;
			else
				hand.LastTrickCard = null;
			
			if(this.Message != null)
				hand.Message = this.Message;
			else
				hand.Message = null;
			
			if(this.MessageBottom != null)
				hand.MessageBottom = this.MessageBottom;
			else
				hand.MessageBottom = null;
			
			if (this.MessageTopRight != null)
				hand.MessageTopRight = this.MessageTopRight;
			else
				hand.MessageTopRight = null;
			
			if (this.HighlightedcardsStr != null)
				hand.HighlightedcardsStr = this.HighlightedcardsStr;
			else
				hand.HighlightedcardsStr = null;
			
			if (this.Interpretation != null)
				hand.Interpretation = this.Interpretation;
			else
				hand.Interpretation = null;
			
			if (Convention != null)
				hand.Convention = this.Convention;
			else
				hand.Convention = null;
			
			// Value fields are copied directly, including a Seat of -1 and the -1 engine card
			// markers.
			hand.EngineCurrentTrickCard =this.EngineCurrentTrickCard;
			hand.Seat = this.Seat;
			hand.NumberOfCards = this.NumberOfCards;
			hand.Size = this.Size;
			hand.EngineLastTrickCard = this.EngineLastTrickCard;
			hand.TrayHighlight = this.TrayHighlight;
			hand.TrayVisible = this.TrayVisible;
			hand.ShowArrow_h = this.ShowArrow_h;
			hand.ShowArrow_c = this.ShowArrow_c;
			hand.ShowArrow = this.ShowArrow;
			hand.Dummy = this.Dummy;
			hand.CurrentTrickCard_h = this.CurrentTrickCard_h;
			
			hand.Faceup = this.Faceup;
			hand.IsActive = this.IsActive;
			hand.DoNotUpdate = this.DoNotUpdate;
			hand.AutoPlay = this.AutoPlay;
			
			hand.Vulnerable = this.Vulnerable;
			
			return hand;
		}
	}
}
