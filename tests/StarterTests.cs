/*
 * Drives the main window, Form1, through its menu, archive tree, tab control and dialogs as a user
 * would, reaching private controls and handlers by reflection through TestData. xUnit builds a new
 * instance for each test. The constructor makes a root with one unit of two samples and copies the
 * shipped rules.txt and bearings.xml into it. It then points the three static root paths there
 * before constructing the form, so the form starts on the test root. Dispose closes the form.
 * Because those paths are static, the tests rely on the assembly-wide setting that turns off
 * parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExpertStarter;
using ExpertView;
using Xunit;
using ZedGraph;

namespace ExpertTests
{
    /// <summary>
    /// The main window as Program.cs opens it, on a data root with one unit of two samples.
    /// </summary>
    public class StarterTests : IDisposable
    {
        /// <summary>
        /// This is created anew for each test and is closed in Dispose.
        /// </summary>
        private readonly Form1 form;
        private readonly string root;

        public StarterTests()
        {
            root = TestData.NewRoot();
            TestData.NewUnit(root, "unit", new DateTime(2026, 1, 2, 3, 4, 5), new DateTime(2026, 2, 3, 4, 5, 6));
            // These are the files shipped next to the Form1 assembly. The diagnosis and
            // frequency-list tests expect findings and factors from them.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "rules.txt"), Path.Combine(root, "rules.txt"));
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "bearings.xml"), Path.Combine(root, "bearings.xml"));
            // What Program.Main does with the first line of Settings.dat.
            typeof(Form1).Assembly.GetType("ExpertStarter.Globe").GetField("Address").SetValue(null, root);
            ViewSample.Addr = root;
            ExpertSystem.Utils.Addr = root;
            form = new Form1();
            // Show is followed by DoEvents so the form's load and show handlers have run before a
            // test reads its controls.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
        }

        private T Field<T>(string name)
        {
            return TestData.Field<T>(form, name);
        }

        private void Command(string text)
        {
            // Exactly one top-level menu item must carry the text. PerformClick raises its Click,
            // and DoEvents then lets queued UI work finish.
            Field<MenuStrip>("menu").Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
            Application.DoEvents();
        }

        private TreeNode UnitNode()
        {
            // The root holds one unit, so the tree has a single top-level node.
            return Field<TreeView>("treeArchive").Nodes.Cast<TreeNode>().Single();
        }

        private ViewSample OnlyView()
        {
            // Single fails the test if more than one tab is open. Each test opens at most one view
            // this way.
            TabPage page = Field<TabControlEx>("tabViews").TabPages.Cast<TabPage>().Single();
            return page.Controls.OfType<ViewSample>().Single();
        }

        private static GraphPane Pane(ViewSample view)
        {
            // Views that use this helper are expected to draw a single pane.
            return TestData.Field<ZedGraphControl>(view, "zg").MasterPane.PaneList.Single();
        }

        [Fact]
        public void Archive_ListsTheUnitAndItsSamplesByDate()
        {
            Assert.Equal("unit", UnitNode().Text);
            // Sample nodes read "Выборка от" followed by the sample's date and time, listed oldest
            // first.
            Assert.Equal(new[] { "Выборка от 02.01.2026 03:04:05", "Выборка от 03.02.2026 04:05:06" }, UnitNode().Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void OpeningASample_AddsATabWithADrawnView()
        {
            Field<TreeView>("treeArchive").SelectedNode = UnitNode().Nodes[0];
            Command("Просмотр");

            ViewSample view = OnlyView();
            Assert.False(view.TrendFlag);
            // A single sample's view is not a trend, and its one curve holds all 25,000 points of
            // the signal.
            Assert.Equal(25000, Pane(view).CurveList.Single().Points.Count);
        }

        [Fact]
        public void SignalTrend_OverTwoSamples_AddsATrendTab()
        {
            // Selecting the unit, not one of its samples, makes the trend command offer the unit's
            // samples.
            Field<TreeView>("treeArchive").SelectedNode = UnitNode();
            EventHandler answer = null;
            // The command shows InputBox modally and does not return until it closes. The answer
            // therefore runs on Application.Idle, which keeps firing inside the dialog's message
            // loop. It detaches itself the first time it finds a visible InputBox, ticks both
            // samples, and closes the dialog by setting DialogResult to OK.
            answer = (s, e) =>
            {
                InputBox inputBox = Application.OpenForms.OfType<InputBox>().FirstOrDefault(f => f.Visible);
                if (inputBox == null) return;
                Application.Idle -= answer;
                inputBox.ListNames.SetItemChecked(0, true);
                inputBox.ListNames.SetItemChecked(1, true);
                inputBox.DialogResult = DialogResult.OK;
            };
            Application.Idle += answer;
            Command("Тренд сигналов");

            ViewSample view = OnlyView();
            Assert.True(view.TrendFlag);
            // There is one curve for each ticked sample.
            Assert.Equal(2, Pane(view).CurveList.Count);
        }

        [Fact]
        public void Diagnosis_ShowsTheShippedRulesFindingsForASample()
        {
            Field<TreeView>("treeArchive").SelectedNode = UnitNode().Nodes[0];
            Command("Диагностика");

            // The first line names the sample and unit. The lines after it are findings from the
            // shipped rules.txt for the 3000-amplitude first sample.
            string[] findings = Field<TextBox>("textBoxFindings").Lines;
            Assert.Equal("Выборка от 02.01.2026 03:04:05 (unit)", findings[0]);
            Assert.Contains(findings, l => l.StartsWith("Подшипник 1: ") && l.Contains("СКЗ виброскорости"));
            Assert.Contains("Оборотная частота 50 Гц: амплитуда виброускорения 9.998 м/с2", findings);
            Assert.Contains("Подшипник 1: возможен дисбаланс ротора", findings);
        }

        [Fact]
        public void ClosingATab_RemovesTheTabUnderThePress_AndAFastViewsTemporaryUnit()
        {
            // The temporary unit and its sample, where ViewUtils.FastView_SelectAndCreateSampleFile
            // puts them: a unit named by the time, its sample named by the same time.
            string unitPath = ViewUtils.GetUniqueTmpUnitName();
            // The unit is named by GetUniqueTmpUnitName and holds one sample dated now, as a fast
            // view would create it.
            string sampleFile = TestData.NewUnit(root, unitPath, DateTime.Now)[0];
            SamplesPrototype fastView = Field<SamplesPrototype>("FastViewPrototype");
            // The form's own fast-view prototype is rebound to this unit before AddView is invoked
            // by reflection. AddView must report true.
            fastView.UpdateSampleModeParams(unitPath, sampleFile, "t01.dat", "");
            Assert.True((bool)TestData.Call(form, "AddView", fastView, null, "fast view"));
            // Opening both archive samples as well gives three tabs, with the fast view first.
            foreach (TreeNode sample in UnitNode().Nodes)
            {
                Field<TreeView>("treeArchive").SelectedNode = sample;
                Command("Просмотр");
            }
            TabControlEx tabs = Field<TabControlEx>("tabViews");
            Action closeFirstTab = () =>
            {
                // A right press and release over tab 0, followed by "Закрыть", must close the tab
                // under the press, not the selected one.
                TestData.Mouse(tabs, "OnMouseDown", MouseButtons.Right, tabs.GetTabRect(0));
                TestData.Mouse(tabs, "OnMouseUp", MouseButtons.Right, tabs.GetTabRect(0));
                tabs.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Закрыть").PerformClick();
                Application.DoEvents();
            };
            // Selecting tab 1 keeps the pressed tab 0 from also being the selected tab.
            tabs.SelectedIndex = 1;

            closeFirstTab();
            Assert.Equal(new[] { "Выборка от 02.01.2026 03:04:05", "Выборка от 03.02.2026 04:05:06" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            // Closing the fast-view tab also deletes its temporary unit folder.
            Assert.False(Directory.Exists(ViewUtils.DBPath + unitPath));

            // The shown tab, with another after it: that one is selected and shown.
            closeFirstTab();
            Assert.Equal("Выборка от 03.02.2026 04:05:06", tabs.SelectedTab.Text);
            Assert.True(tabs.SelectedTab.Visible);
        }

        [Fact]
        public void SetupDialog_Accept_WritesSettingsCreatesDataAndPointsThePartsAtTheRoot()
        {
            // This root is not created beforehand, so Accept itself must create its Data folder.
            string root = Path.Combine(Path.GetTempPath(), "expert_" + Guid.NewGuid().ToString("N"));
            // Settings.dat is written next to the running program. It is deleted once read, so it
            // does not linger after the test.
            string settings = Path.Combine(Application.StartupPath, "Settings.dat");
            using (Form3 setup = new Form3())
            {
                setup.TextBoxAddress.Text = root;
                // Accept is called directly, in place of a button click, and must set DialogResult
                // to OK.
                setup.Accept();
                Assert.Equal(DialogResult.OK, setup.DialogResult);
            }

            Assert.Equal(root, File.ReadAllLines(settings)[0]);
            File.Delete(settings);
            Assert.True(Directory.Exists(Path.Combine(root, "Data")));
            // DBPath is built with backslashes and a trailing separator.
            Assert.Equal(root + "\\Data\\", ViewSample.DBPath);
            Assert.Equal(root, ExpertSystem.Utils.Addr);
        }

        [Fact]
        public void FrequencyList_ShowsTheRunningFrequencyAndTheBearingsFromTheLibrary()
        {
            Field<TreeView>("treeArchive").SelectedNode = UnitNode().Nodes[0];
            Command("Просмотр");
            ViewSample view = OnlyView();
            ZedGraphControl zg = TestData.Field<ZedGraphControl>(view, "zg");
            // ZedGraph builds its menu where the cursor stands: over the middle of the pane.
            System.Drawing.RectangleF chart = Pane(view).Chart.Rect;
            System.Drawing.Point middle = new System.Drawing.Point((int)(chart.X + chart.Width / 2), (int)(chart.Y + chart.Height / 2));
            Cursor.Position = zg.PointToScreen(middle);
            zg.ContextMenuStrip.Show(zg, middle);
            // The item is found by Name, not text, then clicked, and the menu is closed
            // afterwards.
            zg.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "show_freqs").PerformClick();
            zg.ContextMenuStrip.Close();

            // The frequency list opens without blocking, so it is found among the open forms.
            Freqs freqs = Application.OpenForms.OfType<Freqs>().Single();
            // 50 Hz, and the factors of bearing 6205 in the shipped bearings.xml times it.
            Assert.Equal(new[] { "50", "271", "179", "118", "20" }, freqs.ListViewFreqs.Items.Cast<ListViewItem>().Take(5).Select(i => i.SubItems[1].Text));
            freqs.Close();
        }
    }
}
