/*
 * WPF application class; its constructor adds no setup of its own.
 */
using System.Windows;

namespace DocumentOprations
{
    public partial class App : Application
    {
        public App()
        {
        }
    }

}
