using System.Windows;
using System.Windows.Controls;

namespace SyntaxHighlighting
{
    /// <summary>
    /// A block of text that shows code in the syntax of a language: the calculator's screen.
    /// TextBlock is sealed in Silverlight, so this control holds one.
    /// </summary>
    public class SyntaxHighlighterTextBlock : UserControl
    {
        readonly TextBlock block = new TextBlock();

        /// <summary>
        /// Long code wraps instead of being cut off.
        /// </summary>
        public SyntaxHighlighterTextBlock()
        {
            block.TextWrapping = TextWrapping.Wrap;
            Content = block;
        }

        /// <summary>
        /// The code FormatCode was last given.
        /// </summary>
        public string SourceCode { get; private set; }

        /// <summary>
        /// What the block shows.
        /// </summary>
        public string Text
        {
            get { return block.Text; }
            set { block.Text = value; }
        }

        /// <summary>
        /// Shows code in the syntax of a language.
        /// </summary>
        public void FormatCode(string code, LanguageSyntax syntax)
        {
            // The syntax argument is ignored: the code is shown as plain text. Setting Text later
            // does not change SourceCode, so the two can differ.
            SourceCode = code;
            block.Text = code;
        }
    }
}
