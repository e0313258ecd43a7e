/*
 * Starts Windows Forms on an STA thread and runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace voxMod_Fm
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ApplicationConfiguration.Initialize();
            Application.Run(new MainForm());
        }
    }
}
