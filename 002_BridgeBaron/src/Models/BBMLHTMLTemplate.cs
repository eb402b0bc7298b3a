using System;
using System.Collections.Generic;
using System.Xml.XPath;

using BridgeBaron.BBML;

namespace BridgeBaron.Models
{
	/// <summary>
	/// Models a template
	/// </summary>
	internal class BBMLHTMLTemplate
	{
		private string _htmlvalue;
		private string _name;
		
		private Dictionary< string, BBMLVariable> _vars;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLHTMLTemplate"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		public BBMLHTMLTemplate( string value)
		{
			// The constructor argument becomes Name, not HtmlText. HtmlText stays null until it is
			// set, and StringWithVarialbles reads it as soon as any variable has Text or CssClass.
			Name =value;
			Vars = new Dictionary<string, BBMLVariable> {};
		}
		
		/// <summary>
		/// Gets or sets the html text.
		/// </summary>
		/// <value>
		/// The html text.
		/// </value>
		public string HtmlText
		{
			get { return _htmlvalue; }
			set { _htmlvalue = value; }
		}
		
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
			
		/// <summary>
		/// Gets or sets the vars.
		/// </summary>
		/// <value>
		/// The vars.
		/// </value>
		public Dictionary< string, BBMLVariable> Vars
		{
			get { return _vars; }
			set { _vars = value; }
		}
		
		/// <summary>
		/// Change all the text and css elements in the HTML template..
		/// </summary>
		/// <returns></returns>
		public string StringWithVarialbles()
		 {
		 	// Returns null, not HtmlText, when Vars is empty or no variable has Text or CssClass.
		 	// The first substitution starts from HtmlText, and later ones build on that result.
		 	string validString = null;
		 	
		 	foreach(KeyValuePair< string, BBMLVariable> item in Vars)
		 	{
		 		BBMLVariable bbmlVar = item.Value;
		 		 
		 		//add text
		 		if ( bbmlVar.Text != null && validString != null )
		 			validString = validString.Replace( String.Format("_{0}@_", bbmlVar.Name) , bbmlVar.Text );
		 		else if ( bbmlVar.Text != null )
		 			validString = HtmlText.Replace(String.Format("_{0}@_", bbmlVar.Name), bbmlVar.Text );
		 		//add css
		 		if ( bbmlVar.CssClass != null && validString != null )
		 			validString = validString.Replace(String.Format("${0}@$", bbmlVar.Name) , bbmlVar.CssClass );
		 		else if ( bbmlVar.CssClass != null )
		 			validString = HtmlText.Replace(String.Format("${0}@$", bbmlVar.Name),bbmlVar.CssClass );
		 	}
		 	
		 	return validString;
	
		 }

	} 
}
