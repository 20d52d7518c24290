/*
 * Accept publishes the new root to Globe, ViewSample and Utils only after the Data folder and
 * Settings.dat are both written, so a failed write leaves the old root in effect everywhere and
 * the dialog open.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ExpertStarter
{
    /// <summary>
    /// The setup dialog: the data root, whose Data folder holds the archive. OK writes the root as
    /// the first line of Settings.dat beside the exe, hands it to the parts and creates Data;
    /// Exit answers Ignore, which ends the program when it has no archive yet.
    /// </summary>
    public class Form3 : Form
    {
        public TextBox TextBoxAddress { get; } = new TextBox();

        public Form3()
        {
            Text = "Настройка";
            Width = 520;
            Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            Label label = new Label { Text = "Каталог данных:", Left = 10, Top = 14, Width = 110 };
            TextBoxAddress.SetBounds(120, 10, 290, 20);
            TextBoxAddress.Text = Globe.Address;
            Button buttonBrowse = new Button { Text = "Обзор...", Left = 415, Top = 8, Width = 80 };
            buttonBrowse.Click += (s, e) =>
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog { SelectedPath = TextBoxAddress.Text })
                {
                    // The browser opens at the typed path; cancelling it keeps the text as it was.
                    if (fbd.ShowDialog(this) == DialogResult.OK) TextBoxAddress.Text = fbd.SelectedPath;
                }
            };
            Button buttonOk = new Button { Text = "OK", Left = 300, Top = 60, Width = 90 };
            buttonOk.Click += (s, e) => Accept();
            // A button with a DialogResult closes the modal form by itself, so Exit, and Esc
            // through CancelButton, never reach Accept.
            Button buttonExit = new Button { Text = "Выход", Left = 400, Top = 60, Width = 90, DialogResult = DialogResult.Ignore };

            Controls.AddRange(new Control[] { label, TextBoxAddress, buttonBrowse, buttonOk, buttonExit });
            AcceptButton = buttonOk;
            CancelButton = buttonExit;
        }

        public void Accept()
        {
            // Trailing separators are trimmed so the appended "\Data" gets a single separator:
            // "D:\Expert\" becomes "D:\Expert" and its archive "D:\Expert\Data".
            string address = TextBoxAddress.Text.TrimEnd('\\', '/');
            try
            {
                // CreateDirectory also succeeds when Data already exists.
                Directory.CreateDirectory(address + "\\Data");
                // The writer replaces any earlier Settings.dat, so the root is its only line.
                using (StreamWriter s = new StreamWriter(Application.StartupPath + "\\Settings.dat"))
                {
                    s.WriteLine(address);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // DialogResult is still None here, so the dialog stays open for another path.
                return;
            }
            Globe.Address = address;
            ExpertView.ViewSample.Addr = Globe.Address;
            ExpertSystem.Utils.Addr = Globe.Address;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
