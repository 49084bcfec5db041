/*
 * Starts the Windows Forms message loop on an STA thread with visual styles enabled and shows the
 * main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace Norledor
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
