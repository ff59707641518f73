/*
 * Runs its own loop instead of Application.Run: while the form exists, it renders when RefreshMode
 * is Draw, and DoEvents processes window messages between frames.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1 {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            Form1 application = new Form1();
            application.Show();

            while (application.Created) {
                if (application.RefreshMode == RenderModes.Draw)
                    application.Render();

                Application.DoEvents();
            }
        }
    }
}
