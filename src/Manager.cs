/*
 * Static holder of the main window's frame, set in MainWindow's constructor.
 */
using System.Windows.Controls;

namespace LanteLor
{
    public static class Manager
    {
        public static Frame MainFrame { get; set; }
    }
}
