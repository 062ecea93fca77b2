/*
 * Runs the Recorder window as the application's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Recorder
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Recorder());
        }
    }
}
