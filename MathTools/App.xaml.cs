/*
 * Starts the Silverlight app and shows MainPage as its root visual once startup fires.
 */
namespace MathTools
{
    using System.Windows;

    public partial class App : Application
    {
        public App()
        {
            Startup += Application_Startup;
            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RootVisual = new MainPage();
        }
    }
}
