using System;
using System.Xml.XPath;

using BridgeBaron.Models;

namespace BridgeBaron.Models
{
	/// <summary>
	/// Call
	/// </summary>
	public class BBMLCall
	{
		private string _name;
		private string _bgcolor;
		private string _message;
		private string _convention;
		private int _doubling;
		private bool _allertable;
		/// <summary>
		/// Only this field has an initializer. The parameterless constructor leaves the other
		/// fields null, 0 or false.
		/// </summary>
		private bool _htmlFormated = false;

		/// <summary>
		/// Gets or sets the name of the call.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the color that the call will be highlighted in the ladder (not used in the web application).
		/// </summary>
		/// <value>The bgcolor.</value>
		public string Bgcolor
		{
			get { return _bgcolor; }
			set { _bgcolor = value; }
		}

		/// <summary>
		/// Gets or sets the tutor message to be shown when the call is locked in.
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		/// <summary>
		/// Gets or sets the convention card topic for this call.
		/// </summary>
		/// <value>The convention.</value>
		public string Convention
		{
			get { return _convention; }
			set { _convention = value; }
		}

		/// <summary>
		/// Gets or sets an int that tells if this call is double, reDouble or neither.  0 = neither, 1 = double, 2 = reDouble.
		/// </summary>
		/// <value>The doubling.</value>
		public int Doubling
		{
			// Nothing here limits Doubling to 0, 1 or 2; any int is stored.
			get { return _doubling; }
			set { _doubling = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [allertable].  
		/// To create an alert the call must have either 1) this must be set to true,
		/// 2) the send advance alert function must be called in the Web App
		/// </summary>
		/// <value>The allertable.</value>
		public bool Allertable
		{
			get { return _allertable; }
			set { _allertable = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the call has been modified to be true html.  
		/// Ex: also a suit has been put in color.
		/// </summary>
		/// <value>The html formated.</value>
		public bool HtmlFormated
		{
			get { return _htmlFormated; }
			set { _htmlFormated = value; }
		}

		/// <summary>
		/// Gets the XML delaration that represents this Call.
		/// </summary>
		/// <returns></returns>
		public string GetXML( )
		{
			// Only the name goes into the fragment; colour, message, convention, doubling and
			// alert state are left out. The name is inserted as stored, so the name "1h" gives a
			// fragment that starts with <call name='1h' />.
			return String.Format("<call name='{0}' />\\n", _name ) ;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLCall"/> class.
		/// </summary>
		public BBMLCall() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLCall"/> class.
		/// From values
		/// </summary>
		/// <param name="n">The name.</param>
		/// <param name="c">The color.</param>
		public BBMLCall(string n, string c)
		{
			// Doubling is not set here, so a call built this way starts as neither double nor
			// redouble (0).
			_name = n;
			_bgcolor = c;
			_message = null;
			_convention = null;
			_allertable = false;
			_htmlFormated = false;
		}

		/// <summary>
		/// Makes a copy of this instance.
		/// </summary>
		/// <returns></returns>
		public BBMLCall Copy()
		{
			// Every field is copied. All fields are strings, ints or bools, and strings are
			// immutable, so the copy shares no mutable state with the source.
			BBMLCall call = new BBMLCall();
			if(this.Name != null)
				call.Name = this.Name;
			else
				call.Name = null;
			
			if(this.Bgcolor != null)
				call.Bgcolor = this.Bgcolor;
			else
				call.Bgcolor = null;
			
			if(this.Message != null)
				call.Message = this.Message;
			else
				call.Message = null;
			
			if(this.Convention != null)
				call.Convention = this.Convention;
			else
				call.Convention = null;
			
			call.Doubling = this.Doubling;
			call.Allertable = this.Allertable;
			call.HtmlFormated = this.HtmlFormated;
			return call;
		}

	}
}
