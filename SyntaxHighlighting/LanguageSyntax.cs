namespace SyntaxHighlighting
{
    /// <summary>
    /// The languages SyntaxHighlighterTextBlock formats code in.
    /// </summary>
    public enum LanguageSyntax
    {
        /// <summary>
        /// The only value. FormatCode ignores which value it is given.
        /// </summary>
        GraphingCalculator,
    }
}
