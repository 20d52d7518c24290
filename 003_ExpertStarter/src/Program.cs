/*
 * Starts the application as a single instance: if a window with the expected title already exists,
 * it is brought forward and the process exits. Otherwise it reads the base address from the first
 * line of Settings.dat beside the executable, or rewrites that file with the startup folder. It
 * copies the address into Globe and both Addr fields, then checks for a Data folder under it
 * before running the main form.
 */
using System;
using System.Windows.Forms;

namespace ExpertStarter
{
    static class Program
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern int FindWindow(String ClassName,String WindowName);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr SetForegroundWindow(int hWnd);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern IntPtr ShowWindow(int hWnd,int nCmdShow);

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // FindWindow returns zero when no top-level window has this title, so a positive
            // handle means another instance is running.
            int hWnd = FindWindow(null, "ТИК-Эксперт");
            if (hWnd > 0)
            {
                SetForegroundWindow(hWnd);
                // Command 9 restores the window if it was minimized.
                ShowWindow(hWnd, 9);
                return;
            }

            System.IO.StreamReader sr;

            // Any failure here, including a missing, unreadable or empty file, falls through to
            // writing defaults.
            try
            {
                sr = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + "\\Settings.dat");
                Globe.Address = sr.ReadLine();
                ExpertView.ViewSample.Addr = Globe.Address;
                ExpertSystem.Utils.Addr = Globe.Address;
                sr.Close();
                // An empty first line is treated like a read failure, so the catch block writes
                // defaults.
                if (string.IsNullOrEmpty(Globe.Address)) throw new System.IO.EndOfStreamException();
            }
            catch
            {
                System.IO.FileInfo fi1 = new System.IO.FileInfo(System.Windows.Forms.Application.StartupPath + "\\Settings.dat");
                if (fi1.Exists)
                {
                    MessageBox.Show("Файл с настройками не найден.\r\nПрименены настройки по умолчанию", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                System.IO.StreamWriter s = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + "\\Settings.dat");
                s.WriteLine(System.Windows.Forms.Application.StartupPath);
                s.Close();
                // The default address is the executable's own folder.
                Globe.Address = System.Windows.Forms.Application.StartupPath;
                ExpertView.ViewSample.Addr = Globe.Address;
                ExpertSystem.Utils.Addr = Globe.Address;
            }

            System.IO.DirectoryInfo d=new System.IO.DirectoryInfo(Globe.Address+"\\Data");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!d.Exists)
            {
                MessageBox.Show("Каталог с архивом не найден. Выполните настройку.","Ошибка",MessageBoxButtons.OK,MessageBoxIcon.Error);
                Form3 f3 = new Form3();
                // Only an Ignore result quits; any other result continues to the main form, even
                // if Data is still missing.
                if (f3.ShowDialog() == System.Windows.Forms.DialogResult.Ignore){
                     return; }
            }

            Application.Run(new Form1());
        }
    }
}
