/*
 * Turns a fixed keyword list plus comment and string patterns into coloured regex rules handed to
 * the DisposableResource base; PlainHighlighter adds nothing of its own.
 * KeywordHighlighter.CreateTokens may first reset the shared SyntaxColors values, then appends
 * keyword, comment and string rules, in that order, to the caller's collection and passes it to
 * the base.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Text;
using SyntaxHighlighting;

internal sealed class PlainHighlighter : DisposableResource
{
    public PlainHighlighter() { }
}

internal sealed class KeywordHighlighter : DisposableResource
{
    /// <summary>
    /// Entries go into the pattern unescaped, so they must stay plain words; repeats such as
    /// "const" or "struct" just add duplicate alternatives.
    /// </summary>
    public string[] Keywords = { "const", "operator", "return", "new", "val", "while", "switch", "match",
        "with", "uint", "if", "for", "enum", "do", "default", "case", "true", "false", "yield", "char",
        "using", "namespace", "class", "struct", "static", "interface", "union", "int", "double", "float",
        "single", "string", "var", "virtual", "sealed", "public", "private", "protected", "partial",
        "override", "default", "extern", "unsafe", "abstract", "operator", "out", "ref", "internal",
        "break", "continue", "error", "escape", "warning", "defined", "ifdef", "ifndef", "import", "line",
        "pragma", "region", "endif", "sizeof", "struct", "typedef", "void", "volatile", "this", "const",
        "constructor", "goto", "foreach", "define", "try", "catch", "throw", "static_cast", "null",
        "stackalloc", "where", "utf8", "dynamic", "byte" };

    public KeywordHighlighter() { }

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

        StringBuilder _keys = new StringBuilder();
        // The lookarounds skip a keyword that touches a word character or one of `~@$%, or that is
        // followed by a quote, so "@class" stays uncoloured.
        _keys.Append(@"(?<![\w`~@$%])(\b");
        for (int i = 0; i < Keywords.Length; i++)
        {
            _keys.Append(Keywords[i] + @"\b|\b");
        }
        // Each loop pass leaves an open "\b" alternative, so the last keyword is appended again to
        // close it: {"if","do"} gives (\bif\b|\bdo\b|\bdo\b) inside the lookarounds. An empty
        // array throws here.
        _keys.Append(Keywords[Keywords.Length - 1]);
        _keys.Append(@"\b)(?![\w""'~@$%])");
        // Uses a fixed colour, not SyntaxColors.KeywordColor, so resetting that value leaves
        // keywords unchanged.
        Collection.Add(new SyntaxHighlightRules(_keys.ToString(), "", new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF0600FF"))));
        string _comments = @"(//.*?$|/\*.*?\*/)";
        Collection.Add(new SyntaxHighlightRules(_comments, "", new SolidColorBrush((Color)ColorConverter.ConvertFromString(SyntaxColors.CommentColor))));
        string _strings = "(\".*?\"|\'.*?\')";
        Collection.Add(new SyntaxHighlightRules(_strings, "", new SolidColorBrush((Color)ColorConverter.ConvertFromString(SyntaxColors.StringColor))));
        return base.CreateTokens(Collection, true);
    }

    protected override void SetDescription(string HighlightedText)
    {
        base.SetDescription("RootName");
    }
}
