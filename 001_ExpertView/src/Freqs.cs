/*
 * Builds a fixed-size window with a two-column list that pairs each given frequency with its
 * label, titled with the unit name and point direction.
 */
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// The frequency list of the graph's context menu: the running frequency and the six
    /// frequencies derived from it, as showFreqs fills them; -1 means not found.
    /// </summary>
    public class Freqs : Form
    {
        public ListView ListViewFreqs { get; } = new ListView();

        public Freqs(double[] freqs, string unitName, string pointDirection)
        {
            // The label order must match the order of freqs, because row i shows names[i] beside
            // freqs[i]. So freqs may hold at most seven values.
            string[] names = new string[]
            {
                Properties.Resources.ОборотнаяГц,
                Properties.Resources.BPFIВнутренняяОбоймаГц,
                Properties.Resources.BPFOВнешняяОбоймаГц,
                Properties.Resources.BSFТелаКаченияГц,
                Properties.Resources.FTFСепараторГц,
                Properties.Resources.ЛопаточнаяГц,
                Properties.Resources.ЭлектромагнитнаяГц
            };

            Text = Properties.Resources.СписокЧастот + " - " + unitName + ", " + pointDirection;
            Width = 420;
            Height = 230;
            ListViewFreqs.Dock = DockStyle.Fill;
            ListViewFreqs.View = View.Details;
            ListViewFreqs.FullRowSelect = true;
            ListViewFreqs.Columns.Add(Properties.Resources.Гармоника, 260);
            ListViewFreqs.Columns.Add(Properties.Resources.Частота, 120);
            for (int i = 0; i < freqs.Length; i++)
            {
                // A negative value prints as "-". Other values round to at most two decimals and
                // drop trailing zeros, so 50.0 shows as "50" and 12.345 as "12.35", with the
                // current culture's decimal separator.
                ListViewFreqs.Items.Add(new ListViewItem(new string[] { names[i], freqs[i] < 0 ? "-" : freqs[i].ToString("0.##") }));
            }
            ViewUtils.CorrectGridColumnsWidths_DependsOnSystemFontDpi(ListViewFreqs);
            Controls.Add(ListViewFreqs);
        }
    }
}
