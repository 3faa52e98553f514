/*
 * Pairs a target file extension with descriptive text for it.
 */
namespace Document_Viewer.ViewModels
{
    public class ConversionRule
    {
        public string TargetExtension { get; set; }
        public string Description { get; set; }
    }
}
