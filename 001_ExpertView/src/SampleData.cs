/*
 * Shows a read-only grid of string data laid out one column per series, with a button that saves
 * the table as CSV. The grid works in virtual mode: each cell is read from the data array when the
 * grid asks for it, and at most MaxRows rows are exposed. Save passes the whole array, so the file
 * can hold more rows than the grid shows. Saving runs synchronously on the UI thread, with the
 * progress worker's window shown around it.
 */
using System;
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// The table behind the "Данные" button: one column a series (data[series, index]), at most
    /// MaxRows rows shown; Save writes all of it as CSV through the dialog it is handed.
    /// </summary>
    public class SampleData : Form
    {
        public const int MaxRows = 25000;

        private readonly SaveFileDialog SaveFileDialogLink;
        private readonly ProgressShowWorker ProgressShowWorker;
        private readonly string[] RowNames;
        private readonly string[,] Data;

        public DataGridView Grid { get; } = new DataGridView();

        public SampleData(SaveFileDialog saveFileDialog, ProgressShowWorker progressShowWorker, string title, string[] rowNames, string[,] data)
        {
            SaveFileDialogLink = saveFileDialog;
            ProgressShowWorker = progressShowWorker;
            RowNames = rowNames;
            Data = data;

            Text = title;
            Width = 800;
            Height = 600;

            Grid.Dock = DockStyle.Fill;
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.VirtualMode = true;
            foreach (string name in rowNames) Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = name, Width = 120 });
            // The row count is the series length capped at MaxRows, so a series of 30000 points
            // gives 25000 rows. The data must have at least rowNames.Length series, because column
            // c reads Data[c, row].
            Grid.RowCount = Math.Min(data.GetLength(1), MaxRows);
            Grid.CellValueNeeded += (s, e) => e.Value = Data[e.ColumnIndex, e.RowIndex];
            ViewUtils.CorrectGridColumnsWidths_DependsOnSystemFontDpi(Grid);

            Button buttonSave = new Button { Text = "Сохранить", Dock = DockStyle.Bottom };
            buttonSave.Click += (s, e) => Save();

            Controls.Add(Grid);
            Controls.Add(buttonSave);
        }

        public void Save()
        {
            SaveFileDialogLink.Filter = "CSV (*.csv)|*.csv";
            SaveFileDialogLink.DefaultExt = "csv";
            // A cancelled save dialog writes nothing and shows no progress window.
            if (SaveFileDialogLink.ShowDialog(this) != DialogResult.OK) return;

            ProgressShowWorker.Log = Properties.Resources.Данные;
            ProgressShowWorker.RunAsync(this);
            try
            {
                ViewUtils.SaveDataTableAsCsv(RowNames, Data, SaveFileDialogLink.FileName);
            }
            catch (Exception ex)
            {
                // The progress window is closed before the message box, so the top-most window
                // does not stay over the error.
                ProgressShowWorker.Cancel_AndWaitSync(crossThread: true);
                MessageBox.Show(ex.Message, Localization.Resources.Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ProgressShowWorker.Cancel_AndWaitSync(crossThread: true);
        }
    }
}
