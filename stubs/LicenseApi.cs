/*
 * Stand-in for the maker's licence library: builds a plain-text licence request file in the
 * user's Documents folder. The activation dialog is in LicenseApi.License.cs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LicenseApi
{
    /// <summary>One module named in a licence request.</summary>
    public class SubscriptionRequestModel
    {
        public string ModuleIndex { get; set; }
        public string ModelName { get; set; }
    }

    /// <summary>Builds licence requests for one tool.</summary>
    public class LicenseController
    {
        private readonly string toolId;
        private readonly string toolTitle;

        public LicenseController(string toolId, string toolTitle)
        {
            this.toolId = toolId;
            this.toolTitle = toolTitle;
        }

        /// <summary>
        /// Writes the request (tool, machine, user, time and modules) into Documents and returns
        /// the file's full path.
        /// </summary>
        public string GenerateCustomLicenceRequest(List<SubscriptionRequestModel> models)
        {
            DateTime now = DateTime.Now;
            var text = new StringBuilder();
            text.AppendLine("Licence request");
            text.AppendLine("Tool id: " + toolId);
            text.AppendLine("Tool title: " + toolTitle);
            text.AppendLine("Machine: " + Environment.MachineName);
            text.AppendLine("User: " + Environment.UserName);
            text.AppendLine("Date: " + now.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (SubscriptionRequestModel model in models ?? new List<SubscriptionRequestModel>())
                text.AppendLine("Module: " + model.ModuleIndex + " " + model.ModelName);

            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, $"LicenseRequest_{toolId}_{now:yyyyMMddHHmmss}.txt");
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}
