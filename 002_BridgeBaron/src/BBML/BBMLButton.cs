using System.Xml.XPath;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Button
	/// </summary>
	public class BBMLButton
	{
		private string _title;
		private bool _highlighted;
		private string _actionTarget;

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BBMLButton"/> is highlighted.
		/// </summary>
		/// <value>
		///   <c>true</c> if highlighted; otherwise, <c>false</c>.
		/// </value>
		public bool Highlighted
		{
			get { return _highlighted; }
			set { _highlighted = value; }
		}

		/// <summary>
		/// Gets or sets the action target.  This is used is the f-doc engine.
		/// </summary>
		/// <value>The action target.</value>
		public string ActionTarget
		{
			get { return _actionTarget; }
			set { _actionTarget = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLButton"/> class.
		/// </summary>
		public BBMLButton()
		{
			// A new button is highlighted, titled "Quiz" and has no action target. Callers that
			// want any other button must overwrite the fields they need.
			_title = "Quiz";
			_highlighted = true;
			_actionTarget = null;
		}
	}
}
