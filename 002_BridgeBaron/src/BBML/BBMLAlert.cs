using System.Xml.XPath;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Alert
	/// </summary>
	public class BBMLAlert {
		private string _mtitle;
		private string _mtext;
		private string _mcancelbuttonTitle;
		private string _mOKbuttonTitle;
		private int _intTag;
		/// <summary>
		/// Typed as object, so whatever is stored is held by reference and this class never casts
		/// or inspects it.
		/// </summary>
		private object _obj;
	
		/// <summary>
		/// Gets or sets the Title of the Alert for the Title Panel.
		/// </summary>
		/// <value>
		/// The alert title.
		/// </value>
		public string Title
		{
			get { return _mtitle; }
			set { _mtitle = value; }
		}
	
		/// <summary>
		/// Gets or sets the text that will show up in the alert.
		/// </summary>
		/// <value>
		/// The text.
		/// </value>
		public string Message
		{
			get { return _mtext; }
			set { _mtext = value; }
		}
	
		/// <summary>
		/// Gets or sets the cancel button title of the alert.
		/// </summary>
		/// <value>
		/// The cancel button title.
		/// </value>
		public string CancelTitle
		{
			get { return _mcancelbuttonTitle; }
			set { _mcancelbuttonTitle = value; }
		}
	
		/// <summary>
		/// Gets or sets the ok button title of the alert.
		/// </summary>
		/// <value>
		/// The ok button title.
		/// </value>
		public string OkTitle
		{
			get { return _mOKbuttonTitle; }
			set { _mOKbuttonTitle = value; }
		}
	
		/// <summary>
		/// Gets or sets the tag of the Alert.  
		/// It is use by the Web Application to identify Alerts that are similar.
		/// </summary>
		/// <value>
		/// The tag.
		/// </value>
		public int Tag
		{
			// Tag is a plain int with no range check. The only constructor always takes it from
			// the caller.
			get { return _intTag; }
			set { _intTag = value; }
		}
	
		/// <summary>
		/// Gets or sets the radar base alert object (not currently used in the web application).
		/// </summary>
		/// <value>
		/// The object.
		/// </value>
		public object Obj
		{
			get { return _obj;}
			set { _obj = value; }
	   }

		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLAlert"/> class.
		/// </summary>
		/// <param name="t">The title.</param>
		/// <param name="mtext">The message.</param>
		/// <param name="ct">The cancel title.</param>
		/// <param name="ot">The ok title.</param>
		/// <param name="inttag">The tag.</param>
		public BBMLAlert(string t, string mtext, string ct, string ot, int inttag) { 
			// Every field except Obj is set here, so Obj stays null until someone assigns it.
			// Strings are stored exactly as passed, including null; nothing is checked or
			// defaulted.
			Title = t;
			Message = mtext;
			CancelTitle = ct;
			OkTitle = ot;
			Tag = inttag;
		}


	}
}
