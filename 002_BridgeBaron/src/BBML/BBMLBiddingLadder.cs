using System.Collections.Generic;
using System.Xml.XPath;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Bidding Ladder
	/// </summary>
	public class BBMLBiddingLadder
	{
		/// <summary>
		/// Gets or sets the number of calls.
		/// </summary>
		/// <value>
		/// The number of calls.
		/// </value>
		public int NumberOfCalls { get; set; }
	
		/// <summary>
		/// Gets or sets the min call.
		/// </summary>
		/// <value>
		/// The min call.
		/// </value>
		public string MinCall { get; set; }
	
		/// <summary>
		/// Gets or sets the min valid call.  
		/// This is used by the web application to determine what blocks should be disabled.
		/// </summary>
		/// <value>
		/// The min valid call.
		/// </value>
		public int MinValidCall { get; set; }
		
		/// <summary>
		/// Gets or sets the  highlighted calls.
		/// </summary>
		/// <value>
		/// The  highlighted calls.
		/// </value>
		public List<object> HighlightedCalls { get; set; }
	
		/// <summary>
		/// Gets or sets the bonus.
		/// </summary>
		/// <value>
		/// The bonus.
		/// </value>
		public string ShowBonus { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether [show arrow].
		/// </summary>
		/// <value>
		///   <c>true</c> if [show arrow]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowArrow { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether [show scroller].
		/// </summary>
		/// <value>
		///   <c>true</c> if [show scroller]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowScroller { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether the ladder is scrollable or not.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is scrollable; otherwise, <c>false</c>.
		/// </value>
		public bool IsScrollable { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
		/// </value>
		public bool IsActive { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether the double call is valid.
		/// This is used in the web application to determine what blocks should be disabled.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is double valid, otherwise <c>false</c>.
		/// </value>
		public bool IsDoubleValid { get; set; }
	
		/// <summary>
		/// Gets or sets a value indicating whether the reDouble call is valid.
		/// This is used in the web application to determine what blocks should be disabled.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is re double valid; otherwise, <c>false</c>.
		/// </value>
		public bool IsReDoubleValid { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether to shot the double on the screen.
		/// </summary>
		/// <value>
		///   <c>true</c> if [show double on screen]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowDoubleOnScreen { get; set; }
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLBiddingLadder"/> class.
		/// </summary>
		public BBMLBiddingLadder()
		{
			// Initialize Variables
			NumberOfCalls = 20;
			// A fresh ladder shows twenty calls starting from "1c", with the arrow and the double
			// display on and everything else off or empty. Copy falls back to these values when a
			// source field is null.
			MinCall = "1c";
			ShowBonus = null;
			ShowArrow = true;
			ShowScroller = false;
			IsActive = false;
			IsScrollable = false;
			// HighlightedCalls starts as null, not as an empty list, so readers must check for
			// null before iterating.
			HighlightedCalls = null;
			MinValidCall = 0;
			IsDoubleValid = false;
			IsReDoubleValid = false;
			ShowDoubleOnScreen = true;
		}

		/// <summary>
		/// Copies this instance.
		/// </summary>
		/// <returns></returns>
		public BBMLBiddingLadder Copy()
		{
			// The copy starts from the constructor defaults and then overwrites each field. It is
			// a new ladder but not a deep copy.
			BBMLBiddingLadder bldr = new BBMLBiddingLadder();
			// The list itself is shared. Adding or removing a highlighted call through either
			// ladder shows in both.
			if(this.HighlightedCalls != null)
				bldr.HighlightedCalls = this.HighlightedCalls;	// by reference is good enough 
			
			// A null MinCall is not carried over, so the copy keeps the default "1c".
			if(this.MinCall != null)
				bldr.MinCall = this.MinCall;
			
			// Both branches give the copy the same ShowBonus as the source, null included.
			if(this.ShowBonus != null)
				bldr.ShowBonus = this.ShowBonus; 
			else
				bldr.ShowBonus = null;
				
			bldr.NumberOfCalls = this.NumberOfCalls;
			bldr.MinValidCall = this.MinValidCall;
			bldr.ShowArrow = this.ShowArrow;
			bldr.ShowScroller = this.ShowScroller;
			bldr.IsScrollable  = this.IsScrollable;
			bldr.IsActive = this.IsActive ;
			
			bldr.IsDoubleValid = this.IsDoubleValid;
			bldr.IsReDoubleValid = this.IsReDoubleValid;
			bldr.ShowDoubleOnScreen = this.ShowDoubleOnScreen;
			return bldr;
		}
	}
}
