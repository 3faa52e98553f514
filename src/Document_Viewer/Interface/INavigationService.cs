/*
 * The navigation entry points that NavigationService offers.
 */
namespace Document_Viewer.Interface
{
    public interface INavigationService
    {
        void ShowConverter();
    }
}
