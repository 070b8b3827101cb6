/*
 * Entry point: turns on visual styles and GDI text rendering for controls, then runs MainForm's
 * message loop on this STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace MultiLang.Player
{
    /// <summary>
    /// MultiLang Player を起動します。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
