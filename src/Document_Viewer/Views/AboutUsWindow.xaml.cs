/*
 * Shows the tool name and the program's version, with a button that closes the window.
 */
using System.Reflection;
using System.Windows;

namespace Document_Viewer.Views
{
    public partial class AboutUsWindow : Window
    {
        public AboutUsWindow()
        {
            InitializeComponent();
            ToolNameText.Text = ApplicationConfig.GetObject.GetToolObject().GetToolName();
            VersionText.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
