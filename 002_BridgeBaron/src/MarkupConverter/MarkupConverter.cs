/*
 * Turns a small HTML string into FlowDocument XAML by walking it token by token with one regex.
 * Text is decoded and escaped again, a few formatting tags become Bold, Italic, Underline or Span,
 * and block tags become LineBreak. A list of open elements works as a stack, so closing tags and
 * the end of input write the XAML closers innermost first and the output stays well nested.
 */
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace MarkupConverter
{
    public interface IMarkupConverter
    {
        string ConvertHtmlToXaml(string htmlText);
    }

    /// <summary>
    /// Converts the small HTML the program shows (text, entities, b/strong, i/em, u, font and span
    /// colours, br, and p/div/tr/li as line breaks) into the XAML of a FlowDocument with one
    /// paragraph. Other tags are dropped and their text kept.
    /// </summary>
    public class MarkupConverter : IMarkupConverter
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        /// <summary>
        /// Group 1 is a closing slash, 2 the tag name, 3 the rest of the tag and 4 a run of text;
        /// comments and doctypes match the middle alternative, have no group 2 and are skipped.
        /// </summary>
        private static readonly Regex Token = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|<[^>]*>|([^<]+)", RegexOptions.Compiled);
        /// <summary>
        /// Matches both color="red" in a font tag and color:#f00 inside a style attribute.
        /// </summary>
        private static readonly Regex ColorAttribute = new Regex(@"color\s*[=:]\s*[""']?\s*([#\w]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public string ConvertHtmlToXaml(string htmlText)
        {
            var xaml = new StringBuilder("<FlowDocument xmlns=\"" + XamlNamespace + "\"><Paragraph>");
            var open = new List<KeyValuePair<string, string>>(); // html tag, xaml closing tag
            bool textWritten = false;

            foreach (Match m in Token.Matches(htmlText ?? string.Empty))
            {
                if (m.Groups[4].Success)
                {
                    // Entities become characters first, then &, < and quotes are escaped so the
                    // text stays valid XML.
                    xaml.Append(SecurityElement.Escape(WebUtility.HtmlDecode(m.Groups[4].Value)));
                    textWritten = true;
                    continue;
                }
                if (!m.Groups[2].Success) continue;
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool closing = m.Groups[1].Length > 0;

                // Block tags, opening or closing, break only after some text, so a leading p adds
                // no empty line: <p>a</p><p>b</p> gives a, LineBreak, b, LineBreak.
                if (tag == "br" || ((tag == "p" || tag == "div" || tag == "tr" || tag == "li") && textWritten))
                {
                    xaml.Append("<LineBreak/>");
                    textWritten = false;
                    continue;
                }

                string element = tag == "b" || tag == "strong" ? "Bold" : tag == "i" || tag == "em" ? "Italic" : tag == "u" ? "Underline" : tag == "font" || tag == "span" ? "Span" : null;
                if (element == null) continue;

                if (closing)
                {
                    // Closing a tag also closes everything opened inside it: in <b><i>x</b> the
                    // </b> writes </Italic></Bold>, and a later </i> finds no entry and is
                    // ignored.
                    int index = open.FindLastIndex(it => it.Key == tag);
                    if (index < 0) continue;
                    for (int i = open.Count - 1; i >= index; i--)
                        xaml.Append(open[i].Value);
                    open.RemoveRange(index, open.Count - index);
                }
                else if (!m.Groups[3].Value.TrimEnd().EndsWith("/"))
                {
                    xaml.Append('<').Append(element);
                    Match color = ColorAttribute.Match(m.Groups[3].Value);
                    // A colour that ColorConverter rejects is left out, since the XAML parser
                    // would fail on it.
                    if (element == "Span" && color.Success && IsColor(color.Groups[1].Value))
                        xaml.Append(" Foreground=\"").Append(color.Groups[1].Value).Append('"');
                    xaml.Append('>');
                    open.Add(new KeyValuePair<string, string>(tag, "</" + element + ">"));
                }
            }

            for (int i = open.Count - 1; i >= 0; i--)
                xaml.Append(open[i].Value);
            return xaml.Append("</Paragraph></FlowDocument>").ToString();
        }

        private static bool IsColor(string value)
        {
            try
            {
                ColorConverter.ConvertFromString(value);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
