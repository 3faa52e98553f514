/*
 * Handles the header menu and the Buy Now button: each click opens a window, launches a configured
 * link in the shell, or builds a licence request. Links, the tool name and the tool index come
 * from ApplicationConfig.GetObject.GetToolObject(), while the licence controller gets its id and
 * title from CommanConstants. Every handler catches all exceptions and discards them, so a failing
 * action leaves no visible trace.
 */
using ApplicationConfig;
using LicenseApi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Document_Viewer.Views
{
    /// <summary>
    /// Interaction logic for ConverterHeader.xaml
    /// </summary>
    public partial class ConverterHeader : UserControl
    {
        public ConverterHeader()
        {
            InitializeComponent();
        }
        private void AboutUs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Show is non-modal, so each click opens another About window next to the main
                // one.
                AboutUsWindow about = new AboutUsWindow();
                about.Show();
            }
            catch
            {
            }
        }
        private void BuyNow_Click(object sender, MouseButtonEventArgs e)
        {
            // Bound to the Border's MouseLeftButtonDown, since a Border raises no Click event;
            // UseShellExecute must be true so the link is handed to the default handler rather
            // than started as an executable.
            try
            {
                // Handle buy queries
                Process.Start(new ProcessStartInfo
                {
                    FileName = ApplicationConfig.GetObject.GetToolObject().GetBuyLink(),
                    UseShellExecute = true
                });
            }
            catch
            {
            }
        }
        private void ContactUs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = ApplicationConfig.GetObject.GetToolObject().GetContactLinks(),
                    UseShellExecute = true
                });
            }
            catch
            {
            }
        }
        private void GenrateLicence_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The request carries one entry describing this tool, built from its configured
                // index and name.
                List<SubscriptionRequestModel> modellist = new List<SubscriptionRequestModel>();
                SubscriptionRequestModel model = new SubscriptionRequestModel();
                model.ModuleIndex = ApplicationConfig.GetObject.GetToolObject().GetToolIndex();
                model.ModelName = ApplicationConfig.GetObject.GetToolObject().GetToolName();
                modellist.Add(model);
                LicenseController controller = new LicenseController(DocumentOprations.Models.CommanConstants.ToolId, DocumentOprations.Models.CommanConstants.ToolName);
                // Returns the path of the saved request file, which the message below reports to
                // the user.
                string ouput = controller.GenerateCustomLicenceRequest(modellist);
                var message = "Your file has been saved successfully.\n\nSaved to:\n" + ouput;
                MessageBox.Show(message, ApplicationConfig.GetObject.GetToolObject().GetToolName(), MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
            catch (Exception)
            {

            }
        }
        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                License activateLic = new License();
                // ShowDialog blocks this handler until the activation window closes.
                activateLic.ShowDialog();
            }
            catch
            {
            }
        }
    }
}
