/*
 * Fixed tool and module identifiers and names; both ids and both names are equal.
 */
namespace DocumentOprations.Models
{
    public static class CommanConstants
    {
        public const string ToolId = "31";
        public const string ToolName = "Solrevo Document Viewer";
        public const string ModuleId = "31";
        public const string ModuleName = "Solrevo Document Viewer";
    }
}
