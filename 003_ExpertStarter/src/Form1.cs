/*
 * The main window ties together the archive tree, the tabbed views and the diagnosis text box. On
 * Load it sets the thread culture, reads the bearing library (an empty list if that fails), and
 * creates one shared save dialog and a reusable fast-view prototype. It then scans the archive
 * folder into the tree. The menu actions work from the selected tree node or a chosen file, build
 * a SamplesPrototype and hand it to AddView, which loads the data and opens a tab. Closing a tab
 * disposes it and cleans up fast-view files, and Диагностика runs the rules on the selected sample
 * and lists the findings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ExpertMath;
using ExpertView;

namespace ExpertStarter
{
    /// <summary>
    /// The main window: the archive (units under Data and their samples) on the left, a tab a
    /// view on the right, the diagnosis findings below. Its Text is the name Program.cs's
    /// FindWindow looks for.
    /// </summary>
    public class Form1 : Form
    {
        private readonly TreeView treeArchive = new TreeView();
        private readonly TabControlEx tabViews = new TabControlEx();
        private readonly TextBox textBoxFindings = new TextBox();
        private readonly MenuStrip menu = new MenuStrip();

        private List<BearingParam> BearingLib;
        private SaveFileDialog SaveFileDialogLink;
        private readonly ProgressShowWorker ProgressShowWorker = new ProgressShowWorker();
        /// <summary>
        /// This worker shows its window only when loading takes longer than 700 ms, so short loads
        /// show no window.
        /// </summary>
        private readonly ProgressShowWorker ProgressShowWorker_WithDelay = new ProgressShowWorker(700);
        /// <summary>
        /// One prototype is reused for every fast view. Each open overwrites its sample parameters,
        /// and it keeps the last initial directory between opens.
        /// </summary>
        private SamplesPrototype FastViewPrototype;

        public Form1()
        {
            Text = "ТИК-Эксперт";
            Width = 1200;
            Height = 860;
            WindowState = FormWindowState.Maximized;

            menu.Items.Add("Просмотр", null, (s, e) => OpenSample());
            menu.Items.Add("Тренд сигналов", null, (s, e) => OpenGroup(false, false));
            menu.Items.Add("Тренд спектров", null, (s, e) => OpenGroup(false, true));
            menu.Items.Add("Гистограмма", null, (s, e) => OpenGroup(true, true));
            menu.Items.Add(Localization.Resources.БыстрыйПросмотр, null, (s, e) => OpenFastView());
            menu.Items.Add("Диагностика", null, (s, e) => RunDiagnosis());
            menu.Items.Add("Сбросить настройки графиков", null, (s, e) => ActiveView()?.ResetGraphSettings());
            menu.Items.Add("Настройка", null, (s, e) =>
            {
                // The archive is rescanned only when the settings dialog closes with OK.
                using (Form3 f3 = new Form3()) if (f3.ShowDialog(this) == DialogResult.OK) LoadArchive();
            });

            treeArchive.Dock = DockStyle.Left;
            treeArchive.Width = 280;
            treeArchive.HideSelection = false;
            // Only sample nodes carry a file path in Tag, so double-clicking a unit node does
            // nothing.
            treeArchive.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag is string) OpenSample(); };

            tabViews.Dock = DockStyle.Fill;
            tabViews.IsTabsReorderAllowed = true;
            tabViews.ContextMenuStrip = new ContextMenuStrip();
            // CloseTab returns at once on a negative index.
            tabViews.ContextMenuStrip.Items.Add("Закрыть", null, (s, e) => CloseTab(tabViews.TabIndexAt_LastMouseDownCoords()));

            textBoxFindings.Dock = DockStyle.Bottom;
            textBoxFindings.Height = 110;
            textBoxFindings.Multiline = true;
            textBoxFindings.ReadOnly = true;
            textBoxFindings.ScrollBars = ScrollBars.Vertical;

            // Controls are added in reverse docking order. The menu, findings box, tree and
            // splitter take their edges first, and tabViews, added first, fills the rest.
            Controls.Add(tabViews);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(treeArchive);
            Controls.Add(textBoxFindings);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Load += (s, e) => OnLoadForm();
        }

        private void OnLoadForm()
        {
            // Done first, so the bearing load and every later step already run under ru-RU.
            CommonUtils.Set_Selected_Culture_For_CurrentThread();
            ViewUtils.SystemFontDpi = ViewUtils.GetSystemFontDpi(this);
            try
            {
                using (FileStream stream = new FileStream(Globe.Address + "\\bearings.xml", FileMode.Open))
                {
                    BearingLib = (List<BearingParam>)new XmlSerializer(typeof(List<BearingParam>)).Deserialize(stream);
                }
            }
            catch
            {
                // A missing or unreadable bearings.xml leaves an empty library instead of stopping
                // startup.
                BearingLib = new List<BearingParam>();
            }
            SaveFileDialogLink = new SaveFileDialog();
            // Built with no unit or sample yet; OpenFastView fills these in on each use.
            FastViewPrototype = new SamplesPrototype(BearingLib, SaveFileDialogLink, ProgressShowWorker, ProgressShowWorker_WithDelay, null, null, true);
            LoadArchive();
        }

        /// <summary>
        /// A unit is a folder under Data holding passport.xml; its samples are its seven-part
        /// .bin files, shown as "Выборка от dd.MM.yyyy HH:mm:ss" in time order.
        /// </summary>
        private void LoadArchive()
        {
            treeArchive.Nodes.Clear();
            DirectoryInfo data = new DirectoryInfo(ViewUtils.DBPath);
            if (!data.Exists) return;
            // Every folder at any depth is a candidate, visited in path order. Only folders
            // holding passport.xml become units, shown as flat top-level nodes named by their path
            // relative to Data. For example, Data\Plant\Pump1 becomes "Plant\Pump1", and later
            // code appends that text straight to DBPath.
            foreach (DirectoryInfo unit in data.GetDirectories("*", SearchOption.AllDirectories).OrderBy(d => d.FullName))
            {
                if (!File.Exists(Path.Combine(unit.FullName, "passport.xml"))) continue;
                TreeNode unitNode = treeArchive.Nodes.Add(unit.FullName.Substring(data.FullName.Length).TrimStart('\\', '/'));
                // Only .bin files whose name splits into exactly seven parts on '_' are listed.
                // The sort key puts year, month and day before the time parts, so names laid out
                // as dd_MM_yyyy_HH_mm_ss_fff with zero-padded parts sort by time.
                foreach (var sample in unit.GetFiles("*.bin")
                    .Select(f => new { File = f.FullName, Parts = Path.GetFileNameWithoutExtension(f.Name).Split('_') })
                    .Where(x => x.Parts.Length == 7)
                    .OrderBy(x => x.Parts[2] + x.Parts[1] + x.Parts[0] + x.Parts[3] + x.Parts[4] + x.Parts[5] + x.Parts[6]))
                {
                    string[] p = sample.Parts;
                    // Part 6, the milliseconds, is left out of the label.
                    string name = Localization.Resources.Выборка + " от " + p[0] + "." + p[1] + "." + p[2] + " " + p[3] + ":" + p[4] + ":" + p[5];
                    unitNode.Nodes.Add(new TreeNode(name) { Tag = sample.File });
                }
            }
        }

        /// <summary>
        /// For a sample node this returns its unit node (the parent), and a unit node is returned
        /// as is. The result is null when nothing is selected.
        /// </summary>
        private TreeNode SelectedUnitNode()
        {
            TreeNode node = treeArchive.SelectedNode;
            return node?.Parent ?? node;
        }

        private ViewSample ActiveView()
        {
            // Null when no tab is open or the selected tab holds no ViewSample.
            return tabViews.SelectedTab?.Controls.OfType<ViewSample>().FirstOrDefault();
        }

        private void OpenSample()
        {
            TreeNode node = treeArchive.SelectedNode;
            if (!(node?.Tag is string)) return;
            // The parent's text is the unit path relative to Data.
            SamplesPrototype prototype = new SamplesPrototype(BearingLib, SaveFileDialogLink, ProgressShowWorker, ProgressShowWorker_WithDelay, node.Parent.Text, (string)node.Tag, false);
            AddView(prototype, null, node.Text);
        }

        private void OpenGroup(bool isGisto, bool spectrumFlag)
        {
            TreeNode unitNode = SelectedUnitNode();
            // A unit with at least one sample is needed.
            if (unitNode == null || unitNode.Nodes.Count == 0) return;
            Passport passport;
            try
            {
                // The unit text has no leading separator, so it is appended to DBPath directly.
                passport = CommonUtils.loadPassport_FromAbsPath(ViewUtils.DBPath + unitNode.Text);
            }
            catch
            {
                MessageBox.Show(Localization.Resources.ОшибкаЗагрузкиПаспорта, Localization.Resources.Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Names and file paths are taken in the same tree order, so dialog index i refers to
            // file i.
            InputBoxParams_WithFiles ibp = new InputBoxParams_WithFiles(
                unitNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(), unitNode.Nodes.Cast<TreeNode>().Select(n => (string)n.Tag).ToArray(),
                passport.bearing, false, unitPath: unitNode.Text);
            string[] names, files;
            using (InputBox inputBox = new InputBox(ibp))
            {
                // Cancel or an empty tick set opens nothing.
                if (inputBox.ShowDialog(this) != DialogResult.OK || inputBox.SelectedIndexes.Length == 0) return;
                // Writes the new selection back into ibp, which the new view keeps, and returns
                // the chosen names and files.
                ibp.UpdateSel_AndGetSelectedFiles(inputBox.SelectedIndexes, inputBox.SelectedPoint, inputBox.SelectedDirection, out names, out files);
            }
            SamplesPrototype prototype = new SamplesPrototype(BearingLib, SaveFileDialogLink, ProgressShowWorker, ProgressShowWorker_WithDelay, unitNode.Text, isGisto, spectrumFlag);
            prototype.UpdateTrendGistoModeParams(names, files, ibp.SelectedPoint, ibp.SelectedDirection);
            AddView(prototype, ibp, (isGisto ? "Гистограмма" : spectrumFlag ? Localization.Resources.ТрендСпектров : Localization.Resources.ТрендСигналов) + " (" + unitNode.Text + ")");
        }

        private void OpenFastView()
        {
            string unitPath, sampleFilePath, originalFileName;
            string initialDirectory = FastViewPrototype.SampleFastView_InitialDirectory;
            // initialDirectory goes in as the folder last used and comes back updated for the next
            // call. On false nothing is opened.
            if (!ViewUtils.FastView_SelectAndCreateSampleFile(ProgressShowWorker_WithDelay, this, out unitPath, out sampleFilePath, out originalFileName, ref initialDirectory)) return;
            FastViewPrototype.UpdateSampleModeParams(unitPath, sampleFilePath, originalFileName, initialDirectory);
            // When the load fails, no tab will ever close over this fast view, so its unit and
            // sample files are cleaned up here.
            if (!AddView(FastViewPrototype, null, Localization.Resources.БыстрыйПросмотр + ": " + originalFileName)) ViewUtils.FastView_Cleanup(unitPath, sampleFilePath);
        }

        /// <summary>
        /// Loads the prototype into a new tab whose view starts from the active tab's last
        /// settings; false when the load failed (ViewUtils has told the user why).
        /// </summary>
        private bool AddView(SamplesPrototype prototype, InputBoxParams_WithFiles ibp, string title)
        {
            SamplesProcessedData data = ViewUtils.LoadSamples_UsingProgressWorker(prototype, this);
            if (data == null) return false;

            // The new view starts from the settings of the tab selected before it is added, or
            // from none when no tab is open.
            ViewSampleSettings settings = (tabViews.SelectedTab?.Tag as ViewSampleData)?.LastChangedGraphSettings;
            ViewSampleData viewData = new ViewSampleData(prototype, data, prototype.ProgressShowWorker, ibp, settings);
            ViewSample view = new ViewSample { Dock = DockStyle.Fill };
            // Each settings change is stored on the tab's data, so a tab opened later while this
            // one is selected starts from them.
            view.GraphSettingsChangedEvent += v => viewData.LastChangedGraphSettings = v.GetGraphSettings();
            TabPage page = new TabPage(title) { Tag = viewData };
            // The page goes into the tab control first: under Mono a view added before keeps its
            // "Данные" button hidden behind the graph.
            tabViews.TabPages.Add(page);
            page.Controls.Add(view);
            tabViews.SelectedTab = page;
            view.View(data, prototype.ProgressShowWorker, settings);
            view.InitOnShown();
            return true;
        }

        private void CloseTab(int index)
        {
            // A negative index closes nothing.
            if (index < 0) return;
            TabPage page = tabViews.TabPages[index];
            // The data is read before the page is disposed, because it is needed for the fast-view
            // cleanup below.
            SamplesProcessedData data = ((ViewSampleData)page.Tag).SamplesProcessedData;
            tabViews.TabPages.Remove(page);
            // Mono leaves the page that moves into the selected index hidden; .NET already shows it.
            tabViews.SelectedTab?.Show();
            page.Dispose();
            if (data.IsSampleFastView) ViewUtils.FastView_Cleanup(data.UnitPath, data.SampleFilePath);
        }

        private void RunDiagnosis()
        {
            TreeNode node = treeArchive.SelectedNode;
            if (!(node?.Tag is string)) return;
            // The unit node's text is relative to DBPath, as in LoadArchive.
            string unitDir = ViewUtils.DBPath + node.Parent.Text;
            string res;
            try
            {
                // Any exception in the try block is reported as the passport-load message,
                // including exceptions from makeCalc, loadRules and doRules.
                MathLib lib = new MathLib { bp = BearingLib, passport = CommonUtils.loadPassport_FromAbsPath(unitDir) };
                // Each step runs only when the one before it succeeded. res ends as the first
                // error message, or as the rules' output when all succeed.
                if (!lib.makeCalc((string)node.Tag, unitDir + "\\passport.xml")) res = Localization.Resources.ОшибкаЗагрузкиВыборки + node.Text;
                else if (!Diagnose.loadRules(ExpertSystem.Utils.Addr + "\\")) res = "Не удалось прочитать правила: " + ExpertSystem.Utils.Addr + "\\rules.txt";
                else if (!Diagnose.doRules(lib, out res)) res = "Ошибка в правилах диагностики:\r\n" + res;
            }
            catch
            {
                res = Localization.Resources.ОшибкаЗагрузкиПаспорта;
            }
            // The first line names the sample and its unit. res is split on '\n' and trailing '\r'
            // is trimmed, so CRLF and LF line ends both give clean lines.
            textBoxFindings.Lines = new[] { node.Text + " (" + node.Parent.Text + ")" }.Concat(res.Split('\n').Select(l => l.TrimEnd('\r'))).ToArray();
        }
    }
}
