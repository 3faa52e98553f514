/*
 * Stand-in for the maker's licence library: the activation dialog. It stands in for the licence
 * server, which is not available, so every key is refused and nothing is stored.
 */
using System.Windows;
using System.Windows.Controls;

namespace LicenseApi
{
    /// <summary>Asks for a licence key; activation always fails.</summary>
    public class License : Window
    {
        private readonly TextBox keyBox = new TextBox { Margin = new Thickness(0, 4, 0, 8) };

        public License()
        {
            Title = "Activate licence";
            Width = 380;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var activate = new Button { Content = "Activate", Width = 90, HorizontalAlignment = HorizontalAlignment.Right };
            activate.Click += Activate_Click;
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "Licence key:" });
            panel.Children.Add(keyBox);
            panel.Children.Add(activate);
            Content = panel;
        }

        /// <summary>Refuses the key: no licence server is available.</summary>
        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(this, "The licence key could not be activated: the licence server is not available.",
                Title, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
