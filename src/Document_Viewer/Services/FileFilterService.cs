/*
 * Has no fields or methods beyond an empty parameterless constructor.
 */
using ApplicationConfig;

namespace Document_Viewer.Services
{
    class FileFilterService
    {
        public FileFilterService() { }

    }
}
