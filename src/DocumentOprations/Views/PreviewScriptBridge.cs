/*
 * Wraps a MainWindow reference in a class whose public members COM clients can see.
 */
using System.Text.Json;
using System.Runtime.InteropServices;

namespace DocumentOprations.Views
{
 [ComVisible(true)]
    public class PreviewScriptBridge
    {
        private readonly MainWindow _owner;

        public PreviewScriptBridge(MainWindow owner) => _owner = owner;
    }
 
}
