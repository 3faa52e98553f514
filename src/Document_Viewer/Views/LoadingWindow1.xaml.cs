/*
 * Shows a borderless spinner window whose dashed ring turns once a second without end, started
 * from the constructor; any setup error is shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Document_Viewer.Views
{
    public partial class LoadingWindow1 : Window
    {
        public LoadingWindow1()
        {
            try
            {
                InitializeComponent(); // Apply the UI design 
                                       // Start the rotation animation   
                Storyboard sb = (Storyboard)FindResource("RotateStoryboard");
                sb.Begin(this, isControllable: true);
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

}
