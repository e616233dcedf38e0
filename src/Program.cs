using System;
using System.Windows.Forms;

namespace allaVio.net
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. Each document path on the command line is
        /// opened as File > Open would.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainForm mainForm = new MainForm();
            mainForm.Shown += delegate
            {
                foreach (string filePath in args)
                {
                    mainForm.OpenDocument(filePath);
                }
            };
            Application.Run(mainForm);
        }
    }
}
