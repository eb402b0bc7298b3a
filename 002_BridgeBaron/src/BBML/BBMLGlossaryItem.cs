using System.Xml.XPath;

namespace BridgeBaron.BBML
{
	/// <summary>
	/// Glossay Item
	/// </summary>
	internal class BBMLGlossaryItem
	{
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set;}
		
		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set;}
		
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set;}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BBMLGlossaryItem"/> class.
		/// </summary>
		public BBMLGlossaryItem ()
		{ }
	}
}
