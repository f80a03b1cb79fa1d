using System;
using System.Windows.Forms;

namespace RTSEngine
{
    static class Program
    {
        /// <summary>
        /// Starts the game window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new RTSEngineForm());
        }
    }
}
