/*
 * Shows a hint inside a WPF text box by putting DefaultText into Text itself, drawn in
 * WatermarkColor and italics, whenever the box is empty. The hint is added when the template is
 * applied and when focus leaves an empty box, and removed when focus returns. The hint counts as
 * showing whenever Text equals DefaultText ordinally, so typed text equal to DefaultText is
 * treated as the hint.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace WatermarkedTextBoxControl
{
    public class WatermarkedTextBox : TextBox
    {
        #region DependencyProperties

        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(WatermarkedTextBox), new PropertyMetadata("Set Default Text..."));
        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        public static readonly DependencyProperty WatermarkColorProperty = DependencyProperty.Register("WatermarkColor",typeof(Color),typeof(WatermarkedTextBox),new PropertyMetadata(Colors.Gray,new PropertyChangedCallback(OnWatermarkColorPropertyChanged)));
        public Color WatermarkColor
        {
            get { return (Color)GetValue(WatermarkColorProperty); }
            set{SetValue(WatermarkColorProperty, value);} 
        }

        /// <summary>
        /// Recolors only while the hint is showing, so a new watermark color never overwrites the
        /// color of typed text.
        /// </summary>
        private static void OnWatermarkColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WatermarkedTextBox txt = d as WatermarkedTextBox;
            if (String.Equals(txt.Text, txt.DefaultText, StringComparison.Ordinal))
                txt.Foreground = new SolidColorBrush((Color)e.NewValue);
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// The empty delegate lets the text-changed handler raise this event without subscribers
        /// and without a null check.
        /// </summary>
        public event EventHandler WatermarkedTextChanged = delegate { };
        #endregion

        public WatermarkedTextBox()
        {
            this.TextChanged += new TextChangedEventHandler(OnWatermarkedTextBoxTextChanged);
        }
        public override void OnApplyTemplate()
        {
            if (String.IsNullOrEmpty(this.Text))
            {
                this.Foreground = new SolidColorBrush(WatermarkColor);
                this.FontStyle = FontStyles.Italic;
                this.Text = DefaultText;
            }
            base.OnApplyTemplate();
        }
        /// <summary>
        /// Putting DefaultText into Text raises no WatermarkedTextChanged, but clearing it on focus
        /// does, with Text empty.
        /// </summary>
        void OnWatermarkedTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!String.Equals(this.Text, DefaultText, StringComparison.Ordinal))
            {
                WatermarkedTextChanged(this, e);
            }

        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (String.Equals(this.Text, DefaultText, StringComparison.Ordinal))
            {
                // ClearValue, rather than fixed values, returns foreground and font style to
                // whatever style or inherited value applies.
                this.ClearValue(ForegroundProperty);
                this.ClearValue(FontStyleProperty);
                this.Text = String.Empty;
            }
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Only an empty box gets the hint back; whitespace counts as text and is kept.
            if (String.IsNullOrEmpty(this.Text))
            {
                this.Foreground = new SolidColorBrush(WatermarkColor);
                this.FontStyle = FontStyles.Italic;
                this.Text = this.DefaultText;
            }
            base.OnLostFocus(e);
        }
    }
}
