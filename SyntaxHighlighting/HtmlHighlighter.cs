/*
 * Colours HTML in two ways: ParseHtmlTokens reads a markup fragment as XML and splits it into
 * styled text runs, and CreateTokens supplies regex rules for entities, quoted strings and tag
 * names. ParseHtmlTokens keeps bold and italic as two flags flipped by matching tags and asks
 * GetDecorationBrush for each run's brush; CreateTokens may reset the shared SyntaxColors values
 * before building brushes from them.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using SyntaxHighlighting;

internal sealed class HtmlHighlighter : DisposableResource
{
    public HtmlHighlighter() { }

    /// <summary>
    /// Italic and Bold share one colour; None and any other value give black. Each call builds a
    /// new brush.
    /// </summary>
    public static System.Windows.Media.Brush GetDecorationBrush(HtmlTextDecoration type)
    {
        switch (type)
        {
            case HtmlTextDecoration.Italic:
            case HtmlTextDecoration.Bold:
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#460374"));
            case HtmlTextDecoration.None:
            default:
                return new SolidColorBrush(Colors.Black);
        }
    }

    public static IEnumerable<SyntaxTextRange> ParseHtmlTokens(string text)
    {
        Collection<SyntaxTextRange> ranges = new Collection<SyntaxTextRange>();
        // The <rt> root lets bare text or several top-level tags parse as one XML document, and
        // "rt" toggles nothing. The input must still be well-formed XML: an unclosed tag or an
        // entity XML does not predefine, such as &nbsp;, makes Read throw.
        using (StringReader tempReader = new StringReader("<rt>" + text + "</rt>"))
        {
            bool boldMode = false;
            bool italicMode = false;

            using (System.Xml.XmlReader xml = System.Xml.XmlReader.Create(tempReader))
            {
                while (xml.Read())
                {
                    string currentElement = xml.Name.ToLower();

                    switch (xml.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                        case System.Xml.XmlNodeType.EndElement:
                            switch (currentElement)
                            {
                                case "b":
                                case "bold":
                                case "strong":
                                    // Start and end tags both flip the flag, so "a<b>c</b>" gives
                                    // "a" plain and "c" bold; lowercasing the name also catches
                                    // <B>.
                                    boldMode = !boldMode;
                                    break;
                                case "i":
                                    italicMode = !italicMode;
                                    break;
                            }
                            break;
                        case System.Xml.XmlNodeType.Text:
                            // Bold wins the brush when both flags are set, though both flags still
                            // go into the range.
                            System.Windows.Media.Brush brush = GetDecorationBrush(boldMode ? HtmlTextDecoration.Bold : italicMode ? HtmlTextDecoration.Italic : HtmlTextDecoration.None);
                            ranges.Add(new SyntaxTextRange(xml.Value, brush, boldMode, italicMode));
                            break;
                        case System.Xml.XmlNodeType.Whitespace:
                            // Whitespace-only text between tags becomes one black "\r" run,
                            // however much whitespace it held.
                            ranges.Add(new SyntaxTextRange("\r", GetDecorationBrush(HtmlTextDecoration.None)));
                            break;
                        case System.Xml.XmlNodeType.Attribute:
                        case System.Xml.XmlNodeType.SignificantWhitespace:
                            break;
                    }
                }
            }
        }
        return ranges;
    }

    protected override Collection<SyntaxHighlightRules> CreateTokens(Collection<SyntaxHighlightRules> Collection, bool resetColors = true)
    {
        if (resetColors)
        {
            SyntaxColors.CommentColor = "#FF008000";
            SyntaxColors.KeywordColor = "#FF0600FF";
            SyntaxColors.StringColor = "#FFFF0400";
            SyntaxColors.IdentifierColor = "#FF0600FF";
            SyntaxColors.UnknownColor = "#FF0600FF";
        }

        string _keywords = @"(&nbsp;|&quot;|&apos;|&lt;|&gt;)";
        Collection.Add(new SyntaxHighlightRules(_keywords, "", new SolidColorBrush((Color)ColorConverter.ConvertFromString(SyntaxColors.KeywordColor))));
        string _strings = "(\".*?\"|\'.*?\')";
        Collection.Add(new SyntaxHighlightRules(_strings, "", new SolidColorBrush((Color)ColorConverter.ConvertFromString(SyntaxColors.StringColor))));
        // Takes the text after "<" up to ">" or whitespace, so <div class="x"> colours "div" and
        // </p> colours "/p"; the quoted "x" falls to the string rule.
        string _elements = @"((?<=<)[^>\s]*)|((?<=</)[^>\s]*)+";
        Collection.Add(new SyntaxHighlightRules(_elements, "", new SolidColorBrush((Color)ColorConverter.ConvertFromString(SyntaxColors.IdentifierColor))));
        return base.CreateTokens(Collection, true);
    }

    protected override void SetDescription(string HighlightedText)
    {
        // Sends a fixed text to the base, whatever text was passed in.
        base.SetDescription("for example");
    }
}
