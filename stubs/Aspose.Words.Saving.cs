/*
 * Stand-in for Aspose.Words.Saving: the save options that Document.Save(string, SaveOptions)
 * reads. The work itself is done in Aspose.Words.cs.
 */
namespace Aspose.Words.Saving
{
    /// <summary>Base of the options classes.</summary>
    public abstract class SaveOptions
    {
        internal abstract SaveFormat Format { get; }
    }

    /// <summary>HTML output; only ExportImagesAsBase64 changes it (images embedded as data URIs).</summary>
    public class HtmlSaveOptions : SaveOptions
    {
        public bool ExportImagesAsBase64 { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public bool ExportFontResources { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public bool PrettyFormat { get; set; }

        internal override SaveFormat Format => SaveFormat.Html;
    }

    /// <summary>One page as a Png, Jpeg or Tiff image.</summary>
    public class ImageSaveOptions : SaveOptions
    {
        private readonly SaveFormat format;

        public ImageSaveOptions(SaveFormat format)
        {
            this.format = format;
        }

        /// <summary>Dots per inch.</summary>
        public float Resolution { get; set; } = 96;

        public PageSet PageSet { get; set; } = PageSet.All;

        public TiffCompression TiffCompression { get; set; }

        internal override SaveFormat Format => format;
    }

    /// <summary>The page to render.</summary>
    public class PageSet
    {
        /// <summary>Only one image is written per save, so All renders the first page.</summary>
        public static readonly PageSet All = new PageSet(0);

        internal readonly int Index;

        /// <summary>pageIndex is zero-based.</summary>
        public PageSet(int pageIndex)
        {
            Index = pageIndex;
        }
    }

    public enum TiffCompression
    {
        None,
        Lzw
    }
}
