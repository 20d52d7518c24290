/*
 * Tests ExpertView's loading and drawing. ViewUtils loads the samples a SamplesPrototype names
 * into SamplesProcessedData, and a ViewSample on a plain Form draws that data with a
 * ViewSampleSettings. The file also covers reference-spectrum saving, harmonic markers, settings
 * round-trips, TabControlEx tab reordering, ListViewMultiselectController,
 * InputBoxParams_WithFiles selection, and CSV export. Each test builds a fresh two-sample archive
 * with NewArchive, which also points the static ViewSample.Addr at it. Show keeps the order load,
 * View, InitOnShown, then DoEvents, and each test closes the form it opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExpertMath;
using ExpertView;
using Xunit;
using ZedGraph;

namespace ExpertTests
{
    public class ViewTests
    {
        /// <summary>
        /// Sample file names and captions come from these dates; for example, First shows as
        /// "02.01.2026 03:04:05".
        /// </summary>
        private static readonly DateTime First = new DateTime(2026, 1, 2, 3, 4, 5);
        private static readonly DateTime Second = new DateTime(2026, 2, 3, 4, 5, 6);

        /// <summary>
        /// The archive root is also written to the static ViewSample.Addr, so the tests only work
        /// run one at a time.
        /// </summary>
        private static string NewArchive(out string[] files)
        {
            string root = TestData.NewRoot();
            files = TestData.NewUnit(root, "unit", First, Second);
            ViewSample.Addr = root;
            return root;
        }

        private static SamplesPrototype SinglePrototype(string file)
        {
            // This prototype is for one sample, with a bearing library that holds the passport's
            // mark "6205". The second ProgressShowWorker is built with 500.
            return new SamplesPrototype(new List<BearingParam> { new BearingParam { name = "6205", BPFI = 5.4, BPFO = 3.6, BSF = 2.4, FTF = 0.4 } },
                new SaveFileDialog(), new ProgressShowWorker(), new ProgressShowWorker(500), "unit", file, false);
        }

        private static SamplesPrototype GroupPrototype(string[] files, bool spectrum)
        {
            // A group over the given files, for the vertical direction of TestData.Point. Names
            // are "Выборка от" plus each file name. With spectrum true, the trend is drawn over
            // frequency.
            SamplesPrototype prototype = new SamplesPrototype(new List<BearingParam>(), new SaveFileDialog(), new ProgressShowWorker(), new ProgressShowWorker(500), "unit", false, spectrum);
            prototype.UpdateTrendGistoModeParams(files.Select(f => "Выборка от " + Path.GetFileNameWithoutExtension(f)).ToArray(), files, TestData.Point, MathLib.Direction.VERTICAL);
            return prototype;
        }

        private static ViewSampleSettings Settings(int mode, params int[] channels)
        {
            // Only the mode and the ticked channel indexes change between tests. The other values
            // are the same fixed set every time.
            return new ViewSampleSettings
            {
                CheckedChannelsIndexes = channels, Mode = mode, Unit = 0, Detector = 1, Limit = 2, Signal = 0, Period = 2, From = 0,
                ScaleX = true, ScaleY = true, UserHarmonics = new List<Harmonic>(), CheckedHarmonicsIndexes = new int[0]
            };
        }

        private static ViewSample Show(SamplesPrototype prototype, ViewSampleSettings settings, out Form form)
        {
            // The form is shown before loading, and is passed to the loader here, where the
            // loading tests pass null.
            form = new Form { Width = 1024, Height = 768 };
            ViewSample view = new ViewSample { Dock = DockStyle.Fill };
            form.Controls.Add(view);
            form.Show();
            SamplesProcessedData data = ViewUtils.LoadSamples_UsingProgressWorker_WithExceptions(prototype, form);
            view.View(data, prototype.ProgressShowWorker, settings);
            // InitOnShown follows View, and DoEvents lets the drawing finish before the panes are
            // read.
            view.InitOnShown();
            Application.DoEvents();
            return view;
        }

        [Fact]
        public void LoadSamples_SingleSample_GivesChannelsCaptionAndRate()
        {
            string[] files;
            NewArchive(out files);

            SamplesProcessedData data = ViewUtils.LoadSamples_UsingProgressWorker_WithExceptions(SinglePrototype(files[0]), null);

            // Channel items are the point name followed by the direction word, vertical first, one
            // for each present direction.
            Assert.Equal(new List<string> { TestData.Point + ", вертикальный", TestData.Point + ", горизонтальный" }, data.ChannelsItemsNames);
            // The caption is the resource text, the sample's date and time, and the unit name in
            // brackets.
            Assert.Equal(ExpertView.Properties.Resources.ВыборкаОт + " 02.01.2026 03:04:05 (unit)", data.GroupBoxSampleText);
            Assert.Equal(25000, data.SamplingFreq);
            Assert.Equal("Насос", data.Passport.name);
        }

        [Fact]
        public void LoadSamples_Group_FillsTrendArrays_AndFailsWhenASampleLacksTheChannel()
        {
            string[] files;
            string root = NewArchive(out files);

            SamplesProcessedData data = ViewUtils.LoadSamples_UsingProgressWorker_WithExceptions(GroupPrototype(files, false), null);
            // The trend arrays hold one entry for each sample in the group, and none of them may
            // be empty.
            Assert.Equal(2, data.Accel.Length);
            Assert.All(data.Accel.Concat(data.Sp).Concat(data.PSp), a => Assert.NotEmpty(a));
            // Index 0 is the vertical channel of the chosen point.
            Assert.Equal(0, data.SelectedPointDirection_ChannelIndex);

            // Rewriting the second sample under another point name leaves the group without the
            // requested channel. Loading must then fail with the resource message.
            MathLib.Sample other = TestData.NewSample(50, 3000);
            other.channel[0].name = "Подшипник 2";
            CommonUtils.saveSample(other, files[1]);
            Exception ex = Assert.ThrowsAny<Exception>(() => ViewUtils.LoadSamples_UsingProgressWorker_WithExceptions(GroupPrototype(files, false), null));
            Assert.Equal(ExpertView.Properties.Resources.НекоторыеВыборкиНеСодержатДанныхДляУказанныхТочкиИНаправленияИлиЧастотыВыборокНеСовпадают, ex.Message);
        }

        [Fact]
        public void LoadSamples_FailsWithThePassportMessage_WhenTheUnitHasNoPassport()
        {
            string[] files;
            string root = NewArchive(out files);
            // Without passport.xml, loading fails with the localized passport-error text.
            File.Delete(Path.Combine(root, "Data", "unit", "passport.xml"));
            Exception ex = Assert.ThrowsAny<Exception>(() => ViewUtils.LoadSamples_UsingProgressWorker_WithExceptions(SinglePrototype(files[0]), null));
            Assert.Equal(Localization.Resources.ОшибкаЗагрузкиПаспорта, ex.Message);
        }

        [Fact]
        public void View_DrawsAPaneWithACurveForEachTickedChannel_InEveryMode()
        {
            string[] files;
            NewArchive(out files);
            // Each of modes 0 to 5 with channels 0 and 1 must give two panes, each holding one
            // curve with more than one point.
            for (int mode = 0; mode < 6; mode++)
            {
                Form form;
                ViewSample view = Show(SinglePrototype(files[0]), Settings(mode, 0, 1), out form);
                ZedGraphControl zg = TestData.Field<ZedGraphControl>(view, "zg");
                Assert.Equal(2, zg.MasterPane.PaneList.Count);
                Assert.All(zg.MasterPane.PaneList, p => Assert.True(p.CurveList.Count == 1 && p.CurveList[0].Points.Count > 1, "mode " + mode));
                form.Close();
            }
        }

        [Fact]
        public void ReferenceSpectrum_IsBuiltInMode5_AndAClickSavesItInTheUnit()
        {
            string[] files;
            string root = NewArchive(out files);
            Form form;
            ViewSample view = Show(SinglePrototype(files[0]), Settings(5, 0), out form);
            ZedGraphControl zg = TestData.Field<ZedGraphControl>(view, "zg");
            GraphPane pane = zg.MasterPane.PaneList[0];
            // In mode 5, the reference spectrum for channel 0 has 54 (27 × 2) entries and is drawn
            // with LineObj lines.
            Assert.Equal(27 * 2, view.StandartSpectrum[0].Count);
            Assert.Contains(pane.GraphObjList, o => o is LineObj);

            // The point x = 100 at the middle of the Y range is turned into pixels. The click
            // handler is then invoked by reflection at that pixel.
            System.Drawing.PointF pt = pane.GeneralTransform(100, (pane.YAxis.Scale.Min + pane.YAxis.Scale.Max) / 2, CoordType.AxisXYScale);
            TestData.Call(view, "zg_MouseClick", zg, new MouseEventArgs(MouseButtons.Left, 1, (int)pt.X, (int)pt.Y, 0));

            // The click writes standart.spk into the unit folder, and reading it back gives the
            // same 54 entries.
            string spk = Path.Combine(root, "Data", "unit", "standart.spk");
            Assert.True(File.Exists(spk));
            Assert.Equal(27 * 2, CommonUtils.loadStandart(spk)[0].Count);
            form.Close();
        }

        [Fact]
        public void TickedHarmonic_DrawsItsMarkerLines()
        {
            string[] files;
            NewArchive(out files);
            ViewSampleSettings settings = Settings(1, 0);
            settings.CheckedHarmonicsIndexes = new[] { 8 };   // Оборотная: the running frequency
            // With no stored scale, the view takes its own range, the 0..1000 Hz that the marker
            // count below depends on.
            settings.SelectedGraphScale = null;
            Form form;
            ViewSample view = Show(SinglePrototype(files[0]), settings, out form);
            GraphPane pane = TestData.Field<ZedGraphControl>(view, "zg").MasterPane.PaneList[0];
            // A 0..1000 Hz view of a 50 Hz step spans 20 steps: markers at 50, 100, ... 1000.
            List<double> markers = pane.GraphObjList.OfType<LineObj>().Where(l => l.Line.Style == System.Drawing.Drawing2D.DashStyle.Dash).Select(l => l.Location.X).ToList();
            Assert.Equal(Enumerable.Range(1, 20).Select(i => 50.0 * i), markers);
            form.Close();
        }

        [Fact]
        public void GraphSettings_HandedToANewView_RestoreModeAndUserHarmonics()
        {
            string[] files;
            NewArchive(out files);
            Form form;
            ViewSample view = Show(SinglePrototype(files[0]), Settings(1, 1), out form);
            // Setting the value and invoking the Add button's click handler by reflection adds a
            // 120 Hz user harmonic.
            TestData.Field<NumericUpDown>(view, "numericUpDownHarmonics").Value = 120;
            TestData.Call(view, "buttonAddHarmonics_Click", null, EventArgs.Empty);
            // These are the settings of the first view, fed into a second view on a new form.
            ViewSampleSettings saved = view.GetGraphSettings();
            form.Close();

            ViewSample restored = Show(SinglePrototype(files[0]), saved, out form);
            Assert.Equal(1, TestData.Field<ComboBox>(restored, "comboBoxMode").SelectedIndex);
            Assert.Equal(new[] { 1 }, TestData.Field<ListView>(restored, "listViewChannels").CheckedIndices.Cast<int>());
            ListView harm = TestData.Field<ListView>(restored, "listViewHarm");
            // There are 10 built-in harmonics plus the added user harmonic at index 10, which
            // comes back ticked.
            Assert.Equal(11, harm.Items.Count);
            Assert.True(harm.Items[10].Checked);
            Assert.Equal(120, restored.GetGraphSettings().UserHarmonics.Single().Freq);
            form.Close();
        }

        [Fact]
        public void TrendView_DrawsOneCurveASampleInOnePane()
        {
            string[] files;
            NewArchive(out files);
            Form form;
            // Passing null settings lets a group view choose its own.
            ViewSample view = Show(GroupPrototype(files, true), null, out form);
            GraphPane pane = TestData.Field<ZedGraphControl>(view, "zg").MasterPane.PaneList.Single();
            Assert.True(view.TrendFlag);
            Assert.Equal(2, pane.CurveList.Count);
            Assert.Equal(Localization.Resources.ЧастотаГц, pane.XAxis.Title.Text);
            form.Close();
        }

        [Fact]
        public void TabControlEx_DraggingATabOntoItsNeighbour_TradesTheTwoPages()
        {
            Form form = new Form { Width = 600, Height = 300 };
            // Dragging only reorders tabs when IsTabsReorderAllowed is set.
            TabControlEx tabs = new TabControlEx { Dock = DockStyle.Fill, IsTabsReorderAllowed = true };
            TabPage[] pages = { new TabPage("page 0"), new TabPage("page 1"), new TabPage("page 2") };
            tabs.TabPages.AddRange(pages);
            form.Controls.Add(tabs);
            form.Show();
            int reordered = 0;
            tabs.TabsReordered += () => reordered++;

            // A press on tab 0, a move over tab 1 and a release there swap the two pages. The
            // dragged page stays selected, and TabsReordered fires once.
            TestData.Mouse(tabs, "OnMouseDown", MouseButtons.Left, tabs.GetTabRect(0));
            TestData.Mouse(tabs, "OnMouseMove", MouseButtons.Left, tabs.GetTabRect(1));
            TestData.Mouse(tabs, "OnMouseUp", MouseButtons.Left, tabs.GetTabRect(1));

            Assert.Equal(new[] { pages[1], pages[0], pages[2] }, tabs.TabPages.Cast<TabPage>());
            Assert.Same(pages[0], tabs.SelectedTab);
            Assert.Equal(1, reordered);
            form.Close();
        }

        [Fact]
        public void MultiselectController_TicksAllSelectedItemsAtOnce_AndStaysSilentBeforeShownOrWhenOff()
        {
            Form form = new Form();
            ListView list = new ListView { CheckBoxes = true };
            form.Controls.Add(list);
            form.Show();
            list.Items.AddRange(new[] { new ListViewItem("a"), new ListViewItem("b"), new ListViewItem("c") });
            // The controller is attached after the items exist. Until InitOnShown runs, ticking an
            // item raises nothing.
            ListViewMultiselectController ctrl = new ListViewMultiselectController(list);
            int raised = 0;
            ctrl.ItemsCheckChangedEvent += (s, e) => raised++;

            list.Items[2].Checked = true;
            Assert.Equal(0, raised);

            ctrl.InitOnShown();
            // With items 0 and 1 selected, ticking item 0 also ticks item 1, and the event is
            // raised once for the pair.
            list.Items[0].Selected = true;
            list.Items[1].Selected = true;
            list.Items[0].Checked = true;
            Assert.True(list.Items[1].Checked);
            Assert.Equal(1, raised);

            // After the handler is switched off with false, ticking raises no event.
            ctrl.Set_ItemCheckHandler_Right(false);
            list.Items[2].Checked = false;
            Assert.Equal(1, raised);
            form.Close();
        }

        [Fact]
        public void InputBoxParamsWithFiles_SelectsAndAppends()
        {
            InputBoxParams_WithFiles ibp = new InputBoxParams_WithFiles(new[] { "a", "b", "c" }, new[] { "a.bin", "b.bin", "c.bin" }, new List<Bearing>(), false);
            string[] names, files;
            // The output follows the order of the indexes given (2, 0), not list order.
            ibp.UpdateSel_AndGetSelectedFiles(new[] { 2, 0 }, TestData.Point, MathLib.Direction.AXIAL, out names, out files);
            Assert.Equal(new[] { "c", "a" }, names);
            Assert.Equal(new[] { "c.bin", "a.bin" }, files);

            // The other list has "y" selected. Appending adds it at index 3, labelled with the
            // last folder of the path, then " / ", then the name.
            InputBoxParams_WithFiles other = new InputBoxParams_WithFiles(new[] { "x", "y" }, new[] { "x.bin", "y.bin" }, new List<Bearing>(), true, new[] { 1 });
            ibp.AppendSelectedNamesFiles_From(other, Path.Combine("Data", "unit2"), ibp.SelectedIndexes);
            Assert.Equal(new[] { 2, 0, 3 }, ibp.SelectedIndexes);
            Assert.Equal("unit2 / y", ibp.Names[3]);
            Assert.Equal("y.bin", ibp.Files[3]);
        }

        [Fact]
        public void SampleData_SavesTheTableAsCsvOneColumnASeries()
        {
            string path = Path.Combine(TestData.NewRoot(), "export.csv");
            // Each first index is one series, and each second index is one row. The grid shows the
            // three rows.
            string[,] data = { { "0", "1", "2" }, { "0,5", "1,5", "2,5" } };
            SampleData form = new SampleData(new SaveFileDialog { FileName = path }, new ProgressShowWorker(), "title", new[] { "Частота, Гц", "канал\nспектр" }, data);
            Assert.Equal(3, form.Grid.RowCount);
            form.Dispose();

            ViewUtils.SaveDataTableAsCsv(new[] { "Частота, Гц", "канал\nспектр" }, data, path);
            // Columns are separated by ';' and values are written as given, with comma decimals.
            // The header holding a newline is quoted, so ReadAllLines splits it into two lines.
            Assert.Equal(new[] { "Частота, Гц;\"канал", "спектр\"", "0;0,5", "1;1,5", "2;2,5" }, File.ReadAllLines(path));
        }
    }
}
