/*
 * Hands out the tool object: the tool's name and index come from CommanConstants, the buy and
 * contact links from the appSettings keys BuyLink and ContactLink in App.config.
 */
using System.Configuration;
using DocumentOprations.Models;

namespace ApplicationConfig
{
    public static class GetObject
    {
        private static readonly ToolObject Tool = new ToolObject();

        public static ToolObject GetToolObject()
        {
            return Tool;
        }
    }

    public class ToolObject
    {
        public string GetToolName()
        {
            return CommanConstants.ToolName;
        }

        public string GetToolIndex()
        {
            return CommanConstants.ToolId;
        }

        public string GetBuyLink()
        {
            return ConfigurationManager.AppSettings["BuyLink"];
        }

        public string GetContactLinks()
        {
            return ConfigurationManager.AppSettings["ContactLink"];
        }
    }
}
