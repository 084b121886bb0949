/*
 * Hosts a breadcrumb list whose selected index swaps the content area among a graphing calculator
 * page, a GraphicsPage and an FFT calculator page. Each selection creates a fresh page instance.
 */
namespace MathTools
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Resources;

    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            breadCrumbListbox.SelectionChanged += (s, e) =>
            {
                switch (breadCrumbListbox.SelectedIndex)
                {
                    case 0:
                        Contents.Content = new GraphingCalculator.MainPage();
                        break;

                    case 1:
                        Contents.Content = new GraphicsPage();
                        break;

                    case 2:
                        Contents.Content = new FFTCalculatorPage();
                        break;

                    default:
                        break;
                }
            };
            // This is set after the handler is attached, so the first page appears at startup.
            this.breadCrumbListbox.SelectedIndex = 0;            
        }
    }
}
