/*
 * Turns HTML text into a WPF FlowDocument: the HTML goes through one shared markup converter to
 * XAML, that XAML is parsed by XamlReader, and the resulting document gets zero padding, zero
 * column gap and the caller's text alignment.
 */
using System;
using System.Windows.Documents;
using System.IO;
using System.Windows.Markup;
using System.Xml;

namespace MarkupConverter
{
    public class HTMLtoXAML
    {
        /// <summary>
        /// All members are static, so this single converter instance serves every call.
        /// </summary>
        static IMarkupConverter markupConverter = new MarkupConverter();
        public static string convertHTMLToXAML(String value)
        {
            return markupConverter.ConvertHtmlToXaml(value);
        }

        public static FlowDocument FlowDocumentFromString(String xamlString, System.Windows.TextAlignment textAlignment)
        {
            StringReader sreader = null;

            // Null input is converted as an empty string, so a document is still built rather than
            // failing on null.
            if (xamlString == null)
                sreader = new StringReader(convertHTMLToXAML(""));
            else
                sreader = new StringReader(convertHTMLToXAML(xamlString));
            XmlReader xmlReader = XmlReader.Create(sreader);
            // The cast throws InvalidCastException if the root element of the converted XAML is
            // not a FlowDocument.
            FlowDocument doc = (FlowDocument)XamlReader.Load(xmlReader);
            doc.PagePadding = new System.Windows.Thickness(0.0, 0.0, 0.0, 0.0);

            doc.ColumnGap = 0.0;


            doc.TextAlignment = textAlignment;

            return doc;
        }


    }
}
