using System.Collections.Generic;
using System.Xml.XPath;

using BridgeBaron.Models;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Models a lesson that contains practice and quiz models.  (experimental)
	/// </summary>
	internal class BBMLLesson
	{
		private string _description;
		private string _name;
		private string _bundle;
		private string _style;
		/// <summary>
		/// The practice object is held as given; this class never copies or inspects it.
		/// </summary>
		private BBMLPractice _bbmlPracticeDeals;
		/// <summary>
		/// Quizzes and topics are untyped lists, so their items are held as object and whoever
		/// reads them must cast them.
		/// </summary>
		private List<object> _bbmlQuizzes;
		private List<object> _bbmlTopics;
		private bool _customLink;
		private bool _nosub;
		private string _target;

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description
		{
			get { return _description;}
			set { _description = value;}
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
		/// Gets or sets the bundle.
		/// </summary>
		/// <value>
		/// The bundle.
		/// </value>
		public string Bundle
		{
			get { return _bundle; }
			set { _bundle = value; }
		}
		
		/// <summary>
		/// Gets or sets the BBML practice dealss.
		/// </summary>
		/// <value>
		/// The BBML practice deals.
		/// </value>
		public BBMLPractice BbmlPracticeDeals
		{
			get { return _bbmlPracticeDeals; }
			set { _bbmlPracticeDeals = value; }
		}
		
		/// <summary>
		/// Gets or sets the BBML quizzes.
		/// </summary>
		/// <value>
		/// The BBML quizzes.
		/// </value>
		public List<object> BbmlQuizzes
		{
			get { return _bbmlQuizzes; }
			set { _bbmlQuizzes = value; }
		}
		
		/// <summary>
		/// Gets or sets the BBML topics.
		/// </summary>
		/// <value>
		/// The BBML topics.
		/// </value>
		public List<object> BbmlTopics
		{
			get { return _bbmlTopics; }
			set { _bbmlTopics = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether [custom link].
		/// </summary>
		/// <value>
		///   <c>true</c> if [custom link]; otherwise, <c>false</c>.
		/// </value>
		public bool CustomLink
		{
			get { return _customLink; }
			set { _customLink = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BBMLLesson"/> is nosub.
		/// </summary>
		/// <value>
		///   <c>true</c> if nosub; otherwise, <c>false</c>.
		/// </value>
		public bool Nosub
		{
			get { return _nosub; }
			set { _nosub = value; }
		}
		
		/// <summary>
		/// Gets or sets the target.
		/// </summary>
		/// <value>
		/// The target.
		/// </value>
		public string Target
		{
			get { return _target; }
			set { _target = value; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLLesson"/> class.
		/// </summary>
		public BBMLLesson ()
		{ 
			// Name, Bundle and Target are not set here and start null. The quiz and topic lists
			// also start null rather than empty, so callers must create them before adding items.
			BbmlPracticeDeals = null;
			BbmlQuizzes = null;
			BbmlTopics = null;
			CustomLink = false;
			Description = null;
			Nosub = false;
		}
	}
}
