/*
 * Implements INavigationService with a single entry point for the converter screen.
 */
namespace Document_Viewer.ViewModels
{
    public class NavigationService : Interface.INavigationService
    {
        public void ShowConverter()
        {
            new DocumentOprations.Views.MainWindow().Show();
        }
    }
}
