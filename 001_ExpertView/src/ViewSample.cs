using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ExpertMath;
using ZedGraph;

namespace ExpertView
{
    /// <summary>
    /// The ProgId literal is repeated in RegisterClass, which looks the type up by it, so both must
    /// stay identical. With ClassInterfaceType.None no class interface is generated, so COM clients
    /// see only the implemented interfaces; UserControlEvents is the COM event source.
    /// </summary>
    [ProgId("ExpertView.ViewSample"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(UserControlEvents)), ComVisible(true)]
    public class ViewSample : UserControl, ICOMCallable, IDataShowingControlViewable
    {
        private const string CrashHarmType = "Crash";

        public bool TrendFlag { get; private set; }  // Оно объявлено здесь, а не в IDataShowingControlViewable, так как свойства интерфейсов недоступны по COM ("This interface is not a COM-visible interface.")
        /// <summary>
        /// True when the trend shows spectra instead of time signals. DrawTrend calls DrawSpectrum
        /// or DrawData according to it, the trend title picks its resource string by it, and
        /// AcceptInitialGraphSettings sets the mode box to index 1 or 0 from it.
        /// </summary>
        public bool Trend_SpectrumFlag { get; private set; }

        /// <summary>
        /// Static, so every instance shares it. The standard spectrum file is read, deleted and
        /// written at DBPath + UnitPath + "\\standart.spk", so DBPath is expected to end with a
        /// separator, as Addr makes it.
        /// </summary>
        public static string DBPath { get; set; }
        public static string StaticDataPath { get; set; }

        /// <summary>
        /// The data root: the archive is its Data folder, and both DBPath and ViewUtils.DBPath end
        /// with the separator.
        /// </summary>
        public static string Addr
        {
            set { DBPath = ViewUtils.DBPath = value + "\\Data\\"; }
        }

        /// <summary>
        /// Raised through OnGraphSettingsChangedEvent after any change that GetGraphSettings
        /// reports (channels, combo boxes, check boxes, harmonics, zoom), and again at the end of
        /// AcceptInitialGraphSettings; the handler receives this control.
        /// </summary>
        public event Action<ViewSample> GraphSettingsChangedEvent;

        /// <summary>
        /// True from construction until the end of the first View call. While it is true, View
        /// takes the checked channels from InitialGraphSettings and runs
        /// AcceptInitialGraphSettings; later calls keep whatever the user has set.
        /// </summary>
        private bool FirstRun;
        /// <summary>
        /// The settings that AcceptInitialGraphSettings pushes into the controls: the object given
        /// to View, defaults from GetDefaultGraphSettings when none is given, or defaults again
        /// after ResetGraphSettings.
        /// </summary>
        private ViewSampleSettings InitialGraphSettings;

        private List<BearingParam> BearingLib;
        private Passport Passport;
        private SaveFileDialog SaveFileDialogLink;

        /// <summary>
        /// Channel and harmonic colours, paired by index with the text colours in foregrounds. Both
        /// arrays hold eight entries and are read with index % Length, so list item 8 gets the same
        /// colours as item 0.
        /// </summary>
        private Color[] colors = new Color[] { Color.Red, Color.Green, Color.DarkViolet, Color.Gold, Color.DodgerBlue, Color.DarkOrange, Color.Magenta, Color.Chocolate };
        private Color[] foregrounds = new Color[] { Color.White, Color.White, Color.White, Color.Black, Color.Black, Color.White, Color.Black, Color.White };

        /// <summary>
        /// One GraphObjList of red line segments per channel, indexed by channel number (the pane
        /// Tag). It is loaded from the unit's standart.spk file in View, built by makeStandart, or
        /// edited in place by zg_MouseClick.
        /// </summary>
        public List<GraphObjList> StandartSpectrum;
        /// <summary>
        /// True when StandartSpectrum came from the file or was edited by a click. While it is
        /// true, DrawGraph does not rebuild the spectrum on signal or unit changes, and the context
        /// menu enables resetting it.
        /// </summary>
        private bool IsUsingCustomStandartSpectrum;
        /// <summary>
        /// Signal and unit combo indexes that the current generated StandartSpectrum was built for.
        /// View sets both to -1 when no file loads, so the first draw in standard mode always
        /// differs from them and triggers makeStandart.
        /// </summary>
        private int StandartSpectrumDrawnForSignal;
        private int StandartSpectrumDrawnForUnit;
        private string Point;
        private MathLib.Direction Direction;
        private int SamplingFreq;
        /// <summary>
        /// Channel index used as the Tag of the single trend pane. Harmonic and standard overlays
        /// in trend mode therefore read SampleData.channels and StandartSpectrum at this index.
        /// </summary>
        private int SelectedPointDirection_ChannelIndex;
        public MathLib.CalculatedSampleData SampleData;
        /// <summary>
        /// Per-channel arrays indexed like the listViewChannels items and read only by DrawTrend.
        /// It picks one of the three signal arrays or one of the three spectrum arrays by
        /// comboBoxSignal; DrawGraph reads SampleData.channels instead.
        /// </summary>
        public double[][] Accel;
        public double[][] SAccel;
        public double[][] PAccel;
        public double[][] Sp;
        public double[][] SSp;
        public double[][] PSp;
        private string SampleFilePath;
        private string UnitPath;
        private string GroupBoxSampleText;
        /// <summary>
        /// In fast view the fixed harmonics are removed, user harmonics are not restored and any
        /// saved zoom is ignored. Titles carry the original file name instead of the rotation
        /// frequency, and the frequency-list menu entry is disabled.
        /// </summary>
        private bool IsSampleFastView;
        private string SampleFastView_OriginalFileName;

        private Color TrendColor = Color.Blue;

        /// <summary>
        /// Null means each draw sizes the axes from the data or the limit box; otherwise its X/Y
        /// range is applied to every pane. It is set from the first pane on zoom or scroll, cleared
        /// by mode, limit and scale-reset changes, and saved in the settings.
        /// </summary>
        private AxisScales SelectedGraphScale;

        /// <summary>
        /// The fixed harmonics come first and user-added ones follow from position FixedHarmsCount.
        /// Positions here match the listViewHarm items one to one; every add, edit and remove
        /// method keeps this by changing both lists together.
        /// </summary>
        private List<Harmonic> AllHarmonics;
        /// <summary>
        /// Number of leading harmonics that the edit and remove methods refuse to touch. It is ten
        /// after construction and zero after fast view clears the list.
        /// </summary>
        private int FixedHarmsCount;
        private ListViewMultiselectController ListViewChannels_MultiselectCtrl;
        private ListViewMultiselectController ListViewHarm_MultiselectCtrl;

        /// <summary>
        /// Each DrawSpectrum or DrawData call adds an entry, and DrawGraph and DrawTrend clear the
        /// list first, so it holds the arrays of the latest redraw. Each entry pairs a
        /// "descr\nname" label with the raw array as it was before unit conversion.
        /// </summary>
        private List<Tuple<string, double[]>> DataForExport;
        /// <summary>
        /// Records which kind of array the last draw call exported; button1_Click uses it to label
        /// the first export row as bin index or as time.
        /// </summary>
        private bool DataForExport_SpectrumFlag;
        /// <summary>
        /// Chart title from the last DrawParam call; the export dialog takes its title from here.
        /// </summary>
        private string Title;
        /// <summary>
        /// The worker from the last View call, kept only for the export dialog.
        /// </summary>
        private ProgressShowWorker ProgressShowWorker;
        /// <summary>
        /// Index of the curve point under the crosshair. Int32.MinValue means the next
        /// DrawGraphTargetLinesAndInfo call must find the point from the mouse position rather than
        /// stepping by index.
        /// </summary>
        private int LastTargetPointIndex = 0;

        public ViewSample()
        {
            // Runs before InitializeComponent, which fills the control texts from the resource
            // classes.
            CommonUtils.Set_Selected_Culture_For_CurrentThread();
            InitializeComponent();

            FirstRun = true;
            // Ten fixed harmonics, each with the type code that MathLib.getFreq receives when
            // drawing; their list items are added below in the same order.
            AllHarmonics = new List<Harmonic>()
            {
                new Harmonic(Properties.Resources.BPFIВнутрОбойма, "PV"),
                new Harmonic(Properties.Resources.BPFOНарОбойма, "PN"),
                new Harmonic(Properties.Resources.BSFТелаКачения, "PK"),
                new Harmonic(Properties.Resources.FTFСепаратор, "PS"),
                new Harmonic(Localization.Resources.Скольжения, "S"),
                new Harmonic(Properties.Resources.Масляная, "M"),
                new Harmonic(Properties.Resources.Зубчатая, "Z"),
                new Harmonic(Properties.Resources.Лопаточная, "L"),
                new Harmonic(Properties.Resources.Оборотная, "O"),
                new Harmonic(Properties.Resources.Электромагн, "E")
            };
            FixedHarmsCount = AllHarmonics.Count;

            ViewUtils.SetDoubleBuffered(listViewChannels);
            ViewUtils.SetDoubleBuffered(listViewHarm);

            ListViewChannels_MultiselectCtrl = new ListViewMultiselectController(listViewChannels);
            ListViewChannels_MultiselectCtrl.ItemsCheckChangedEvent += ListViewChannels_MultiselectCtrl_ItemsCheckChangedEvent;

            ListViewHarm_MultiselectCtrl = new ListViewMultiselectController(listViewHarm);
            ListViewHarm_MultiselectCtrl.ItemsCheckChangedEvent += ListViewHarm_MultiselectCtrl_ItemsCheckChangedEvent;

            // The false/true pair of Set_ItemCheckHandler_Right calls brackets each place where
            // code adds, removes or checks list items; the same pattern recurs for both lists
            // throughout the control.
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
            foreach (Harmonic harm in AllHarmonics)
                listViewHarm.Items.Add(harm.Text);
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);

            // On larger system fonts the harmonic column widens in proportion. If SystemFontDpi is
            // 1.25 times DefaultFontDpi, the 124-pixel column becomes 124 × 1.25 + 2 = 157.
            if (ViewUtils.SystemFontDpi > ViewUtils.DefaultFontDpi)
            {
                listViewHarm.Columns[0].Width = (int)(listViewHarm.Columns[0].Width * (double)ViewUtils.SystemFontDpi / ViewUtils.DefaultFontDpi) + 2;
                numericUpDownHarmonics.Margin = new Padding(4, 6, 4, 3);
            }

            this.DataForExport = new List<Tuple<string, double[]>>();
        }


        /// <summary>
        /// Moves half a percentage point of width from the first column (35% → 34.5%) to the last
        /// (30% → 30.5%). Each call shifts it again, so calling it twice moves a full point.
        /// </summary>
        public void CorrectLayout_ForRunInViewData()
        {
            tableLayoutPanel1.ColumnStyles[0].Width -= 0.5f;
            tableLayoutPanel1.ColumnStyles[3].Width += 0.5f;
        }


    #region Регистрация/де-регистрация

        /// <summary>
        /// COM registration hook: under the class key it is given, it adds an empty Control subkey
        /// and stores the assembly CodeBase in InprocServer32.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterClass(string key) // Регистрация 
        {
            StringBuilder sk1 = new StringBuilder(key);
            // The key arrives as a full path starting with the HKEY_CLASSES_ROOT prefix; removing
            // that prefix leaves a path relative to Registry.ClassesRoot.
            sk1.Replace(@"HKEY_CLASSES_ROOT\", "");
            Type T = Type.GetTypeFromProgID("ExpertView.ViewSample");
            Console.WriteLine("ProgID=ExpertView.ViewSample GUID={0}.", T.GUID);
            RegistryKey rk1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sk1.ToString(), true);
            RegistryKey rk1sub = rk1.CreateSubKey("Control");
            rk1sub.Close();
            RegistryKey rk2 = rk1.OpenSubKey("InprocServer32", true);
            // CodeBase lets COM load the assembly from its file location.
            rk2.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
            rk2.Close();
            rk1.Close();
        }

        /// <summary>
        /// Reverses RegisterClass. Passing false to DeleteSubKey and DeleteValue makes a missing
        /// subkey or value no error.
        /// </summary>
        [ComUnregisterFunction()]
        public static void UnregisterClass(string key)  // Регистрация  
        {
            StringBuilder sk1 = new StringBuilder(key);
            sk1.Replace(@"HKEY_CLASSES_ROOT\", "");
            RegistryKey rk1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sk1.ToString(), true);
            rk1.DeleteSubKey("Control", false);
            RegistryKey rk2 = rk1.OpenSubKey("InprocServer32", true);
            rk2.DeleteValue("CodeBase", false);
            rk2.Close();
            rk1.Close();
        }

    #endregion

        /// <summary>
        /// Resets the automatic scale of the X axis, the X2 axis and every Y and Y2 axis of the
        /// pane. DrawGraph and DrawTrend call it only when no saved scale is active.
        /// </summary>
        private void ResetAutoScale(GraphPane pane, Graphics g)
        {
            pane.XAxis.ResetAutoScale(pane, g); pane.X2Axis.ResetAutoScale(pane, g);
            foreach (YAxis ax in pane.YAxisList) ax.ResetAutoScale(pane, g);
            foreach (Y2Axis ax in pane.Y2AxisList) ax.ResetAutoScale(pane, g);
        }

        /// <summary>
        /// Makes the range derived from the data the fixed range. Auto ranging is switched on and
        /// AxisChange computes ranges from the data; auto is then switched off, so that range stays
        /// until the next zoom. ZoomStack is cleared so undo cannot return to an earlier zoom.
        /// </summary>
        private void SetScaleToDefault(GraphPane pane)
        {
            pane.XAxis.Scale.MinAuto = true;
            pane.XAxis.Scale.MaxAuto = true;
            pane.YAxis.Scale.MinAuto = true;
            pane.YAxis.Scale.MaxAuto = true;
            pane.IsBoundedRanges = true;
            zg.AxisChange();
            zg.Invalidate();
            pane.XAxis.Scale.MinAuto = false;
            pane.XAxis.Scale.MaxAuto = false;
            pane.YAxis.Scale.MinAuto = false;
            pane.YAxis.Scale.MaxAuto = false;
            pane.IsBoundedRanges = false;
            pane.ZoomStack.Clear();
        }

        /// <summary>
        /// Entry point for showing data. It copies every field from samplesProcessedData, loads the
        /// unit's standard spectrum, rebuilds the channel list and applies the initial settings
        /// only on the first call; it then redraws and stops the progress worker. Later calls with
        /// new data keep the user's current settings.
        /// </summary>
        public void View(SamplesProcessedData samplesProcessedData, ProgressShowWorker progressShowWorker, ViewSampleSettings initialGraphSettings = null)
        {
            // Settings passed here take effect only on the first View call, because
            // AcceptInitialGraphSettings runs only while FirstRun is true.
            if (initialGraphSettings == null) InitialGraphSettings = GetDefaultGraphSettings(); else InitialGraphSettings = initialGraphSettings;

            BearingLib = samplesProcessedData.BearingLib;
            SaveFileDialogLink = samplesProcessedData.SaveFileDialogLink;
            Passport = samplesProcessedData.Passport;
            TrendFlag = samplesProcessedData.TrendFlag;
            Trend_SpectrumFlag = samplesProcessedData.SpectrumFlag;
            SampleFilePath = samplesProcessedData.SampleFilePath;
            UnitPath = samplesProcessedData.UnitPath;
            GroupBoxSampleText = samplesProcessedData.GroupBoxSampleText;
            IsSampleFastView = samplesProcessedData.IsSampleFastView;
            SampleFastView_OriginalFileName = samplesProcessedData.SampleFastView_OriginalFileName;
            Point = samplesProcessedData.Point;
            Direction = samplesProcessedData.Direction;
            SamplingFreq = samplesProcessedData.SamplingFreq;
            SelectedPointDirection_ChannelIndex = samplesProcessedData.SelectedPointDirection_ChannelIndex;
            SampleData = samplesProcessedData.SampleData;
            Accel = samplesProcessedData.Accel;
            SAccel = samplesProcessedData.SAccel;
            PAccel = samplesProcessedData.PAccel;
            Sp = samplesProcessedData.Sp;
            SSp = samplesProcessedData.SSp;
            PSp = samplesProcessedData.PSp;

            try
            {
                // If loading throws, StandartSpectrum is null and IsUsingCustomStandartSpectrum is
                // false, so the first draw in standard mode generates the spectrum with
                // makeStandart.
                StandartSpectrum = CommonUtils.loadStandart(DBPath + UnitPath + "\\standart.spk");
                IsUsingCustomStandartSpectrum = true;
            }
            catch
            {
                StandartSpectrum = null;
                IsUsingCustomStandartSpectrum = false;

                StandartSpectrumDrawnForSignal = -1;
                StandartSpectrumDrawnForUnit = -1;
            }


            ListViewChannels_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
            // Создание элементов списка каналов заново вынесено сюда, чтобы обновлять все цвета в каждом случае
            if (TrendFlag)
            {
                listViewChannels.Items.Clear();
                for (int i = 0; i < samplesProcessedData.ChannelsItemsNames.Count; i++)
                {
                    var itm = new ListViewItem(samplesProcessedData.ChannelsItemsNames[i]);
                    itm.BackColor = colors[i % colors.Length];
                    itm.ForeColor = foregrounds[i % foregrounds.Length];
                    itm.Checked = true;
                    listViewChannels.Items.Add(itm);
                }
            }
            else
            {
                int[] checkedIndexes;
                // Outside trend mode the user's checks survive View calls, because the checked
                // indexes are remembered before Clear; on the first call they come from the
                // initial settings instead.
                if (FirstRun) checkedIndexes = InitialGraphSettings.CheckedChannelsIndexes; else checkedIndexes = listViewChannels.CheckedIndices.Cast<int>().ToArray();
                listViewChannels.Items.Clear();
                for (int i = 0; i < samplesProcessedData.ChannelsItemsNames.Count; i++)
                {
                    var itm = new ListViewItem(samplesProcessedData.ChannelsItemsNames[i]);
                    listViewChannels.Items.Add(itm);
                }
                // An index beyond the new item count throws, and the empty catch then stops
                // checking the rest. For example, saved indexes {0, 5, 1} with three channels
                // check only channel 0.
                try
                {
                    foreach (int i in checkedIndexes) listViewChannels.Items[i].Checked = true;
                }
                catch { }
            }
            ListViewChannels_MultiselectCtrl.Set_ItemCheckHandler_Right(true);


            if (FirstRun)
            {
                // Must run after the channel list is rebuilt and before RedrawAll, since it sets
                // the combo boxes that every draw method reads.
                AcceptInitialGraphSettings();
            }


            progressShowWorker.Log = Properties.Resources.ПостроениеГрафиков;
            RedrawAll();
            FirstRun = false;
            // The worker is stopped only after RedrawAll returns; the reference is then kept for
            // the export dialog in button1_Click.
            progressShowWorker.Cancel_AndWaitSync(true);

            ProgressShowWorker = progressShowWorker;
        }

        /// <summary>
        /// Adds one curve to the pane and sets the title, axis titles, fixed ranges and grid
        /// styling. With several channels in one trend pane it runs once per curve and rewrites the
        /// same settings each time.
        /// </summary>
        private void DrawParam(GraphPane pane, PointPairList list, string xtext, string ytext, string ttext, double xmin, double xmax, double ymin, double ymax, bool trendFlag)
        {
            // Trend curves take TrendColor, which DrawTrend sets to the channel's list colour
            // before each call; ordinary panes are always blue.
            if (trendFlag) pane.AddCurve(ytext, list, TrendColor, SymbolType.None).Line.IsOptimizedDraw = true;
            else pane.AddCurve(ytext, list, Color.Blue, SymbolType.None).Line.IsOptimizedDraw = true;

            // The title is also kept in Title for export. SubTitle is emptied here and later holds
            // the crosshair readout.
            Title = ttext;
            pane.Legend.IsVisible = false;
            pane.IsFontsScaled = false;
            pane.Title.FontSpec.Size = 12.0f;
            pane.Title.FontSpec.IsBold = false;
            pane.Title.IsVisible = true;
            pane.Title.Text = Title;
            pane.SubTitle.FontSpec.Size = 12.0f;
            pane.SubTitle.FontSpec.IsBold = false;
            pane.SubTitle.IsVisible = true;
            pane.SubTitle.Text = "";
            pane.XAxis.Title.Text = xtext;
            pane.XAxis.Title.FontSpec.Size = 12.0f;
            pane.XAxis.Title.FontSpec.IsBold = false;
            // Explicit Min/Max with zero grace make the axis span exactly the given range. When
            // SelectedGraphScale is active, its range is passed in here in place of the data
            // range.
            pane.XAxis.Scale.Max = xmax;
            pane.XAxis.Scale.Min = xmin;
            pane.XAxis.Scale.MinGrace = 0;
            pane.XAxis.Scale.MaxGrace = 0;
            pane.XAxis.Scale.IsUseTenPower = false;
            pane.XAxis.Scale.FormatAuto = false;
            // Log scaling is applied only when the box is both enabled and checked; otherwise the
            // axis type stays as a new pane has it.
            if (checkBoxLogX.Enabled) if (checkBoxLogX.Checked) pane.XAxis.Type = AxisType.Log;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.Color = pane.XAxis.MinorGrid.Color;
            pane.XAxis.MajorGrid.DashOn = 1; pane.XAxis.MajorGrid.DashOff = 1;
            pane.XAxis.MinorGrid.IsVisible = true;
            pane.XAxis.MinorGrid.DashOn = 1; pane.XAxis.MinorGrid.DashOff = 3;
            pane.YAxis.Title.Text = ytext;
            pane.YAxis.Title.FontSpec.Size = 12.0f;
            pane.YAxis.Title.FontSpec.IsBold = false;
            pane.YAxis.Scale.Max = ymax;
            pane.YAxis.Scale.Min = ymin;
            pane.YAxis.Scale.MinGrace = 0;
            pane.YAxis.Scale.MaxGrace = 0;
            pane.YAxis.Scale.IsUseTenPower = false;
            if (checkBoxLogY.Enabled) if (checkBoxLogY.Checked) pane.YAxis.Type = AxisType.Log;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.Color = pane.YAxis.MinorGrid.Color;
            pane.YAxis.MajorGrid.DashOn = 1; pane.YAxis.MajorGrid.DashOff = 1;
            pane.YAxis.MinorGrid.IsVisible = true;
            pane.YAxis.MinorGrid.DashOn = 1; pane.YAxis.MinorGrid.DashOff = 3;
        }

        /// <summary>
        /// Builds the default standard spectrum. For each channel it makes a staircase of
        /// horizontal segments, one per one-third-octave band starting at 22, each at the maximum
        /// of the selected spectrum within that band. Vertical risers join the steps, and all
        /// levels are converted with the current unit and detector.
        /// </summary>
        private List<GraphObjList> makeStandart()
        {
            double unitDiv, detectorDiv;
            bool decibelUsing;
            GetYAxisCoeffs(out unitDiv, out detectorDiv, out decibelUsing);

            List<GraphObjList> list = new List<GraphObjList>();
            GraphObjList graph;
            double[] sp = null;

            for (int j = 0; j < SampleData.channels.Length; j++)
            {
                switch (comboBoxSignal.SelectedIndex)
                {
                    case 0:
                        sp = SampleData.channels[j].sp;
                        break;
                    case 1:
                        sp = SampleData.channels[j].ssp;
                        break;
                    case 2:
                        sp = SampleData.channels[j].psp;
                        break;
                }
                graph = new GraphObjList();
                // The band ratio is 2^(1/3) ≈ 1.26, so bands run 22–27.7, 27.7–34.9 and so on. The
                // 27th band ends at 22 × 2^9 = 11264, and the next would end near 14190, beyond
                // 12500. Each channel therefore gets 27 bands and 54 segments.
                double par = Math.Pow(2, 1.0 / 3.0);
                double f = 22;
                double y;
                double prev = 0;
                while ((f * par) < 12500)
                {
                    // Band edges are truncated to int and used directly as spectrum indexes, so
                    // the band 22–27.7 takes the maximum of sp[22] to sp[26].
                    y = FindMaxAtSpectrum(sp, (int)f, (int)(f * par));
                    y = GetConvertedValue_UsingUnitsAndDetector(unitDiv, detectorDiv, decibelUsing, y);

                    // First a horizontal segment across the band at its level, then a vertical
                    // riser at the band's left edge from the previous band's level (0 for the
                    // first band). drawStandart and zg_MouseClick rely on this left-to-right shape
                    // with X < X2.
                    LineObj line2 = new LineObj(f, y, f * par, y);
                    line2.Line.Style = DashStyle.Solid;
                    line2.Line.Width = 2;
                    line2.Line.Color = Color.Red;
                    graph.Add(line2);

                    line2 = new LineObj(f, prev, f, y);
                    line2.Line.Style = DashStyle.Solid;
                    line2.Line.Width = 2;
                    line2.Line.Color = Color.Red;
                    graph.Add(line2);
                    f *= par;
                    prev = y;
                }
                list.Add(graph);
            }
            // Recorded so that DrawGraph rebuilds the spectrum only when the signal or unit
            // differs from these values.
            StandartSpectrumDrawnForSignal = comboBoxSignal.SelectedIndex;
            StandartSpectrumDrawnForUnit = comboBoxUnit.SelectedIndex;
            return list;
        }

        /// <summary>
        /// Returns the maximum of sp over indexes freqFrom up to, but not including, freqTo; an
        /// empty range returns double.MinValue.
        /// </summary>
        private double FindMaxAtSpectrum(double[] sp, int freqFrom, int freqTo)
        {
            double result = double.MinValue;
            for (int i = freqFrom; i < freqTo; i++)
            {
                if (sp[i] > result) result = sp[i];
            }
            return result;
        }

        /// <summary>
        /// Copies the channel's standard segments into the pane's GraphObjList and drops segments
        /// outside the current axis range. Horizontal and vertical segments that cross an edge are
        /// shortened into a new LineObj with the same pen. Segments fully inside are added as the
        /// original objects, so edits made to them in zg_MouseClick show up directly.
        /// </summary>
        private void drawStandart(GraphPane pane)
        {
            // Tag is the channel index set by DrawGraph, or SelectedPointDirection_ChannelIndex in
            // trend mode.
            int index = (int)pane.Tag;
            foreach (LineObj curve in StandartSpectrum[index])
            {
                if (curve.Location.Y2 == curve.Location.Y)
                {
                    // A horizontal segment lying on or beyond the Y limits, or entirely at or past
                    // one X limit, is not drawn.
                    if ((curve.Location.Y >= pane.YAxis.Scale.Max) || (curve.Location.Y <= pane.YAxis.Scale.Min)
                        || (curve.Location.X2 >= pane.XAxis.Scale.Max) && (curve.Location.X >= pane.XAxis.Scale.Max) || (curve.Location.X2 <= pane.XAxis.Scale.Min) && (curve.Location.X <= pane.XAxis.Scale.Min))
                        continue;

                    // The three clip cases handle a segment spanning both X limits, one crossing
                    // the right limit and one crossing the left limit, with X < X2 as makeStandart
                    // builds them.
                    if ((curve.Location.X2 > pane.XAxis.Scale.Max) && (curve.Location.X < pane.XAxis.Scale.Min))
                    {
                        LineObj line2 = new LineObj(pane.XAxis.Scale.Min, curve.Location.Y, pane.XAxis.Scale.Max, curve.Location.Y2);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                    if ((curve.Location.X2 > pane.XAxis.Scale.Max) && (curve.Location.X < pane.XAxis.Scale.Max))
                    {
                        LineObj line2 = new LineObj(curve.Location.X, curve.Location.Y, pane.XAxis.Scale.Max, curve.Location.Y2);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                    if ((curve.Location.X < pane.XAxis.Scale.Min) && (curve.Location.X2 > pane.XAxis.Scale.Min))
                    {
                        LineObj line2 = new LineObj(pane.XAxis.Scale.Min, curve.Location.Y, curve.Location.X2, curve.Location.Y2);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                }

                // Vertical risers get the same tests on Y, using the Min and Max of the two ends
                // so either direction works. For example, with Y limits 0..100 a riser from 40 to
                // 150 is cut to 40..100.
                if (curve.Location.X2 == curve.Location.X)
                {
                    if ((curve.Location.X >= pane.XAxis.Scale.Max) || (curve.Location.X <= pane.XAxis.Scale.Min)
                        || (curve.Location.Y2 >= pane.YAxis.Scale.Max) && (curve.Location.Y >= pane.YAxis.Scale.Max) || (curve.Location.Y2 <= pane.YAxis.Scale.Min) && (curve.Location.Y <= pane.YAxis.Scale.Min))
                        continue;

                    if ((Math.Max(curve.Location.Y, curve.Location.Y2) > pane.YAxis.Scale.Max) && (Math.Min(curve.Location.Y, curve.Location.Y2) < pane.YAxis.Scale.Min))
                    {
                        LineObj line2 = new LineObj(curve.Location.X, pane.YAxis.Scale.Min, curve.Location.X, pane.YAxis.Scale.Max);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                    if ((Math.Max(curve.Location.Y, curve.Location.Y2) > pane.YAxis.Scale.Max) && (Math.Min(curve.Location.Y, curve.Location.Y2) < pane.YAxis.Scale.Max))
                    {
                        LineObj line2 = new LineObj(curve.Location.X, Math.Min(curve.Location.Y, curve.Location.Y2), curve.Location.X, pane.YAxis.Scale.Max);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                    if ((Math.Max(curve.Location.Y, curve.Location.Y2) > pane.YAxis.Scale.Min) && (Math.Min(curve.Location.Y, curve.Location.Y2) < pane.YAxis.Scale.Min))
                    {
                        LineObj line2 = new LineObj(curve.Location.X, Math.Max(curve.Location.Y, curve.Location.Y2), curve.Location.X, pane.YAxis.Scale.Min);
                        line2.Line.Style = curve.Line.Style;
                        line2.Line.Width = curve.Line.Width;
                        line2.Line.Color = curve.Line.Color;
                        pane.GraphObjList.Add(line2);
                        continue;
                    }
                }
                // Reached by segments that lie inside the range and by any that match none of the
                // clip cases.
                pane.GraphObjList.Add(curve);
            }
        }

        /// <summary>
        /// Plots the first spCount bins of sp with unit and detector conversion, with x shifted by
        /// dx and y by dy, then records the raw array for export. The callers here pass dx = dy =
        /// 0.
        /// </summary>
        private void DrawSpectrum(GraphPane pane, ref double[] sp, double v, string name, string title, string descr, double dx, double dy, bool trendFlag)
        {
            PointPairList list = new PointPairList();
            double y;
            double ymax = double.MinValue;
            double ymin = double.MaxValue;
            double unitDiv, detectorDiv;
            bool decibelUsing;
            GetYAxisCoeffs(out unitDiv, out detectorDiv, out decibelUsing);

            int spCount;
            // Maps the limit choice to a point count: index 2 plots bins 0..1000 (1001 points) and
            // index 5 plots 12500. Any other index throws.
            switch (comboBoxLimit.SelectedIndex)
            {
                case 0:
                    spCount = 300 + 1;
                    break;
                case 1:
                    spCount = 500 + 1;
                    break;
                case 2:
                    spCount = 1000 + 1;
                    break;
                case 3:
                    spCount = 3000 + 1;
                    break;
                case 4:
                    spCount = 5000 + 1;
                    break;
                case 5:
                    spCount = 12500;
                    break;
                default:
                    throw new Exception("DrawSpectrum() - comboBoxLimit.SelectedIndex unknown value");
            }
            // When the array is shorter than spCount, no point is added at all and the pane gets
            // an empty curve.
            if (sp.Length >= spCount)
                for (int i = 0; i < spCount; i++)
                {
                    y = sp[i];
                    y = GetConvertedValue_UsingUnitsAndDetector(unitDiv, detectorDiv, decibelUsing, y);

                    // Bin i is plotted at i / sp.Length × v / 2. With v = 25600 and 12800 bins,
                    // bin 1000 lands at x = 1000.
                    list.Add((double)i / sp.Length * v / 2 + dx, y + dy);
                    if (y > ymax) ymax = y;
                    if (y < ymin) ymin = y;
                }

            // Without a saved scale the X axis spans 0..spCount, which matches the plotted bins
            // when they are one unit apart, as in the example above.
            if (SelectedGraphScale == null) DrawParam(pane, list, Localization.Resources.ЧастотаГц, name, title, 0, spCount, ymin + dy, ymax + dy, trendFlag);
            else DrawParam(pane, list, Localization.Resources.ЧастотаГц, name, title, SelectedGraphScale.XMin, SelectedGraphScale.XMax, SelectedGraphScale.YMin, SelectedGraphScale.YMax, trendFlag);

            // Export takes the raw array over its full length and before conversion, not the
            // plotted points.
            DataForExport.Add(new Tuple<string, double[]>(descr + "\n" + name, sp));
            DataForExport_SpectrumFlag = true;
        }

        /// <summary>
        /// Plots a time signal, with point i at i / f seconds, using unit conversion but no
        /// detector division, and records the raw samples for export.
        /// </summary>
        private void DrawData(GraphPane pane, ref double[] a, double f, string name, string title, string descr, bool trendFlag)
        {
            PointPairList list = new PointPairList();
            double y;
            double ymax = double.MinValue;
            double ymin = double.MaxValue;
            double unitDiv, detectorDiv;
            bool decibelUsing;
            GetYAxisCoeffs(out unitDiv, out detectorDiv, out decibelUsing);

            for (int i = 0; i < a.Length; i++)
            {
                y = a[i];
                // Only the unit divisor or the decibel form applies here. In decibel mode,
                // Math.Log10 turns negative samples into NaN and zero into negative infinity.
                y = GetConvertedValue_UsingUnits(unitDiv, decibelUsing, y);

                // For example, f = 25600 with 25600 samples gives x from 0 to just under 1, and
                // the default X range 0..a.Length / f is exactly 0..1.
                list.Add((double)i / f, y);
                if (y > ymax) ymax = y;
                if (y < ymin) ymin = y;
            }

            if (SelectedGraphScale == null) DrawParam(pane, list, Properties.Resources.ВремяС, name, title, 0, (double)a.Length / f, ymin, ymax, trendFlag);
            else DrawParam(pane, list, Properties.Resources.ВремяС, name, title, SelectedGraphScale.XMin, SelectedGraphScale.XMax, SelectedGraphScale.YMin, SelectedGraphScale.YMax, trendFlag);

            DataForExport.Add(new Tuple<string, double[]>(descr + "\n" + name, a));
            DataForExport_SpectrumFlag = false;
        }

        /// <summary>
        /// The unit list and default detector are rebuilt first, so the event handler and RedrawAll
        /// see a consistent combination.
        /// </summary>
        private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVars_OnComboBoxSignalChanged();

            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Rebuilds comboBoxUnit for the chosen signal, keeping the previous unit position
        /// (position 2 is the decibel entry in all three lists), and sets that signal's default
        /// detector. Both boxes' handlers are detached meanwhile, so the refill triggers no
        /// redraws.
        /// </summary>
        private void UpdateVars_OnComboBoxSignalChanged()
        {
            int unit = comboBoxUnit.SelectedIndex;
            // -1 (nothing selected yet) becomes the first unit.
            if (unit < 0) unit = 0;
            comboBoxUnit.SelectedIndexChanged -= comboBoxUnit_SelectedIndexChanged;
            switch (comboBoxSignal.SelectedIndex)
            {
                case 0:
                    comboBoxUnit.Items.Clear();
                    comboBoxUnit.Items.Add(Properties.Resources.МС + "²");
                    comboBoxUnit.Items.Add(Properties.Resources.G);
                    comboBoxUnit.Items.Add(Properties.Resources.ДБ);
                    comboBoxUnit.SelectedIndex = unit;
                    break;
                case 1:
                    comboBoxUnit.Items.Clear();
                    comboBoxUnit.Items.Add(Properties.Resources.МмС);
                    comboBoxUnit.Items.Add(Properties.Resources.ДюймС);
                    comboBoxUnit.Items.Add(Properties.Resources.ДБ);
                    comboBoxUnit.SelectedIndex = unit;
                    break;
                case 2:
                    comboBoxUnit.Items.Clear();
                    comboBoxUnit.Items.Add(Properties.Resources.µМкм);
                    comboBoxUnit.Items.Add(Properties.Resources.Мил);
                    comboBoxUnit.Items.Add(Properties.Resources.ДБ);
                    comboBoxUnit.SelectedIndex = unit;
                    break;
            }
            comboBoxUnit.SelectedIndexChanged += comboBoxUnit_SelectedIndexChanged;


            comboBoxDetector.SelectedIndexChanged -= comboBoxDetector_SelectedIndexChanged;
            switch (comboBoxSignal.SelectedIndex)
            {
                case 0:
                    comboBoxDetector.SelectedIndex = 1; // Ставим по умолчанию пик для ускорения, который потом будет поделён на корень из двух
                    break;
                case 1:
                    comboBoxDetector.SelectedIndex = 0; // Ставим по умолчанию СКЗ
                    break;
                case 2:
                    comboBoxDetector.SelectedIndex = 2; // Ставим по умолчанию пик-пик для перемещения, который потом будет поделён на 2
                    break;
            }
            comboBoxDetector.SelectedIndexChanged += comboBoxDetector_SelectedIndexChanged;
        }

        /// <summary>
        /// Unit and detector change only the factors from GetYAxisCoeffs, but those feed every
        /// curve, title and the generated standard spectrum, so the whole view is redrawn.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        private void comboBoxDetector_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        private void comboBoxLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Dropping the saved scale lets DrawSpectrum size the X axis to the new limit
            // (0..spCount) on this redraw.
            SelectedGraphScale = null; // Неейтральный для данных индуцированный параметр

            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        private void comboBoxPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVars_OnComboBoxPeriodChanged();

            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Fills comboBoxFrom with band start frequencies: 22 multiplied repeatedly by the band
        /// ratio, each rounded up, while below SamplingFreq. The ratio is √2 for period 1, 2^(1/3)
        /// for period 2 and 2 otherwise. With ratio 2 and 25600 the list is 22, 44, 88 … 11264,
        /// 22528, i.e. 11 items; the do-while always adds the first, 22.
        /// </summary>
        private void UpdateVars_OnComboBoxPeriodChanged()
        {
            double par;
            switch (comboBoxPeriod.SelectedIndex)
            {
                case 1:
                    par = Math.Sqrt(2); // 24 полосы
                    break;
                case 2:
                    par = Math.Pow(2, 1.0 / 3.0); // 36 полос
                    break;
                default:
                    par = 2;
                    break;
            }

            comboBoxFrom.Items.Clear();
            double f = 22;
            double fs = SamplingFreq;
            do
            {
                comboBoxFrom.Items.Add(Math.Ceiling(f).ToString());
                f *= par;
            } while (f < fs);
            // Selecting the first entry raises comboBoxFrom's SelectedIndexChanged, which sets
            // textBoxTo and redraws unless that handler has been detached, as
            // AcceptInitialGraphSettings does.
            comboBoxFrom.SelectedIndex = 0;
        }

        /// <summary>
        /// Trend view: all checked channels are drawn as curves in one shared pane, in their list
        /// colours. Trend_SpectrumFlag chooses spectra (Sp/SSp/PSp) or signals
        /// (Accel/SAccel/PAccel), and comboBoxSignal picks among the three.
        /// </summary>
        private void DrawTrend()
        {
            string name = (Trend_SpectrumFlag ? Localization.Resources.ТрендСпектров : Localization.Resources.ТрендСигналов) + " (" + UnitPath + ")" + "\r\n" + Point + ", " + MathLib.DirectionToString(Direction, true);
            MasterPane master = zg.MasterPane;
            master.PaneList.Clear();
            DataForExport.Clear();
            // With nothing checked the chart is left with no panes, so the overlay drawing finds
            // none to work on.
            if (listViewChannels.CheckedIndices.Count > 0)
            {
                GraphPane pane = new GraphPane();
                string dim, quantity;
                GetYAxisName(out quantity, out dim);
                string unit = quantity + ", " + dim;

                foreach (int i in listViewChannels.CheckedIndices)
                {
                    // Set before each draw call because DrawParam reads it when adding the curve.
                    TrendColor = colors[i % colors.Length];
                    if(Trend_SpectrumFlag)
                    {
                        pane.Tag = SelectedPointDirection_ChannelIndex;
                        string channelName = listViewChannels.Items[i].Text;
                        switch (comboBoxSignal.SelectedIndex)
                        {
                            case 0:
                                DrawSpectrum(pane, ref Sp[i], SamplingFreq, unit, name, channelName, 0, 0, true);
                                break;
                            case 1:
                                DrawSpectrum(pane, ref SSp[i], SamplingFreq, unit, name, channelName, 0, 0, true);
                                break;
                            case 2:
                                DrawSpectrum(pane, ref PSp[i], SamplingFreq, unit, name, channelName, 0, 0, true);
                                break;
                        }
                    }
                    else
                    {
                        pane.Tag = SelectedPointDirection_ChannelIndex;
                        string channelName = listViewChannels.Items[i].Text;
                        switch (comboBoxSignal.SelectedIndex)
                        {
                            case 0:
                                DrawData(pane, ref Accel[i], SamplingFreq, unit, name, channelName, true);
                                break;
                            case 1:
                                DrawData(pane, ref SAccel[i], SamplingFreq, unit, name, channelName, true);
                                break;
                            case 2:
                                DrawData(pane, ref PAccel[i], SamplingFreq, unit, name, channelName, true);
                                break;
                        }
                    }
                }

                master.Add(pane);

                using (Graphics g = CreateGraphics())
                {
                    master.SetLayout(g, PaneLayout.SingleColumn);
                    master.IsCommonScaleFactor = true;
                    // Autoscale is reset only when no saved scale exists, replacing the per-curve
                    // ranges DrawParam set; the AxisChange below then settles the scale that
                    // overlay drawing reads.
                    if (SelectedGraphScale == null) ResetAutoScale(pane, g);
                }
            }
            zg.AxisChange();
        }

        /// <summary>
        /// Non-trend view: one pane per checked channel, in list order, each tagged with its
        /// channel index. The mode box selects signal, spectrum, envelope spectrum, band power or
        /// phase, and the signal box selects the acceleration, speed or displacement arrays of
        /// SampleData.channels.
        /// </summary>
        private void DrawGraph()
        {
            double fo;

            MasterPane master = zg.MasterPane;
            master.PaneList.Clear();
            DataForExport.Clear();

            string dim, quantity;
            GetYAxisName(out quantity, out dim);
            string unit = quantity + ", " + dim;

            foreach (int i in listViewChannels.CheckedIndices)
            {
                GraphPane pane = new GraphPane();
                // Overlay code and the context menu read this Tag to map a pane back to
                // SampleData.channels, StandartSpectrum and the array of rotation frequencies.
                pane.Tag = i;
                string channelName = listViewChannels.Items[i].Text;

                // These fresh arrays only fix the lengths; the switch below replaces them with the
                // channel's own arrays.
                double[] acceleration = new double[SampleData.channels[i].accel.Length];
                double[] spectrum = new double[SampleData.channels[i].sp.Length];
                double[] phase = new double[SampleData.channels[i].phase.Length];

                switch (comboBoxSignal.SelectedIndex)
                {
                    case 0:   // Acceleration
                        acceleration = SampleData.channels[i].accel;
                        spectrum = SampleData.channels[i].sp;
                        phase = SampleData.channels[i].phase;
                        break;
                    case 1:   // Speed
                        acceleration = SampleData.channels[i].saccel;
                        spectrum = SampleData.channels[i].ssp;
                        phase = SampleData.channels[i].sphase;
                        break;
                    case 2:   // Displacement
                        acceleration = SampleData.channels[i].paccel;
                        spectrum = SampleData.channels[i].psp;
                        phase = SampleData.channels[i].pphase;
                        break;
                }
                // The rotation frequency is always found from the acceleration spectrum sp,
                // whatever signal is shown, so titles and harmonic markers use the same value in
                // every signal mode.
                fo = MathLib.findHarmonicF(ref SampleData.channels[i].sp, 1, SamplingFreq, Passport.F / 60.0, Passport.RF, Passport.CF);
                double rms;
                switch (comboBoxMode.SelectedIndex)
                {
                    case 0:
                        // The title value is the RMS over the passport's frequency range; getTitle
                        // converts it to the chosen detector and unit.
                        rms = CommonUtils.FindRMS_BySelectedRange(acceleration, spectrum, SamplingFreq, Passport.RMS_F_From, Passport.RMS_F_To);
                        DrawData(pane, ref acceleration, SamplingFreq, unit, getTitle(channelName, dim, rms, fo, 0,
                          Passport.RMS_F_From, Passport.RMS_F_To, comboBoxDetector.SelectedIndex), channelName, false);
                        break;
                    case 1:
                    case 5:
                        // A generated (not file-based) standard spectrum is rebuilt when the
                        // signal or unit differs from what it was built for. A file-based one is
                        // never rebuilt here.
                        if ((comboBoxMode.SelectedIndex == 5) && !IsUsingCustomStandartSpectrum && ((StandartSpectrumDrawnForSignal != comboBoxSignal.SelectedIndex) || (StandartSpectrumDrawnForUnit != comboBoxUnit.SelectedIndex)))
                        {
                            StandartSpectrum = makeStandart();
                            IsUsingCustomStandartSpectrum = false;
                        }
                        // With log Y only the unit text in the title changes; the axis title built
                        // in unit above keeps the selected unit.
                        if (checkBoxLogY.Checked) dim = Properties.Resources.ДБ;
                        rms = CommonUtils.FindRMS_BySelectedRange(acceleration, spectrum, SamplingFreq, Passport.RMS_F_From, Passport.RMS_F_To);

                        DrawSpectrum(pane, ref spectrum, SamplingFreq, unit, getTitle(channelName, dim, rms, fo, 0,
                            Passport.RMS_F_From, Passport.RMS_F_To, comboBoxDetector.SelectedIndex), channelName, 0d, 0d, false);
                        break;
                    case 2:
                        {
                            double[] y1 = new double[acceleration.Length], y2 = new double[acceleration.Length];
                            double[] re = new double[acceleration.Length / 2], im = new double[acceleration.Length / 2];
                            double from, to;
                            double ex, y1max, y1min, rmsp;

                            // Band edges: From is the selected list entry and To is the read-only
                            // text computed from it. Both are parsed with the invariant culture,
                            // and an empty list (SelectedItem null) throws here.
                            from = double.Parse(comboBoxFrom.SelectedItem.ToString(), CultureInfo.InvariantCulture);
                            to = double.Parse(textBoxTo.Text, CultureInfo.InvariantCulture);
                            // Envelope pipeline: band-pass filter the signal into y1, Hilbert
                            // transform it into y2, FFT y2 into re (half the sample count), then
                            // take the RMS over the band from re.
                            MathLib.bpf(ref y1, ref acceleration, SamplingFreq, from, to, 1000);
                            MathLib.hilbert(ref y2, ref y1);
                            MathLib.fft(ref re, ref y2, ref im, false);
                            rmsp = MathLib.findRMSPeriod(ref re, SamplingFreq, from, to);

                            // The extremes of y2 skip its first 100 samples; a signal of 100
                            // samples or fewer throws at y2[100].
                            y1max = y2[100]; y1min = y2[100];

                            for (int j = 100; j < y2.Length; j++)
                            {
                                if (y2[j] > y1max) y1max = y2[j];
                                if (y2[j] < y1min) y1min = y2[j];
                            }
                            // Excess is the spread from trough to peak as a percentage of their
                            // sum: max 3 and min 1 give (3 − 1) × 100 / 4 = 50.
                            ex = (y1max - y1min) * 100.0 / (y1max + y1min);

                            DrawSpectrum(pane, ref re, SamplingFreq, unit, getTitle(channelName, dim, rmsp,
                                fo, ex, (int)from, (int)to, comboBoxDetector.SelectedIndex), channelName, 0d, 0d, false);
                        }
                        break;
                    case 3: // Mощность в полосах
                        {
                            double[] re = new double[acceleration.Length / 2];
                            double par;

                            // Same band ratio table as UpdateVars_OnComboBoxPeriodChanged;
                            // powerPeriods receives only the ratio.
                            switch (comboBoxPeriod.SelectedIndex)
                            {
                                case 1:
                                    par = Math.Sqrt(2); // 24 полосы
                                    break;
                                case 2:
                                    par = Math.Pow(2, 1.0 / 3.0); // 36 полос
                                    break;
                                default:
                                    par = 2;
                                    break;
                            }
                            MathLib.powerPeriods(ref re, ref spectrum, SamplingFreq, par);
                            // Band power and phase pass rms = -1 and zero ranges; getTitle shows
                            // no value in these modes.
                            DrawSpectrum(pane, ref re, SamplingFreq, unit, getTitle(channelName, dim, -1, fo, 0, 0, 0, 0), channelName, 0d, 0d, false);
                        }
                        break;
                    case 4: // Фаза
                        // Phase values go through DrawSpectrum like spectra, so the same limit,
                        // unit and detector conversion applies to them.
                        DrawSpectrum(pane, ref phase, SamplingFreq, unit, getTitle(channelName, dim, -1, fo, 0, 0, 0, 0), channelName, 0d, 0d, false);
                        break;
                }
                master.Add(pane);
            }

            // Stacks the panes in one column with a shared scale factor. Autoscale is reset only
            // when there is no saved scale, and the final AxisChange fixes the scales before
            // overlays are drawn.
            using (Graphics g = CreateGraphics())
            {
                master.SetLayout(g, PaneLayout.SingleColumn);
                master.IsCommonScaleFactor = true;
                if (SelectedGraphScale == null) foreach (GraphPane pane in master.PaneList) ResetAutoScale(pane, g);
            }
            zg.AxisChange();
        }

        /// <summary>
        /// Builds the two-line pane title. The first line is the sample text; the second holds the
        /// channel, detector, optional RMS range and value, and, outside fast view, the rotation
        /// frequency. Band power and phase get no value.
        /// </summary>
        private string getTitle(string channelName, string dim, double rms, double fo, double excess, int rms_f_start = 0, int rms_f_stop = 0, int detectorIndex = 0)
        {
            string title = "";
            string detector;
            double value;
            string format, rms_range;
            switch (comboBoxMode.SelectedIndex)
            {
                case 0:
                case 1:
                case 2:
                case 5:
                    double unitDiv, detectorDiv;
                    bool decibelUsing;
                    GetYAxisCoeffs(out unitDiv, out detectorDiv, out decibelUsing);
                    // The RMS is first turned into an amplitude (× √2), then divided by the
                    // detector factor and the unit divisor. RMS 2 gives 2.00 for the first
                    // detector, 2.83 for the second and 5.66 for the third, before the unit
                    // divisor.
                    value = GetConvertedValue_UsingUnitsAndDetector(unitDiv, detectorDiv, decibelUsing, RMS_ToAmpl(rms));
                    switch (detectorIndex)
                    {
                        case 0:
                            detector = Properties.Resources.СКЗ;
                            break;
                        case 1:
                            detector = Properties.Resources.Пик;
                            break;
                        case 2:
                            detector = Properties.Resources.ПикПик;
                            break;
                        default:
                            // Any detector index other than 0..2, including -1 when nothing is
                            // selected, throws.
                            throw new Exception("getTitle() - detectorIndex unknown value");
                    }
                    // Envelope mode shows five decimals; the other modes show two.
                    format = (comboBoxMode.SelectedIndex == 2) ? "{0:0.00000}" : "{0:0.00}";
                    rms_range = GetSelectedRmsRangeString(rms_f_start, rms_f_stop);
                    // Fast view puts the original file name in front and leaves out the rotation
                    // frequency; elsewhere that frequency is formatted with at most two decimals.
                    title = (IsSampleFastView && SampleFastView_OriginalFileName != null ? Path.GetFileName(SampleFastView_OriginalFileName) + " - " : "") +
                            GroupBoxSampleText + "\r\n" + channelName + ", " + detector + rms_range + ": " + String.Format(format, value) + " " + dim +
                            (IsSampleFastView ? "" : ", " + Properties.Resources.ОборотнаяЧастота + ": " + String.Format("{0:0.##}", fo) + " " + Localization.Resources.Гц);
                    break;
                case 3:
                case 4:
                    title = GroupBoxSampleText + "\r\n" + channelName + (IsSampleFastView ? "" :
                        ", " + Properties.Resources.ОборотнаяЧастота + ": " + String.Format("{0:0.##}", fo) + " " + Localization.Resources.Гц);
                    break;
            }

            return title;
        }

        /// <summary>
        /// Both zero means no range. 10 and 1000 give " (10-1000 " followed by the Гц resource and
        /// ")"; 0 and 0 give an empty string.
        /// </summary>
        private string GetSelectedRmsRangeString(int f_start, int f_stop)
        {
            return (f_start == 0 && f_stop == 0) ? "" : " (" + f_start + "-" + f_stop + " " + Localization.Resources.Гц + ")";
        }

        /// <summary>
        /// Maps the signal and unit indexes to the axis quantity and unit strings; a unit index
        /// outside 0..2 leaves dim null.
        /// </summary>
        private void GetYAxisName(out string quantity, out string dim)
        {
            quantity = null;
            dim = null;
            switch (comboBoxSignal.SelectedIndex)
            {
                case 0:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            dim = Properties.Resources.МС + "²";
                            break;
                        case 1:
                            dim = Properties.Resources.G;
                            break;
                        case 2:
                            dim = Properties.Resources.ДБ;
                            break;
                    }
                    quantity = Properties.Resources.Виброускорение;
                    break;
                case 1:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            dim = Properties.Resources.МмС;
                            break;
                        case 1:
                            dim = Properties.Resources.ДюймС;
                            break;
                        case 2:
                            dim = Properties.Resources.ДБ;
                            break;
                    }
                    quantity = Properties.Resources.Виброскорость;
                    break;
                case 2:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            dim = Properties.Resources.µМкм;
                            break;
                        case 1:
                            dim = Properties.Resources.Мил;
                            break;
                        case 2:
                            dim = Properties.Resources.ДБ;
                            break;
                    }
                    quantity = Properties.Resources.Виброперемещение;
                    break;
            }
        }

        /// <summary>
        /// Returns the factors for the current boxes. detectorDiv is √2, 1 or 0.5 for detector 0, 1
        /// or 2. unitDiv is 9.81 for acceleration unit 1, 25.4 for speed or displacement unit 1,
        /// and 1 otherwise. Unit 2 of any signal switches to decibels instead of a divisor.
        /// </summary>
        private void GetYAxisCoeffs(out double unitDiv, out double detectorDiv, out bool decibelUsing)
        {
            detectorDiv = 0;
            unitDiv = 1;
            decibelUsing = false;
            switch (comboBoxDetector.SelectedIndex)
            {
                case 0:
                    detectorDiv = Math.Sqrt(2.0);
                    break;
                case 1:
                    detectorDiv = 1;
                    break;
                case 2:
                    detectorDiv = 0.5;
                    break;
            }
            switch (comboBoxSignal.SelectedIndex)
            {
                case 0:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            unitDiv = 1;
                            break;
                        case 1:
                            unitDiv = 9.81;
                            break;
                        case 2:
                            decibelUsing = true;
                            break;
                    }
                    break;
                case 1:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            unitDiv = 1;
                            break;
                        case 1:
                            unitDiv = 25.4;
                            break;
                        case 2:
                            decibelUsing = true;
                            break;
                    }
                    break;
                case 2:
                    switch (comboBoxUnit.SelectedIndex)
                    {
                        case 0:
                            unitDiv = 1;
                            break;
                        case 1:
                            unitDiv = 25.4;
                            break;
                        case 2:
                            decibelUsing = true;
                            break;
                    }
                    break;
            }
        }

        private double GetConvertedValue_UsingUnits(double unitDiv, bool decibelUsing, double value)
        {
            // The decibel form is 20·log10(value) + 120, so 1 maps to 120 and 0.001 to 60;
            // otherwise the value is divided by unitDiv.
            if (decibelUsing) return 20 * Math.Log10(value) + 120;
            else return value / unitDiv;
        }

        private double GetConvertedValue_UsingUnitsAndDetector(double unitDiv, double detectorDiv, bool decibelUsing, double amplValue)
        {
            // Divides by the unit and detector factors together: amplitude 9.81 in acceleration
            // unit 1 with detector 1 gives 1. In decibels only the detector divides before the
            // log.
            if (decibelUsing) return 20 * Math.Log10(amplValue / detectorDiv) + 120;
            else return amplValue / (unitDiv * detectorDiv);
        }

        /// <summary>
        /// Multiplies by √2 (RMS 1 → 1.414). The detector division that follows in
        /// GetConvertedValue_UsingUnitsAndDetector then yields RMS, peak or peak-to-peak.
        /// </summary>
        private double RMS_ToAmpl(double rms)
        {
            return rms * Math.Sqrt(2);
        }



    #region Методы, связанные с ListViewMultiselectController

        /// <summary>
        /// Public hook that passes the shown notification on to both list controllers.
        /// </summary>
        public void InitOnShown()
        {
            ListViewChannels_MultiselectCtrl.InitOnShown();
            ListViewHarm_MultiselectCtrl.InitOnShown();
        }

        /// <summary>
        /// Checking or unchecking a channel changes which panes exist, so the whole chart is
        /// rebuilt.
        /// </summary>
        private void ListViewChannels_MultiselectCtrl_ItemsCheckChangedEvent(object sender, EventArgs e)
        {
            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Harmonic checks affect only overlays, so curves and axes stay and only the overlay
        /// objects are redrawn.
        /// </summary>
        private void ListViewHarm_MultiselectCtrl_ItemsCheckChangedEvent(object sender, EventArgs e)
        {
            OnGraphSettingsChangedEvent();
            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

    #endregion


        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVars_OnComboBoxModeChanged();

            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Clears the saved scale, enables only the controls the chosen mode reads and, for
        /// envelope mode, refills the From list. The settings event fires here and again in the
        /// calling handler.
        /// </summary>
        private void UpdateVars_OnComboBoxModeChanged()
        {
            SelectedGraphScale = null; // Неейтральный для данных индуцированный параметр

            OnGraphSettingsChangedEvent();
            switch (comboBoxMode.SelectedIndex)
            {
                case 0: // Signal
                    comboBoxDetector.Enabled = true;
                    comboBoxLimit.Enabled = false;
                    comboBoxPeriod.Enabled = false;
                    comboBoxFrom.Enabled = false;
                    textBoxTo.Enabled = false;
                    SetHarmGroupEnabled(false);
                    break;
                case 4: // Phase
                    comboBoxDetector.Enabled = false;
                    comboBoxLimit.Enabled = false;
                    comboBoxPeriod.Enabled = false;
                    comboBoxFrom.Enabled = false;
                    textBoxTo.Enabled = false;
                    SetHarmGroupEnabled(false);
                    break;
                case 1:  // FFT
                case 5: // StandartFFT
                    comboBoxDetector.Enabled = true;
                    comboBoxLimit.Enabled = true;
                    comboBoxPeriod.Enabled = false;
                    comboBoxFrom.Enabled = false;
                    textBoxTo.Enabled = false;
                    SetHarmGroupEnabled(true);
                    break;
                 case 2: // Envelope
                    comboBoxDetector.Enabled = true;
                    comboBoxLimit.Enabled = true;
                    comboBoxPeriod.Enabled = true;
                    // Envelope mode needs a From list built for the current period before
                    // DrawGraph parses it.
                    UpdateVars_OnComboBoxPeriodChanged();
                    comboBoxFrom.Enabled = true;
                    textBoxTo.Enabled = true;
                    SetHarmGroupEnabled(true);
                    break;
                case 3:  // Power spectrum
                    comboBoxDetector.Enabled = false;
                    comboBoxLimit.Enabled = true;
                    comboBoxPeriod.Enabled = true;
                    comboBoxFrom.Enabled = false;
                    textBoxTo.Enabled = false;
                    SetHarmGroupEnabled(false);
                    break;
            }
        }

        /// <summary>
        /// The list text is grayed by hand, alongside disabling the group.
        /// </summary>
        private void SetHarmGroupEnabled(bool enabled)
        {
            groupBoxHarm.Enabled = enabled;
            listViewHarm.ForeColor = enabled ? Color.Black : Color.Gray;
        }

        /// <summary>
        /// Curves are drawn first, overlays second. DrawGraph and DrawTrend end with AxisChange,
        /// and the harmonic and standard overlays are clipped against the axis scales that this
        /// call settles.
        /// </summary>
        private void RedrawAll()
        {
            if (TrendFlag) DrawTrend();
            else DrawGraph();

            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        private void DrawHarmonicsAndStandart()
        {
            // Overlays exist only in modes 1, 2 and 5. In those modes all pane objects, crosshair
            // lines included, are removed and rebuilt from the checked harmonics and, in mode 5,
            // from the standard spectrum; other modes leave existing objects untouched.
            switch (comboBoxMode.SelectedIndex)
            {
                case 1:
                case 2:
                case 5:
                    // Первым делом очищаем все ранее нанесённые линии гармоник и стандарт
                    foreach (GraphPane pane in zg.MasterPane.PaneList)
                    {
                        pane.GraphObjList.Clear();
                    }

                    // Rotation frequencies are computed once per redraw and shared by all
                    // harmonics.
                    double[] foForChannels = Get_FO_ForEachPane();
                    // Рисуем гармоники
                    foreach (int i in listViewHarm.CheckedIndices)
                    {
                        // A harmonic's colour follows its list position, colors[i % 8], and is
                        // written onto the shared Harmonic object.
                        AllHarmonics[i].Color = colors[i % colors.Length];
                        DrawHarmonic(AllHarmonics[i], foForChannels);
                    }
                    // Рисуем стандарт
                    if (comboBoxMode.SelectedIndex == 5)
                    {
                        foreach (GraphPane pane in zg.MasterPane.PaneList) drawStandart(pane);
                    }

                    break;
            }
        }

        /// <summary>
        /// The array is indexed by channel, not by pane. Each pane's slot is filled from its Tag,
        /// and slots of channels without a pane stay 0.
        /// </summary>
        private double[] Get_FO_ForEachPane()
        {
            int chIdx;
            double[] foForEachPane = new double[SampleData.channels.Length];
            foreach (GraphPane pane in zg.MasterPane.PaneList) // Так как в Fast View могут быть только PanesCount == 1, то панелей там может не хватать
            {
                chIdx = (int)pane.Tag;
                foForEachPane[chIdx] = MathLib.findHarmonicF(ref SampleData.channels[chIdx].sp, 1, SamplingFreq, Passport.F / 60.0, Passport.RF, Passport.CF);
            }
            return foForEachPane;
        }

        /// <summary>
        /// For each pane, finds the harmonic's base frequency and draws a dashed vertical line at
        /// each multiple below the lesser of SamplingFreq and 100 base steps. Lines appear only
        /// where they fall in the visible X range and when that range holds fewer than 30 steps;
        /// optional side lines sit at ±fo from each.
        /// </summary>
        private void DrawHarmonic(Harmonic harm, double[] foForChannels)
        {
            double fo;
            int index;
            double freq, freqStep;
            int chIdx;
            double maxFreq;
            double percent = 0;
            bool needFiltered = false;
            foreach (GraphPane pane in zg.MasterPane.PaneList)
            {
                freqStep = 0;
                chIdx = (int)pane.Tag;
                fo = foForChannels[chIdx];

                // Harmonics with a type code get a frequency per channel; untyped ones
                // (user-added) use their stored Freq.
                if (harm.Type != null)
                {
                    if (harm.Type == CrashHarmType)
                    {
                        freq = GetCrashHarmFreq();
                    }
                    else
                    {
                        // The bearing index comes from the point name of the pane's channel. A
                        // zero from getFreq skips this pane.
                        index = CommonUtils.GetPassportBearingIndex_ByPointName(Passport, SampleData.channels[chIdx].point);

                        freqStep = MathLib.getFreq(BearingLib, Passport, harm.Type, index, 1, fo, ref percent, ref needFiltered);

                        if (freqStep == 0)
                        {
                            continue;
                        }
                        freq = freqStep;
                    }
                }
                else
                {
                    freqStep = harm.Freq;

                    // A zero user frequency draws nothing, which also keeps the loop below from
                    // running without advancing.
                    if (freqStep == 0)
                    {
                        continue;
                    }
                    freq = freqStep;
                }

                maxFreq = SamplingFreq;

                // Caps the number of multiples at 100. Base 25 with SamplingFreq 25600 gives 25600
                // / 25 = 1024 > 100, so maxFreq becomes 2500 and lines go at 25, 50 … 2475.
                if (maxFreq / freqStep > 100) maxFreq = freqStep * 100;

                while (freq < maxFreq)
                {
                    // A negative base frequency stops the loop at once.
                    if (freq < 0) break;

                    // Density rule: with base 25, an X range of 0..1000 spans 40 steps and nothing
                    // is drawn; zoomed to 0..500 it spans 20, and the lines in view appear.
                    if ((freq >= pane.XAxis.Scale.Min) && (freq <= pane.XAxis.Scale.Max) && (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / freqStep < 30)
                    {
                        LineObj line2 = new LineObj(freq, pane.YAxis.Scale.Min, freq, pane.YAxis.Scale.Max);
                        line2.Line.Style = DashStyle.Dash;
                        line2.Line.Width = 1;
                        line2.Line.Color = harm.Color;
                        pane.GraphObjList.Add(line2);

                        // Side lines at freq − fo and freq + fo use a DashDotDot pattern and are
                        // not range-checked themselves.
                        if (checkBoxSubHarmonics.Checked)
                        {
                            line2 = new LineObj(freq - fo, pane.YAxis.Scale.Min, freq - fo, pane.YAxis.Scale.Max);
                            line2.Line.Style = DashStyle.DashDotDot;
                            line2.Line.Width = 1;
                            line2.Line.Color = harm.Color;
                            pane.GraphObjList.Add(line2);
                            line2 = new LineObj(freq + fo, pane.YAxis.Scale.Min, freq + fo, pane.YAxis.Scale.Max);
                            line2.Line.Style = DashStyle.DashDotDot;
                            line2.Line.Width = 1;
                            line2.Line.Color = harm.Color;
                            pane.GraphObjList.Add(line2);
                        }
                    }
                    freq += freqStep;
                }
            }
        }

        /// <summary>
        /// Adds the value typed in the frequency box as a new user harmonic.
        /// </summary>
        private void AddUserHarmFromButton()
        {
            AddUserHarm((double)numericUpDownHarmonics.Value);
        }

        /// <summary>
        /// Appends to AllHarmonics and listViewHarm together and checks the new item; callers
        /// redraw afterwards.
        /// </summary>
        private void AddUserHarm(double freq)
        {
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
            AllHarmonics.Add(new Harmonic(freq));
            listViewHarm.Items.Add(AllHarmonics.Last().Text);
            listViewHarm.Items[listViewHarm.Items.Count - 1].Checked = true;
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);
        }

        /// <summary>
        /// Fixed harmonics (index below FixedHarmsCount) cannot be edited. A user harmonic is
        /// replaced by a new Harmonic, and the list text is taken from it.
        /// </summary>
        private void EditUserHarm(int index, double newFreq)
        {
            if (index >= FixedHarmsCount)
            {
                AllHarmonics[index] = new Harmonic(newFreq);
                listViewHarm.Items[index].Text = AllHarmonics[index].Text;
            }
        }

        /// <summary>
        /// Skips fixed indexes and removes from the end of the array backwards. With ascending
        /// indexes, earlier removals then do not shift the positions still to be removed.
        /// </summary>
        private void RemoveUserHarmsAt(int[] indexes)
        {
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
            for (int i = indexes.Length - 1; i >= 0; i--)
            {
                if (indexes[i] >= FixedHarmsCount) RemoveUserHarm_Base(indexes[i]);
            }
            ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);
        }

        /// <summary>
        /// Removes every user harmonic, last first, and keeps the fixed ones.
        /// </summary>
        private void ClearUserHarms()
        {
            if (AllHarmonics.Count > FixedHarmsCount)
            {
                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
                for (int j = AllHarmonics.Count - 1; j >= FixedHarmsCount; j--)
                {
                    RemoveUserHarm_Base(j);
                }
                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);
            }
        }

        /// <summary>
        /// The one place where harmonic items are removed, which keeps AllHarmonics and
        /// listViewHarm aligned.
        /// </summary>
        private void RemoveUserHarm_Base(int index)
        {
            AllHarmonics.RemoveAt(index);
            listViewHarm.Items.RemoveAt(index);
        }

        private void buttonAddHarmonics_Click(object sender, EventArgs e)
        {
            AddUserHarmFromButton();

            OnGraphSettingsChangedEvent();
            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        private void numericUpDownHarmonics_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the frequency box acts like the add button.
            if (e.KeyChar == '\r') buttonAddHarmonics_Click(sender, e);
        }

        private void numericUpDownHarmonics_ValueChanged(object sender, EventArgs e)
        {
            // Raises only the settings event: the box value is saved in the settings but affects
            // no drawing until a harmonic is added from it.
            OnGraphSettingsChangedEvent();
        }

        /// <summary>
        /// Delete removes the selected user harmonics; F2 starts editing the first selected label.
        /// </summary>
        private void listViewHarm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ListViewHarm_RemoveSelectedHarms();
            }
            if (e.KeyCode == Keys.F2)
            {
                ListViewHarm_BeginEdit();
            }
        }

        /// <summary>
        /// Item index captured when a label edit starts and read back in
        /// listViewHarm_AfterLabelEdit.
        /// </summary>
        private int ListViewHarm_EditIndex;

        private void ListViewHarm_RemoveSelectedHarms()
        {
            RemoveUserHarmsAt(listViewHarm.SelectedIndices.Cast<int>().ToArray());
            // The selection is cleared after removal because the indexes have shifted.
            listViewHarm.SelectedIndices.Clear();

            OnGraphSettingsChangedEvent();
            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        private void ListViewHarm_ClearUserHarms()
        {
            ClearUserHarms();

            OnGraphSettingsChangedEvent();
            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        private void ListViewHarm_BeginEdit()
        {
            // Label editing is switched on only for one edit; listViewHarm_AfterLabelEdit switches
            // it off again.
            listViewHarm.LabelEdit = true;
            if (listViewHarm.SelectedIndices.Count > 0)
            {
                ListViewHarm_EditIndex = listViewHarm.SelectedIndices[0];
                listViewHarm.Items[ListViewHarm_EditIndex].BeginEdit();
            }
        }

        /// <summary>
        /// Parses the first space-separated word of the new label as the frequency, using the
        /// invariant culture: "12.5 …" gives 12.5, while "12,5" fails. The edit is always
        /// cancelled, so the typed text never stays. A user harmonic instead gets the text of its
        /// new Harmonic; a fixed one keeps its old text.
        /// </summary>
        private void listViewHarm_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            try
            {
                listViewHarm.LabelEdit = false;
                string[] label = e.Label.Split(' ');
                string value = label.Length > 0 ? label[0] : e.Label;
                var newFreq = double.Parse(value, CultureInfo.InvariantCulture);
                e.CancelEdit = true;

                if (ListViewHarm_EditIndex >= FixedHarmsCount)
                {
                    EditUserHarm(ListViewHarm_EditIndex, newFreq);
                    
                    OnGraphSettingsChangedEvent();
                    DrawHarmonicsAndStandart();
                    zg.Invalidate();
                }
            }
            catch
            {
                // Unparsable text, or a null Label when nothing was changed, ends up here, and the
                // old label stays.
                e.CancelEdit = true;
            }
        }

        private void добавитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Focuses the frequency box with its text selected, ready to type a value to add.
            numericUpDownHarmonics.Focus();
            numericUpDownHarmonics.Select(0, numericUpDownHarmonics.Text.Length);
        }

        private void изменитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewHarm_BeginEdit();
        }

        private void удалитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewHarm_RemoveSelectedHarms();
        }

        private void очиститьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewHarm_ClearUserHarms();
        }

        /// <summary>
        /// Reads a frequency from a file next to the sample. The last three characters of
        /// SampleFilePath are replaced with "frq", the first line is skipped and the second is
        /// converted with the current culture. A missing or empty file, or an unparsable line,
        /// returns 0.
        /// </summary>
        private double GetCrashHarmFreq()
        {
            double freq;
            try
            {
                using (var f = new StreamReader(SampleFilePath.Substring(0, SampleFilePath.Length - 3) + "frq"))
                {
                    while (!f.EndOfStream)
                    {
                        f.ReadLine();
                        freq = Convert.ToDouble(f.ReadLine());
                        return freq;
                    }
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Runs after a zoom or scroll. Overlays are removed, and each axis whose Scale box is
        /// unchecked is marked for an automatic range at the next AxisChange. The first pane's
        /// ranges are saved as SelectedGraphScale and overlays are redrawn against them. The
        /// parameters are not read, which lets zg_ScrollEvent call it with nulls.
        /// </summary>
        private void zg_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            foreach (var pane in zg.MasterPane.PaneList)
            {
                pane.GraphObjList.Clear();

                if (!checkBoxScaleY.Checked)
                {
                    pane.YAxis.Scale.MinAuto = true;
                    pane.YAxis.Scale.MaxAuto = true;
                }
                if (!checkBoxScaleX.Checked)
                {
                    pane.XAxis.Scale.MinAuto = true;
                    pane.XAxis.Scale.MaxAuto = true;
                }
            }

            if (zg.MasterPane.PaneList.Count > 0)
            {
                // Only the first pane's ranges are stored; the chart synchronises X and Y axes
                // across panes.
                SelectedGraphScale = new AxisScales(zg.MasterPane.PaneList[0]);

                OnGraphSettingsChangedEvent();
            }

            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        private void zg_ScrollEvent(object sender, ScrollEventArgs e)
        {
            zg_ZoomEvent(null, null, null);
        }

        private void checkBoxScale_CheckedChanged(object sender, EventArgs e)
        {
            // The Scale boxes take effect only in zg_ZoomEvent, so this handler only raises the
            // settings event.
            OnGraphSettingsChangedEvent();
        }

        private void checkBoxLog_CheckedChanged(object sender, EventArgs e)
        {
            // DrawParam sets the log axes, so a full redraw is needed.
            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        private void comboBoxFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVars_OnComboBoxFromChanged();

            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Sets textBoxTo to From × band ratio, rounded up: From 22 with ratio 2^(1/3) gives 27.72
        /// → 28, and From 44 with ratio 2 gives 88.
        /// </summary>
        private void UpdateVars_OnComboBoxFromChanged()
        {
            double par;
            switch (comboBoxPeriod.SelectedIndex)
            {
                case 1:
                    par = Math.Sqrt(2); // 24 полосы
                    break;
                case 2:
                    par = Math.Pow(2, 1.0 / 3.0); // 36 полос
                    break;
                default:
                    par = 2;
                    break;
            }
            if ((comboBoxFrom.SelectedItem != null) && (comboBoxFrom.SelectedItem.ToString() != ""))
            {
                double fromVal = double.Parse(comboBoxFrom.SelectedItem.ToString(), CultureInfo.InvariantCulture);
                textBoxTo.Text = Math.Ceiling(fromVal * par).ToString();
            }
        }

        /// <summary>
        /// Returns the text after the last comma, space included: "A, B" gives " B". Without a
        /// comma it returns an empty string.
        /// </summary>
        private string GetDimension(string s)
        {
            if (s.Contains(',')) return s.Substring(s.LastIndexOf(',') + 1);
            else return "";
        }

        /// <summary>
        /// Focuses the chart so arrow keys reach zg_KeyDown, and resets the point index so the
        /// crosshair follows the mouse. It returns false so ZedGraph's own mouse-move handling
        /// still runs.
        /// </summary>
        private bool zg_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            sender.Focus();
            PointF pt = new PointF(e.X, e.Y);

            LastTargetPointIndex = Int32.MinValue;
            DrawGraphTargetLinesAndInfo(pt, ref LastTargetPointIndex);

            return false;
        }

        /// <summary>
        /// Clears all pane objects and restores the overlays. For every pane with at least two
        /// points it draws a red crosshair at the chosen curve point, clamped into view, with an
        /// X/Y readout in the subtitle.
        /// </summary>
        private void DrawGraphTargetLinesAndInfo(PointF mousePt, ref int targetPointIndex)
        {
            LineObj line;
            double x, y;

            // Первым делом очищаем все ранее нанесённые линии на графики
            foreach (GraphPane pane in zg.MasterPane.PaneList)
            {
                pane.GraphObjList.Clear();
            }

            DrawHarmonicsAndStandart();

            foreach (GraphPane pane in zg.MasterPane.PaneList)
            {
                if ((pane.CurveList.Count == 0) || (pane.CurveList[0].Points.Count < 2)) continue;

                // Only the first usable pane searches by mouse. Its out value overwrites
                // targetPointIndex, so every later pane, and later arrow-key steps through
                // LastTargetPointIndex, use that same point index.
                if (targetPointIndex == Int32.MinValue)
                    GetGraphValuesUnderCursor_New(pane, mousePt, out x, out y, out targetPointIndex);
                else
                    GetGraphValuesUnderIndex(pane, targetPointIndex, out x, out y, out targetPointIndex);

                // The value is clamped so the crosshair stays inside the pane, and the readout
                // below shows the clamped value.
                if (y > pane.YAxis.Scale.Max) y = pane.YAxis.Scale.Max;
                if (y < pane.YAxis.Scale.Min) y = pane.YAxis.Scale.Min;

                line = new LineObj(pane.XAxis.Scale.Min, y, pane.XAxis.Scale.Max, y);
                line.Line.Style = DashStyle.Solid;
                line.Line.Color = Color.Red;
                pane.GraphObjList.Add(line);

                if (x > pane.XAxis.Scale.Max) x = pane.XAxis.Scale.Max;
                if (x < pane.XAxis.Scale.Min) x = pane.XAxis.Scale.Min;

                line = new LineObj(x, pane.YAxis.Scale.Min, x, pane.YAxis.Scale.Max);
                line.Line.Style = DashStyle.Solid;
                line.Line.Color = Color.Red;
                pane.GraphObjList.Add(line);
                string values = "X = " + Math.Round(x, 3) + GetDimension(pane.XAxis.Title.Text) + "     Y = " + Math.Round(y, 3) + GetDimension(pane.YAxis.Title.Text);
                // Modulation depth is added only in envelope mode, which is detected by comparing
                // the selected item's text with that mode's resource string.
                if ((string)comboBoxMode.SelectedItem == Properties.Resources.СпектрОгибающей)
                {
                    // Определение индекса глубины модуляции в процентах
                    try
                    {
                        double e1 = 0, e2 = 0;
                        string f2s;
                        // e2 is the mean of the six points at offsets −4..−2 and +2..+4 from the
                        // target; ±1 are skipped. e1 and e2 are levels in dB relative to 0.000001.
                        // A peak of 0.01 with a neighbour mean of 0.001 gives e1 = 80, e2 = 60 and
                        // a depth of 100 × 20 / 140 = 14.29%. A target within four points of
                        // either end throws, and the depth is left out.
                        for (int i = targetPointIndex - 4; i < targetPointIndex + 5; i++)
                        {
                            if ((i < (targetPointIndex - 1)) || (i > (targetPointIndex + 1)))
                                e2 = e2 + pane.CurveList[0].Points[i].Y / (2 * 3);
                        }
                        e1 = 20 * Math.Log10(pane.CurveList[0].Points[targetPointIndex].Y / 0.000001);
                        e2 = 20 * Math.Log10(e2 / 0.000001);

                        f2s = ((100 * (e1 - e2) / (e1 + e2)).ToString("0.00")) + "%";
                        values = values + "     " + Properties.Resources.ГлубинаМодуляции + " = " + f2s;
                    }
                    catch { }
                }
                pane.SubTitle.Text = values;
            }
            zg.Invalidate();
        }

        /// <summary>
        /// Finds the curve point the cursor points at. It converts positions 2 pixels left and
        /// right of the cursor to X values and takes the first point within half a point spacing of
        /// each. It then returns the most extreme point between them: the highest when the cursor
        /// is at or above y = 0, the lowest below it.
        /// </summary>
        private void GetGraphValuesUnderCursor_New(GraphPane pane, PointF mousePt, out double x, out double y, out int targetPointIndex)
        {
            double x_left, x_right, y_from_curvelist;
            int leftIdx = -1, rightIdx = -1;
            targetPointIndex = 0; // будет искомое значение

            // Half the X spacing of the first two points; every X lies within this distance of at
            // least one point.
            double rep = Math.Abs(pane.CurveList[0].Points[1].X - pane.CurveList[0].Points[0].X) * 0.5;

            mousePt.X -= 2; // Смещаем границы влево для обнаружения точки, точно совпадающей с курсором, в правом случае
            pane.ReverseTransform(mousePt, out x_left, out y);
            mousePt.X += 4; // Смещаем границы вправо для обнаружения точки, точно совпадающей с курсором, в левом случае
            pane.ReverseTransform(mousePt, out x_right, out y_from_curvelist);
            mousePt.X -= 2;

            // A cursor left of the axis snaps both ends to Min; one right of the axis puts both
            // one point spacing below Max.
            if (x_left < pane.XAxis.Scale.Min)
            {
                x_left = pane.XAxis.Scale.Min;
                x_right = pane.XAxis.Scale.Min;
            }
            else if (x_right > pane.XAxis.Scale.Max)
            {
                x_left = pane.XAxis.Scale.Max - 2 * rep;
                x_right = pane.XAxis.Scale.Max - 2 * rep;
            }

            // Далее гарантируется, что x_left <= x_right и значения обоих - строго из диапазона графика

            // Теоретически, за основу можно брать как точку, лежащую левее, для которой x_left <= point.x <= x_right, так и точку, лежащую правее, так как мы возвращаем только индекс и значения точки с графика.

            for (int i = 0; i < pane.CurveList[0].Points.Count; i++)
            {
                // The scan stops at the first point near x_right, so leftIdx and rightIdx bound
                // the candidate points. For example, points spaced 1 apart from 0 (rep 0.5) with
                // ends 100.1 and 100.7 give leftIdx 100 and rightIdx 101.
                if (Math.Abs(pane.CurveList[0].Points[i].X - x_left) <= rep)
                {
                    if (leftIdx == -1)
                    {
                        leftIdx = i;
                    }
                }

                if (Math.Abs(pane.CurveList[0].Points[i].X - x_right) <= rep)
                {
                    if (rightIdx == -1)
                    {
                        rightIdx = i;
                        break;
                    }
                }
            }

            // This happens when a point lies near x_left but none near x_right; the first curve
            // point is then returned.
            if (leftIdx > rightIdx) // На этом графике нет ни одной точки x, для которой выполняется x_left <= x <= x_right
            {
                x = pane.CurveList[0].Points[targetPointIndex].X;
                y = pane.CurveList[0].Points[targetPointIndex].Y;
                return;
            }



            // If neither end matched, leftIdx becomes 0 while rightIdx stays -1. The midpoint (0 +
            // −1) / 2 is then 0 in integer division and the searches below do nothing, so point 0
            // is returned.
            if (leftIdx < 0) leftIdx = 0;
            if (rightIdx > (pane.CurveList[0].Points.Count - 1)) rightIdx = pane.CurveList[0].Points.Count - 1;

            // Далее гарантируется, что в диапазоне от leftIdx до rightIdx индекс (индексы) искомой точки - строго внутри этого диапазона.
            // Остаётся только найти желаемую точку (при равенстве по y берётся левая точка)



            double max_value = 0;
            // The midpoint stays the answer when no point in the range is above 0 (or below it, in
            // the minimum search). Ties keep the leftmost extreme because the comparisons are
            // strict.
            targetPointIndex = (leftIdx + rightIdx) / 2; // Нетривиальное значение в случае, если на искомом диапазоне есть несколько точек с максимальным значением.

            // y here is the cursor's Y from ReverseTransform, not a curve value.
            if (y >= 0) // Ищем по максимуму
            {
                for (int i = leftIdx; i <= rightIdx; i++)
                {
                    if (pane.CurveList[0].Points[i].Y > max_value)
                    {
                        max_value = pane.CurveList[0].Points[i].Y;
                        targetPointIndex = i;
                    }
                }
            }
            else // Ищем по минимуму
            {
                for (int i = leftIdx; i <= rightIdx; i++)
                {
                    if (pane.CurveList[0].Points[i].Y < max_value)
                    {
                        max_value = pane.CurveList[0].Points[i].Y;
                        targetPointIndex = i;
                    }
                }
            }

            x = pane.CurveList[0].Points[targetPointIndex].X;
            y = pane.CurveList[0].Points[targetPointIndex].Y;
        }


        /// <summary>
        /// Keyboard stepping: clamps the index into the curve's point range, so repeated arrow
        /// presses stop at the first or last point.
        /// </summary>
        private void GetGraphValuesUnderIndex(GraphPane pane, int rawTargetPointIndex, out double x, out double y, out int targetPointIndex)
        {
            if (rawTargetPointIndex < 0) rawTargetPointIndex = 0;
            else if (rawTargetPointIndex >= pane.CurveList[0].Points.Count) rawTargetPointIndex = pane.CurveList[0].Points.Count - 1;

            x = pane.CurveList[0].Points[rawTargetPointIndex].X;
            y = pane.CurveList[0].Points[rawTargetPointIndex].Y;
            targetPointIndex = rawTargetPointIndex;
        }

        /// <summary>
        /// Adjusts ZedGraph's built-in context menu each time it opens. It adds show-harmonics and
        /// frequency-list entries at the top, relabels the built-in entries with localised strings
        /// and removes one. It then adds a scale reset at the end and, in standard mode, a standard
        /// reset; each new item's Tag holds the mouse point for its click handler.
        /// </summary>
        private void zg_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            ToolStripMenuItem item;

            // The loop is left right after Remove because the item collection is being enumerated.
            foreach (ToolStripMenuItem tsmi in menuStrip.Items)
                if ((string)tsmi.Tag == "show_val") { menuStrip.Items.Remove(tsmi); break; }

            item = new ToolStripMenuItem();
            item.Name = "show_harm";
            item.Tag = mousePt;
            // Picking a harmonic from the curve is offered in modes 1, 2 and 5, where overlays
            // exist.
            item.Enabled = ((comboBoxMode.SelectedIndex > 0) && (comboBoxMode.SelectedIndex < 3)) || (comboBoxMode.SelectedIndex == 5);
            item.Text = Properties.Resources.ГармоникиОтсюдаПоказать;
            item.Click += ShowHarmFromClickedPoint;
            menuStrip.Items.Insert(0, item);

            item = new ToolStripMenuItem();
            item.Name = "show_freqs";
            item.Tag = mousePt;
            item.Enabled = !IsSampleFastView;
            item.Text = Properties.Resources.СписокЧастот;
            item.Click += showFreqs;
            menuStrip.Items.Insert(1, item);

            // These renames go by position and count on the built-in entries sitting at indexes 2
            // to 8 after the two insertions; another menu layout would relabel the wrong entries.
            menuStrip.Items[2].Text = Properties.Resources.Копировать;
            menuStrip.Items[3].Text = Properties.Resources.РисунокСохранитьКак;
            menuStrip.Items[4].Text = Properties.Resources.ПараметрыСтраницы;
            menuStrip.Items[5].Text = Properties.Resources.Печать;
            menuStrip.Items[6].Text = Properties.Resources.ОтменитьПоследнееМасштабирование;
            menuStrip.Items[7].Text = Properties.Resources.ОтменитьВсёМасштабированиеПанорамирование;
            menuStrip.Items.RemoveAt(8);
            item = new ToolStripMenuItem();
            item.Name = "reset_scale";
            item.Tag = mousePt;
            item.Text = Properties.Resources.УстановитьМасштабПоУмолчанию;
            item.Click += ResetScale;
            menuStrip.Items.Add(item);
            // The standard reset goes in at position 2, after the two new entries. It is enabled
            // only when the standard spectrum is file-based or edited.
            if (comboBoxMode.SelectedIndex == 5)
            {
                item = new ToolStripMenuItem();
                item.Name = "reset_standart";
                item.Tag = mousePt;
                item.Enabled = IsUsingCustomStandartSpectrum;
                item.Text = Properties.Resources.УстановитьОпорныйСпектрПоУмолчанию;
                item.Click += ResetStandart;
                menuStrip.Items.Insert(2, item);
            }
        }

        /// <summary>
        /// Adds a user harmonic at the X of the curve point found where the menu was opened, using
        /// the same snapping as the crosshair.
        /// </summary>
        protected void ShowHarmFromClickedPoint(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                Point mousePt = (Point)((ToolStripMenuItem)sender).Tag;
                GraphPane pane = zg.MasterPane.FindChartRect(mousePt);
                if (pane != null)
                {
                    double x, y;
                    int targetPointIndex;
                    GetGraphValuesUnderCursor_New(pane, mousePt, out x, out y, out targetPointIndex);

                    AddUserHarm(x);

                    OnGraphSettingsChangedEvent();
                    DrawHarmonicsAndStandart();
                    zg.Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns every pane to the range derived from its data, forgets the saved scale and
        /// redraws the overlays.
        /// </summary>
        protected void ResetScale(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                foreach (GraphPane pane in zg.MasterPane.PaneList)
                {
                    SetScaleToDefault(pane);
                    pane.GraphObjList.Clear();
                }
                SelectedGraphScale = null;

                OnGraphSettingsChangedEvent();

                DrawHarmonicsAndStandart();
                zg.Invalidate();
            }
        }

        /// <summary>
        /// Deletes the file, regenerates the spectrum from the current signal and unit, and clears
        /// the custom flag, so DrawGraph may rebuild it again on later signal or unit changes.
        /// </summary>
        protected void ResetStandart(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                if (File.Exists(DBPath + UnitPath + "\\standart.spk")) File.Delete(DBPath + UnitPath + "\\standart.spk");
                StandartSpectrum = makeStandart();
                IsUsingCustomStandartSpectrum = false;
                DrawHarmonicsAndStandart();
                zg.Invalidate();
            }
        }

        public void Open()
        {
            Show();
            Focus();
        }

        public void Close()
        {
            // Only hides the control; it stays alive and Open shows it again.
            Hide();
        }

        private void checkBoxSubHarmonics_CheckedChanged(object sender, EventArgs e)
        {
            OnGraphSettingsChangedEvent();
            DrawHarmonicsAndStandart();
            zg.Invalidate();
        }

        /// <summary>
        /// Shows frequencies for the channel of the pane where the menu was opened, in a separate
        /// window. Slot 0 is the rotation frequency; slots 1–4 multiply it by the BPFI, BPFO, BSF
        /// and FTF values of the matching library bearing. Slot 5 uses the unit's shovel value, and
        /// slot 6 its stator value, or its rotor value when stator is 0. Each slot has its own try,
        /// so a failure leaves -1 there and the other slots still fill.
        /// </summary>
        private void showFreqs(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                double[] freqs = new double[7];
                // -1 marks a frequency that could not be determined.
                for (int i = 0; i < 7; i++) freqs[i] = -1;

                Point mousePt;
                GraphPane pane;
                mousePt = (Point)((ToolStripMenuItem)sender).Tag;
                pane = zg.MasterPane.FindChartRect(mousePt);
                if (pane != null)
                {
                    int chIdx = (int)pane.Tag;
                    try
                    {
                        freqs[0] = MathLib.findHarmonicF(ref SampleData.channels[chIdx].sp, 1, SamplingFreq, Passport.F / 60.0, Passport.RF, Passport.CF);
                    }
                    catch { }
                    Bearing bear = null;
                    try
                    {
                        // Every library entry whose name equals the bearing mark is applied, so
                        // among duplicates the last one wins; an empty mark leaves slots 1–4 at
                        // -1.
                        bear = CommonUtils.GetPassportBearing_ByPointName(Passport, SampleData.channels[chIdx].point);
                        if (bear.mark != "")
                        {
                            for (int i = 0; i < BearingLib.Count; i++)
                                if (bear.mark == BearingLib[i].name)
                                {
                                    freqs[1] = BearingLib[i].BPFI * freqs[0];
                                    freqs[2] = BearingLib[i].BPFO * freqs[0];
                                    freqs[3] = BearingLib[i].BSF * freqs[0];
                                    freqs[4] = BearingLib[i].FTF * freqs[0];
                                }
                        }
                    }
                    catch { }
                    try
                    {
                        // If the bearing lookup failed, bear is null, and this slot and the next
                        // stay -1.
                        freqs[5] = bear.unit.shovel * freqs[0];
                    }
                    catch { }
                    try
                    {
                        double temp;
                        if (bear.unit.stator == 0)
                            temp = bear.unit.rotor;
                        else
                            temp = bear.unit.stator;
                        freqs[6] = temp * freqs[0];
                    }
                    catch { }
                    var form = new Freqs(freqs, Path.GetFileName(UnitPath), SampleData.channels[chIdx].point + ", " + MathLib.DirectionToString(SampleData.channels[chIdx].direction, true));
                    form.Show();
                }
            }
        }

    #region Reaction to graph keyboard commands

        /// <summary>
        /// Marks arrow keys as input keys, so they reach zg_KeyDown instead of moving focus between
        /// controls.
        /// </summary>
        private void zg_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Plus and minus nudge the last harmonic by 0.5, but only in spectrum mode (1); left and
        /// right step the crosshair by one point.
        /// </summary>
        private void zg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract)
            {
                if (comboBoxMode.SelectedIndex == 1)
                {
                    // With no user harmonic yet, one is first created from the frequency box, so
                    // the nudge always has a user harmonic to change.
                    if (AllHarmonics.Count <= FixedHarmsCount)
                    {
                        AddUserHarmFromButton();
                    }
                    // Example: a last harmonic of 50 becomes 50.5 with plus; at 0.3, minus would
                    // give −0.2, which is rejected, and nothing changes.
                    double newval = AllHarmonics.Last().Freq + ((e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.Add) ? 0.5 : -0.5);

                    if (newval >= 0)
                    {
                        EditUserHarm(AllHarmonics.Count - 1, newval);
                        // Keeps the frequency box in step; setting Value also raises its
                        // ValueChanged handler.
                        numericUpDownHarmonics.Value = (decimal)newval;

                        OnGraphSettingsChangedEvent();
                        DrawHarmonicsAndStandart();
                        zg.Invalidate();
                    }
                }
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // The step is applied to the remembered index and then clamped by
                // GetGraphValuesUnderIndex; mousePt is not used on this path.
                LastTargetPointIndex += (e.KeyCode == Keys.Left) ? -1 : 1;
                DrawGraphTargetLinesAndInfo(PointF.Empty, ref LastTargetPointIndex);
            }
        }

    #endregion

        /// <summary>
        /// Standard-mode editing: a click sets the level of the band under the cursor to the
        /// cursor's Y, reconnects both risers and saves the whole standard to the unit's file.
        /// </summary>
        private void zg_MouseClick(object sender, MouseEventArgs e)
        {
            if (comboBoxMode.SelectedIndex != 5) return;

            Point pt = e.Location;

            GraphPane pane = zg.MasterPane.FindChartRect(pt);
            if (pane != null)
            {
                double x = 0, rightX = 0, y = 0;
                int chIdx = (int)pane.Tag;
                pane.ReverseTransform(pt, out x, out y);

                // Finds the horizontal segment that strictly spans the click's X; a click exactly
                // on a band edge matches no band.
                foreach (LineObj curve in StandartSpectrum[chIdx])
                {
                    if ((curve.Location.X < x) && (curve.Location.X2 > x))
                    {
                        // Location.Y and Location.Y1 are both set to the new level; x and rightX
                        // become the band's edges for the riser searches.
                        curve.Location.Y = y;
                        curve.Location.Y1 = y;
                        x = curve.Location.X;
                        rightX = curve.Location.X2;
                    }
                }

                // The left riser keeps its end at the previous band's level (Y) and takes the new
                // level as its other end. It is replaced by a new LineObj, and the loop breaks
                // right after Add and Remove because the list is being enumerated.
                foreach (LineObj curve in StandartSpectrum[chIdx])
                {
                    if ((curve.Location.X == x) && (curve.Location.X2 == x))
                    {
                        LineObj l = new LineObj(x, curve.Location.Y, x, y);
                        l.Line.Style = DashStyle.Solid;
                        l.Line.Width = 2;
                        l.Line.Color = Color.Red;
                        StandartSpectrum[chIdx].Add(l);
                        StandartSpectrum[chIdx].Remove(curve);
                        break;
                    }
                }

                // The right riser keeps the next band's level (Y2) and now starts at the new
                // level. The last band has no right riser, so nothing is replaced there.
                foreach (LineObj curve in StandartSpectrum[chIdx])
                {
                    if ((curve.Location.X == rightX) && (curve.Location.X2 == rightX))
                    {
                        LineObj l = new LineObj(rightX, y, rightX, curve.Location.Y2);
                        l.Line.Style = DashStyle.Solid;
                        l.Line.Width = 2;
                        l.Line.Color = Color.Red;
                        StandartSpectrum[chIdx].Add(l);
                        StandartSpectrum[chIdx].Remove(curve);
                        break;
                    }
                }

                // A failed save is ignored: the edit stays in memory and the spectrum counts as
                // custom either way. No redraw happens here, so the change shows at the next
                // overlay redraw, such as the next mouse move.
                try
                {
                    CommonUtils.saveStandart(DBPath + UnitPath + "\\standart.spk", StandartSpectrum);
                }
                catch { }
                IsUsingCustomStandartSpectrum = true;
            }
        }

        /// <summary>
        /// Public: pushes the defaults into the controls, notifies and redraws. User harmonics
        /// already in the list are kept, since the defaults add none.
        /// </summary>
        public void ResetGraphSettings()
        {
            InitialGraphSettings = GetDefaultGraphSettings();
            AcceptInitialGraphSettings();
            OnGraphSettingsChangedEvent();
            RedrawAll();
        }

        /// <summary>
        /// Snapshot of the current control state for the host; AcceptInitialGraphSettings applies
        /// such an object back.
        /// </summary>
        public ViewSampleSettings GetGraphSettings()
        {
            ViewSampleSettings gs = new ViewSampleSettings();

            // In trend mode View re-checks every channel on each call, so the stored channel set
            // is just {0}.
            gs.CheckedChannelsIndexes = TrendFlag ? new int[1] : listViewChannels.CheckedIndices.Cast<int>().ToArray();
            gs.Mode = comboBoxMode.SelectedIndex;
            gs.Unit = comboBoxUnit.SelectedIndex;
            gs.Detector = comboBoxDetector.SelectedIndex;
            gs.Limit = comboBoxLimit.SelectedIndex;
            gs.Signal = comboBoxSignal.SelectedIndex;
            gs.Period = comboBoxPeriod.SelectedIndex;
            gs.From = comboBoxFrom.SelectedIndex;
            gs.ScaleX = checkBoxScaleX.Checked;
            gs.ScaleY = checkBoxScaleY.Checked;
            gs.LogX = checkBoxLogX.Checked;
            gs.LogY = checkBoxLogY.Checked;

            // GetRange gives a new list holding the same Harmonic objects as AllHarmonics.
            gs.UserHarmonics = AllHarmonics.GetRange(FixedHarmsCount, AllHarmonics.Count - FixedHarmsCount);
            gs.CheckedHarmonicsIndexes = listViewHarm.CheckedIndices.Cast<int>().ToArray();
            gs.UserFreq = numericUpDownHarmonics.Value;

            gs.SubHarmonics = checkBoxSubHarmonics.Checked;

            gs.SelectedGraphScale = (SelectedGraphScale != null) ? new AxisScales(SelectedGraphScale) : null;

            return gs;
        }

        /// <summary>
        /// Defaults: channel 0 checked, mode 0, first unit, detector 1, limit 2 (1001 bins), first
        /// signal, period 2 and the first From entry. Both Scale boxes are on, log axes are off and
        /// there are no user harmonics.
        /// </summary>
        private ViewSampleSettings GetDefaultGraphSettings()
        {
            ViewSampleSettings gs = new ViewSampleSettings();

            gs.CheckedChannelsIndexes = new int[1];
            gs.Mode = 0; 
            gs.Unit = 0;
            gs.Detector = 1;
            gs.Limit = 2;
            gs.Signal = 0;
            gs.Period = 2;
            gs.From = 0;
            gs.ScaleX = true;
            gs.ScaleY = true;
            gs.LogX = false;
            gs.LogY = false;

            gs.UserHarmonics = new List<Harmonic>();
            gs.CheckedHarmonicsIndexes = new int[0];
            gs.UserFreq = 0; 

            gs.SubHarmonics = false;

            gs.SelectedGraphScale = null;

            return gs;
        }

        /// <summary>
        /// Applies InitialGraphSettings to the controls with their change handlers detached, so no
        /// intermediate redraw happens; the caller redraws afterwards.
        /// </summary>
        private void AcceptInitialGraphSettings()
        {
            ViewSampleSettings gs = InitialGraphSettings;

            if (IsSampleFastView) // Для sample fast view убираем возможность добавить свои гармоники
            {
                AllHarmonics.Clear();
                // FixedHarmsCount becomes 0, so any harmonic added later in fast view counts as a
                // user harmonic.
                FixedHarmsCount = AllHarmonics.Count;

                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
                listViewHarm.Items.Clear();
                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);
            }

            if (TrendFlag)
            {
                // Trend mode fixes the mode, so the box is disabled.
                comboBoxMode.Enabled = false;
            }


            comboBoxMode.SelectedIndexChanged -= comboBoxMode_SelectedIndexChanged;
            comboBoxLimit.SelectedIndexChanged -= comboBoxLimit_SelectedIndexChanged;
            comboBoxSignal.SelectedIndexChanged -= comboBoxSignal_SelectedIndexChanged;
            comboBoxUnit.SelectedIndexChanged -= comboBoxUnit_SelectedIndexChanged;
            comboBoxDetector.SelectedIndexChanged -= comboBoxDetector_SelectedIndexChanged;
            // The mode change refills the From list, which would redraw before the detector is set.
            comboBoxPeriod.SelectedIndexChanged -= comboBoxPeriod_SelectedIndexChanged;
            comboBoxFrom.SelectedIndexChanged -= comboBoxFrom_SelectedIndexChanged;

            if (TrendFlag) comboBoxMode.SelectedIndex = (Trend_SpectrumFlag ? 1 : 0); else comboBoxMode.SelectedIndex = gs.Mode; // 3 - Power spectrum, для тренда спектра по трём осям не определён
            // Called directly because the handler is detached; it enables the controls for the
            // mode and may refill the From list.
            UpdateVars_OnComboBoxModeChanged();
            comboBoxLimit.SelectedIndex = gs.Limit;
            comboBoxSignal.SelectedIndex = gs.Signal;
            // Must come before the unit and detector are set: it rebuilds the unit list and sets
            // the signal's default detector, which the saved values then override.
            UpdateVars_OnComboBoxSignalChanged();
            comboBoxUnit.SelectedIndex = gs.Unit;
            comboBoxDetector.SelectedIndex = gs.Detector;

            comboBoxMode.SelectedIndexChanged += comboBoxMode_SelectedIndexChanged;
            comboBoxLimit.SelectedIndexChanged += comboBoxLimit_SelectedIndexChanged;
            comboBoxSignal.SelectedIndexChanged += comboBoxSignal_SelectedIndexChanged;
            comboBoxUnit.SelectedIndexChanged += comboBoxUnit_SelectedIndexChanged;
            comboBoxDetector.SelectedIndexChanged += comboBoxDetector_SelectedIndexChanged;



            // Period first, then its From list, then the From index and the To text derived from
            // it; each step reads the one before.
            comboBoxPeriod.SelectedIndex = gs.Period;
            UpdateVars_OnComboBoxPeriodChanged();
            comboBoxFrom.SelectedIndex = gs.From;
            UpdateVars_OnComboBoxFromChanged();

            comboBoxPeriod.SelectedIndexChanged += comboBoxPeriod_SelectedIndexChanged;
            comboBoxFrom.SelectedIndexChanged += comboBoxFrom_SelectedIndexChanged;

            // The check boxes are set with their handlers detached, for the same reason as the
            // combo boxes.
            checkBoxScaleX.CheckedChanged -= checkBoxScale_CheckedChanged;
            checkBoxScaleY.CheckedChanged -= checkBoxScale_CheckedChanged;
            checkBoxLogX.CheckedChanged -= checkBoxLog_CheckedChanged;
            checkBoxLogY.CheckedChanged -= checkBoxLog_CheckedChanged;

            checkBoxScaleX.Checked = gs.ScaleX;
            checkBoxScaleY.Checked = gs.ScaleY;
            checkBoxLogX.Checked = gs.LogX;
            checkBoxLogY.Checked = gs.LogY;

            checkBoxScaleX.CheckedChanged += checkBoxScale_CheckedChanged;
            checkBoxScaleY.CheckedChanged += checkBoxScale_CheckedChanged;
            checkBoxLogX.CheckedChanged += checkBoxLog_CheckedChanged;
            checkBoxLogY.CheckedChanged += checkBoxLog_CheckedChanged;

            if (!IsSampleFastView) // Для sample fast view убираем возможность добавить свои гармоники
            {
                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(false);
                numericUpDownHarmonics.ValueChanged -= numericUpDownHarmonics_ValueChanged;
                checkBoxSubHarmonics.CheckedChanged -= checkBoxSubHarmonics_CheckedChanged;
                AllHarmonics.AddRange(gs.UserHarmonics);
                foreach (Harmonic harm in gs.UserHarmonics) listViewHarm.Items.Add(harm.Text);
                // Checked indexes count the fixed harmonics too. An index past the end of the list
                // throws here, since nothing catches it.
                foreach (int i in gs.CheckedHarmonicsIndexes) listViewHarm.Items[i].Checked = true;
                numericUpDownHarmonics.Value = gs.UserFreq;

                checkBoxSubHarmonics.Checked = gs.SubHarmonics;

                ListViewHarm_MultiselectCtrl.Set_ItemCheckHandler_Right(true);
                numericUpDownHarmonics.ValueChanged += numericUpDownHarmonics_ValueChanged;
                checkBoxSubHarmonics.CheckedChanged += checkBoxSubHarmonics_CheckedChanged;
            }

            // A saved zoom is restored only for normal sample views.
            if (TrendFlag || IsSampleFastView) SelectedGraphScale = null;
            else SelectedGraphScale = (gs.SelectedGraphScale != null) ? new AxisScales(gs.SelectedGraphScale) : null;

            // Notifies the host once all values are in place.
            OnGraphSettingsChangedEvent();
        }

        private void OnGraphSettingsChangedEvent()
        {
            // Null-conditional invoke: with no subscriber, nothing happens.
            GraphSettingsChangedEvent?.Invoke(this);
        }

        /// <summary>
        /// Export: builds a table whose first row is the bin index (spectra) or the time in seconds
        /// (signals). Each further row is the raw array of one curve drawn in the last redraw. The
        /// table then goes to the data dialog, which opens modally.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (DataForExport.Count == 0) return;
            // The column count comes from the first array, and every later array is read to that
            // same length.
            int len = DataForExport[0].Item2.Length;
            string[] rowNames = new string[DataForExport.Count+1];
            string[,] data=new string[DataForExport.Count + 1,len];
            if (DataForExport_SpectrumFlag)
            {
                rowNames[0] = Localization.Resources.ЧастотаГц;
                // Spectrum columns are labelled with the bin index i, which equals the plotted
                // frequency only when the spectrum length is half the sampling frequency (see
                // DrawSpectrum).
                for(int i=0;i<len;i++)data[0,i]=i.ToString();
            }
            else
            {
                rowNames[0] = Properties.Resources.ВремяС;
                // Time column i is i / SamplingFreq: with 25600, i = 256 gives 0.01.
                for(int i=0;i<len;i++)data[0,i]=(i/(double)SamplingFreq).ToString();
            }
            for (int i=0; i<DataForExport.Count; i++)
            {
                rowNames[i+1]=DataForExport[i].Item1;
                for (int j = 0; j < len; j++) data[i+1, j] = DataForExport[i].Item2[j].ToString();
            }
            // A dummy worker is replaced by the real one it carries, and that worker is passed to
            // the dialog.
            ProgressShowWorker progress = (ProgressShowWorker is ProgressShowWorker_Dummy) ? ((ProgressShowWorker_Dummy)ProgressShowWorker).ProgressShowWorkerNotDummy : ProgressShowWorker;
            string title = Title;
            // Outside trend mode only the first title line, the sample text, is kept.
            if (!TrendFlag) title = title.Split('\n')[0];
            SampleData frm = new SampleData(SaveFileDialogLink, progress, title, rowNames, data);
            frm.ShowDialog(this);
        }

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which holds the context menu and tooltip, before the
        /// base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: the chart fills the top, and a four-column panel at the bottom
        /// holds the channel list, transform boxes, band and scale options, and harmonics; the
        /// export button sits over the chart's lower right. Initial states set here include the
        /// disabled period box and harmonics group, both Scale boxes checked, Shift for panning and
        /// axes synchronised across panes. UpdateVars_OnComboBoxPeriodChanged replaces
        /// comboBoxFrom's initial items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new GroupBox();
            this.listViewChannels = new ListView();
            this.groupBoxTransform = new GroupBox();
            this.comboBoxSignal = new ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxLimit = new ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxDetector = new ComboBox();
            this.comboBoxUnit = new ComboBox();
            this.comboBoxMode = new ComboBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.groupBoxPeriod = new GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTo = new TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxFrom = new ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxPeriod = new ComboBox();
            this.checkBoxScaleX = new CheckBox();
            this.checkBoxScaleY = new CheckBox();
            this.checkBoxLogY = new CheckBox();
            this.checkBoxLogX = new CheckBox();
            this.groupBoxHarm = new GroupBox();
            this.listViewHarm = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.добавитьToolStripMenuItem = new ToolStripMenuItem();
            this.изменитьToolStripMenuItem = new ToolStripMenuItem();
            this.удалитьToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.очиститьToolStripMenuItem = new ToolStripMenuItem();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownHarmonics = new NumericUpDown();
            this.buttonAddHarmonics = new Button();
            this.checkBoxSubHarmonics = new CheckBox();
            this.toolTip1 = new ToolTip(this.components);
            this.zg = new ZedGraphControl();
            this.button1 = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBoxTransform.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxPeriod.SuspendLayout();
            this.groupBoxHarm.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownHarmonics)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewChannels);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(352, 142);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Properties.Resources.Каналы;
            // 
            // listViewChannels
            // 
            this.listViewChannels.CheckBoxes = true;
            this.listViewChannels.Dock = DockStyle.Fill;
            this.listViewChannels.Location = new Point(3, 16);
            this.listViewChannels.Name = "listViewChannels";
            this.listViewChannels.Size = new Size(346, 123);
            this.listViewChannels.TabIndex = 2;
            this.listViewChannels.UseCompatibleStateImageBehavior = false;
            this.listViewChannels.View = System.Windows.Forms.View.List;
            // 
            // groupBoxTransform
            // 
            this.groupBoxTransform.Controls.Add(this.comboBoxSignal);
            this.groupBoxTransform.Controls.Add(this.label10);
            this.groupBoxTransform.Controls.Add(this.comboBoxLimit);
            this.groupBoxTransform.Controls.Add(this.label7);
            this.groupBoxTransform.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxTransform.Controls.Add(this.comboBoxMode);
            this.groupBoxTransform.Dock = DockStyle.Fill;
            this.groupBoxTransform.Location = new Point(361, 3);
            this.groupBoxTransform.Name = "groupBoxTransform";
            this.groupBoxTransform.Size = new Size(173, 142);
            this.groupBoxTransform.TabIndex = 6;
            this.groupBoxTransform.TabStop = false;
            this.groupBoxTransform.Text = Properties.Resources.Преобразования;
            // 
            // comboBoxSignal
            // 
            this.comboBoxSignal.Dock = DockStyle.Top;
            this.comboBoxSignal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSignal.FormattingEnabled = true;
            this.comboBoxSignal.Items.AddRange(new object[] {
                Localization.Resources.Ускорение,
                Localization.Resources.Скорость,
                Localization.Resources.Перемещение});
            this.comboBoxSignal.Location = new Point(3, 118);
            this.comboBoxSignal.Name = "comboBoxSignal";
            this.comboBoxSignal.Size = new Size(167, 21);
            this.comboBoxSignal.TabIndex = 18;
            this.comboBoxSignal.SelectedIndexChanged += new EventHandler(this.comboBoxSignal_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = DockStyle.Top;
            this.label10.Location = new Point(3, 105);
            this.label10.Margin = new Padding(6);
            this.label10.Name = "label10";
            this.label10.Size = new Size(58, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = Properties.Resources.Параметр;
            // 
            // comboBoxLimit
            // 
            this.comboBoxLimit.Dock = DockStyle.Top;
            this.comboBoxLimit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLimit.FormattingEnabled = true;
            this.comboBoxLimit.Items.AddRange(new object[] {
                Properties.Resources._300Гц,
                Properties.Resources._500Гц,
                Properties.Resources._1000Гц,
                Properties.Resources._3000Гц,
                Properties.Resources._5000Гц,
                Properties.Resources.БезФильтра});
            this.comboBoxLimit.Location = new Point(3, 84);
            this.comboBoxLimit.Name = "comboBoxLimit";
            this.comboBoxLimit.Size = new Size(167, 21);
            this.comboBoxLimit.TabIndex = 24;
            this.comboBoxLimit.SelectedIndexChanged += new EventHandler(this.comboBoxLimit_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = DockStyle.Top;
            this.label7.Location = new Point(3, 71);
            this.label7.Margin = new Padding(6);
            this.label7.Name = "label7";
            this.label7.Size = new Size(45, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = Properties.Resources.Предел;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxDetector, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxUnit, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Top;
            this.tableLayoutPanel2.Location = new Point(3, 37);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 13F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel2.Size = new Size(167, 34);
            this.tableLayoutPanel2.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = DockStyle.Top;
            this.label8.Location = new Point(83, 0);
            this.label8.Margin = new Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(84, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = Properties.Resources.Детектор;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = DockStyle.Top;
            this.label6.Location = new Point(0, 0);
            this.label6.Margin = new Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(83, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = Properties.Resources.Единицы;
            // 
            // comboBoxDetector
            // 
            this.comboBoxDetector.Dock = DockStyle.Top;
            this.comboBoxDetector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDetector.FormattingEnabled = true;
            this.comboBoxDetector.Items.AddRange(new object[] {
                Properties.Resources.СКЗ,
                Properties.Resources.Пик,
                Properties.Resources.ПикПик});
            this.comboBoxDetector.Location = new Point(84, 13);
            this.comboBoxDetector.Margin = new Padding(1, 0, 0, 0);
            this.comboBoxDetector.Name = "comboBoxDetector";
            this.comboBoxDetector.Size = new Size(83, 21);
            this.comboBoxDetector.TabIndex = 25;
            this.comboBoxDetector.SelectedIndexChanged += new EventHandler(this.comboBoxDetector_SelectedIndexChanged);
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.Dock = DockStyle.Fill;
            this.comboBoxUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Location = new Point(0, 13);
            this.comboBoxUnit.Margin = new Padding(0, 0, 1, 0);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new Size(82, 21);
            this.comboBoxUnit.TabIndex = 24;
            this.comboBoxUnit.SelectedIndexChanged += new EventHandler(this.comboBoxUnit_SelectedIndexChanged);
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.Dock = DockStyle.Top;
            this.comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
                Localization.Resources.Сигнал,
                Properties.Resources.Спектр,
                Properties.Resources.СпектрОгибающей,
                Properties.Resources.МощностьВПолосах,
                Properties.Resources.Фаза,
                Properties.Resources.ОпорныйСпектр});
            this.comboBoxMode.Location = new Point(3, 16);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new Size(167, 21);
            this.comboBoxMode.TabIndex = 20;
            this.comboBoxMode.SelectedIndexChanged += new EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxTransform, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxPeriod, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxHarm, 3, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new Point(0, 572);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(1024, 148);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // groupBoxPeriod
            // 
            this.groupBoxPeriod.Controls.Add(this.label2);
            this.groupBoxPeriod.Controls.Add(this.textBoxTo);
            this.groupBoxPeriod.Controls.Add(this.label5);
            this.groupBoxPeriod.Controls.Add(this.label4);
            this.groupBoxPeriod.Controls.Add(this.comboBoxFrom);
            this.groupBoxPeriod.Controls.Add(this.label3);
            this.groupBoxPeriod.Controls.Add(this.comboBoxPeriod);
            this.groupBoxPeriod.Controls.Add(this.checkBoxScaleX);
            this.groupBoxPeriod.Controls.Add(this.checkBoxScaleY);
            this.groupBoxPeriod.Controls.Add(this.checkBoxLogY);
            this.groupBoxPeriod.Controls.Add(this.checkBoxLogX);
            this.groupBoxPeriod.Dock = DockStyle.Fill;
            this.groupBoxPeriod.Location = new Point(540, 3);
            this.groupBoxPeriod.Name = "groupBoxPeriod";
            this.groupBoxPeriod.Size = new Size(173, 142);
            this.groupBoxPeriod.TabIndex = 7;
            this.groupBoxPeriod.TabStop = false;
            this.groupBoxPeriod.Text = Properties.Resources.ПолосыЧастот;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 99);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = Properties.Resources.Масштаб;
            // 
            // textBoxTo
            // 
            this.textBoxTo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.textBoxTo.Location = new Point(65, 70);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.ReadOnly = true;
            this.textBoxTo.Size = new Size(104, 20);
            this.textBoxTo.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(3, 121);
            this.label5.Name = "label5";
            this.label5.Size = new Size(61, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = Properties.Resources.ЛогШкала;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 73);
            this.label4.Name = "label4";
            this.label4.Size = new Size(37, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = Properties.Resources.ДоГц;
            // 
            // comboBoxFrom
            // 
            this.comboBoxFrom.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.comboBoxFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFrom.FormattingEnabled = true;
            this.comboBoxFrom.Items.AddRange(new object[] {
                Properties.Resources._1Октава,
                Properties.Resources._12Октавы,
                Properties.Resources._13Октавы});
            this.comboBoxFrom.Location = new Point(65, 43);
            this.comboBoxFrom.Name = "comboBoxFrom";
            this.comboBoxFrom.Size = new Size(104, 21);
            this.comboBoxFrom.TabIndex = 14;
            this.comboBoxFrom.SelectedIndexChanged += new EventHandler(this.comboBoxFrom_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 46);
            this.label3.Name = "label3";
            this.label3.Size = new Size(36, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = Properties.Resources.ОтГц;
            // 
            // comboBoxPeriod
            // 
            this.comboBoxPeriod.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.comboBoxPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPeriod.Enabled = false;
            this.comboBoxPeriod.FormattingEnabled = true;
            this.comboBoxPeriod.Items.AddRange(new object[] {
                Properties.Resources._1Октава,
                Properties.Resources._12Октавы,
                Properties.Resources._13Октавы});
            this.comboBoxPeriod.Location = new Point(6, 16);
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            this.comboBoxPeriod.Size = new Size(163, 21);
            this.comboBoxPeriod.TabIndex = 11;
            this.comboBoxPeriod.SelectedIndexChanged += new EventHandler(this.comboBoxPeriod_SelectedIndexChanged);
            // 
            // checkBoxScaleX
            // 
            this.checkBoxScaleX.AutoSize = true;
            this.checkBoxScaleX.Checked = true;
            this.checkBoxScaleX.CheckState = CheckState.Checked;
            this.checkBoxScaleX.Location = new Point(65, 98);
            this.checkBoxScaleX.Name = "checkBoxScaleX";
            this.checkBoxScaleX.Size = new Size(31, 17);
            this.checkBoxScaleX.TabIndex = 24;
            this.checkBoxScaleX.Text = "x";
            this.checkBoxScaleX.UseVisualStyleBackColor = true;
            this.checkBoxScaleX.CheckedChanged += new EventHandler(this.checkBoxScale_CheckedChanged);
            // 
            // checkBoxScaleY
            // 
            this.checkBoxScaleY.AutoSize = true;
            this.checkBoxScaleY.Checked = true;
            this.checkBoxScaleY.CheckState = CheckState.Checked;
            this.checkBoxScaleY.Location = new Point(96, 98);
            this.checkBoxScaleY.Name = "checkBoxScaleY";
            this.checkBoxScaleY.Size = new Size(31, 17);
            this.checkBoxScaleY.TabIndex = 23;
            this.checkBoxScaleY.Text = "y";
            this.checkBoxScaleY.UseVisualStyleBackColor = true;
            this.checkBoxScaleY.CheckedChanged += new EventHandler(this.checkBoxScale_CheckedChanged);
            // 
            // checkBoxLogY
            // 
            this.checkBoxLogY.AutoSize = true;
            this.checkBoxLogY.Location = new Point(96, 120);
            this.checkBoxLogY.Name = "checkBoxLogY";
            this.checkBoxLogY.Size = new Size(31, 17);
            this.checkBoxLogY.TabIndex = 20;
            this.checkBoxLogY.Text = "у";
            this.checkBoxLogY.UseVisualStyleBackColor = true;
            this.checkBoxLogY.CheckedChanged += new EventHandler(this.checkBoxLog_CheckedChanged);
            // 
            // checkBoxLogX
            // 
            this.checkBoxLogX.AutoSize = true;
            this.checkBoxLogX.Location = new Point(65, 120);
            this.checkBoxLogX.Name = "checkBoxLogX";
            this.checkBoxLogX.Size = new Size(31, 17);
            this.checkBoxLogX.TabIndex = 19;
            this.checkBoxLogX.Text = "x";
            this.checkBoxLogX.UseVisualStyleBackColor = true;
            this.checkBoxLogX.CheckedChanged += new EventHandler(this.checkBoxLog_CheckedChanged);
            // 
            // groupBoxHarm
            // 
            this.groupBoxHarm.Controls.Add(this.listViewHarm);
            this.groupBoxHarm.Controls.Add(this.flowLayoutPanel1);
            this.groupBoxHarm.Dock = DockStyle.Fill;
            this.groupBoxHarm.Enabled = false;
            this.groupBoxHarm.Location = new Point(719, 3);
            this.groupBoxHarm.Name = "groupBoxHarm";
            this.groupBoxHarm.Padding = new Padding(3, 3, 3, 30);
            this.groupBoxHarm.Size = new Size(302, 142);
            this.groupBoxHarm.TabIndex = 8;
            this.groupBoxHarm.TabStop = false;
            this.groupBoxHarm.Text = Properties.Resources.Гармоники;
            // 
            // listViewHarm
            // 
            this.listViewHarm.CheckBoxes = true;
            this.listViewHarm.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            this.listViewHarm.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewHarm.Dock = DockStyle.Fill;
            this.listViewHarm.Location = new Point(3, 16);
            this.listViewHarm.Name = "listViewHarm";
            this.listViewHarm.Size = new Size(296, 96);
            this.listViewHarm.TabIndex = 19;
            this.listViewHarm.UseCompatibleStateImageBehavior = false;
            this.listViewHarm.View = System.Windows.Forms.View.List;
            this.listViewHarm.AfterLabelEdit += new LabelEditEventHandler(this.listViewHarm_AfterLabelEdit);
            this.listViewHarm.KeyDown += new KeyEventHandler(this.listViewHarm_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 124;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.добавитьToolStripMenuItem,
                this.изменитьToolStripMenuItem,
                this.удалитьToolStripMenuItem,
                this.toolStripSeparator1,
                this.очиститьToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(129, 98);
            // 
            // добавитьToolStripMenuItem
            // 
            this.добавитьToolStripMenuItem.Name = "добавитьToolStripMenuItem";
            this.добавитьToolStripMenuItem.Size = new Size(128, 22);
            this.добавитьToolStripMenuItem.Text = Localization.Resources.Добавить;
            this.добавитьToolStripMenuItem.Click += new EventHandler(this.добавитьToolStripMenuItem_Click);
            // 
            // изменитьToolStripMenuItem
            // 
            this.изменитьToolStripMenuItem.Name = "изменитьToolStripMenuItem";
            this.изменитьToolStripMenuItem.Size = new Size(128, 22);
            this.изменитьToolStripMenuItem.Text = Localization.Resources.Изменить;
            this.изменитьToolStripMenuItem.Click += new EventHandler(this.изменитьToolStripMenuItem_Click);
            // 
            // удалитьToolStripMenuItem
            // 
            this.удалитьToolStripMenuItem.Name = "удалитьToolStripMenuItem";
            this.удалитьToolStripMenuItem.Size = new Size(128, 22);
            this.удалитьToolStripMenuItem.Text = Localization.Resources.Удалить;
            this.удалитьToolStripMenuItem.Click += new EventHandler(this.удалитьToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(125, 6);
            // 
            // очиститьToolStripMenuItem
            // 
            this.очиститьToolStripMenuItem.Name = "очиститьToolStripMenuItem";
            this.очиститьToolStripMenuItem.Size = new Size(128, 22);
            this.очиститьToolStripMenuItem.Text = Properties.Resources.Очистить;
            this.очиститьToolStripMenuItem.Click += new EventHandler(this.очиститьToolStripMenuItem_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.numericUpDownHarmonics);
            this.flowLayoutPanel1.Controls.Add(this.buttonAddHarmonics);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSubHarmonics);
            this.flowLayoutPanel1.Location = new Point(3, 112);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(296, 28);
            this.flowLayoutPanel1.TabIndex = 20;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new Point(1, 0);
            this.label1.Margin = new Padding(1, 0, 0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 26);
            this.label1.TabIndex = 10;
            this.label1.Text = Localization.Resources.ЧастотаГц;
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownHarmonics
            // 
            this.numericUpDownHarmonics.DecimalPlaces = 1;
            this.numericUpDownHarmonics.Location = new Point(71, 4);
            this.numericUpDownHarmonics.Margin = new Padding(3, 4, 3, 3);
            this.numericUpDownHarmonics.Maximum = new decimal(new int[] {
                400000,
                0,
                0,
                0});
            this.numericUpDownHarmonics.Name = "numericUpDownHarmonics";
            this.numericUpDownHarmonics.Size = new Size(64, 20);
            this.numericUpDownHarmonics.TabIndex = 7;
            this.numericUpDownHarmonics.ValueChanged += new EventHandler(this.numericUpDownHarmonics_ValueChanged);
            this.numericUpDownHarmonics.KeyPress += new KeyPressEventHandler(this.numericUpDownHarmonics_KeyPress);
            // 
            // buttonAddHarmonics
            // 
            this.buttonAddHarmonics.ForeColor = Color.Red;
            this.buttonAddHarmonics.Location = new Point(141, 2);
            this.buttonAddHarmonics.Margin = new Padding(3, 2, 3, 3);
            this.buttonAddHarmonics.Name = "buttonAddHarmonics";
            this.buttonAddHarmonics.Size = new Size(25, 24);
            this.buttonAddHarmonics.TabIndex = 8;
            this.buttonAddHarmonics.Text = "+";
            this.toolTip1.SetToolTip(this.buttonAddHarmonics, Properties.Resources.ДобавитьГармонику);
            this.buttonAddHarmonics.UseVisualStyleBackColor = true;
            this.buttonAddHarmonics.Click += new EventHandler(this.buttonAddHarmonics_Click);
            // 
            // checkBoxSubHarmonics
            // 
            this.checkBoxSubHarmonics.AutoSize = true;
            this.checkBoxSubHarmonics.Location = new Point(172, 6);
            this.checkBoxSubHarmonics.Margin = new Padding(3, 6, 0, 2);
            this.checkBoxSubHarmonics.Name = "checkBoxSubHarmonics";
            this.checkBoxSubHarmonics.Size = new Size(129, 17);
            this.checkBoxSubHarmonics.TabIndex = 15;
            this.checkBoxSubHarmonics.Text = Properties.Resources.БоковыеГармоники;
            this.toolTip1.SetToolTip(this.checkBoxSubHarmonics, Properties.Resources.БоковыеГармоники);
            this.checkBoxSubHarmonics.UseVisualStyleBackColor = true;
            this.checkBoxSubHarmonics.CheckedChanged += new EventHandler(this.checkBoxSubHarmonics_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // zg
            // 
            this.zg.Dock = DockStyle.Fill;
            this.zg.IsAutoScrollRange = true;
            this.zg.IsShowCopyMessage = false;
            this.zg.IsShowHScrollBar = true;
            this.zg.IsShowVScrollBar = true;
            this.zg.IsSynchronizeXAxes = true;
            this.zg.IsSynchronizeYAxes = true;
            this.zg.Location = new Point(0, 0);
            this.zg.Name = "zg";
            this.zg.PanModifierKeys = Keys.Shift;
            this.zg.PointValueFormat = "f";
            this.zg.ScrollGrace = 0D;
            this.zg.ScrollMaxX = 0D;
            this.zg.ScrollMaxY = 0D;
            this.zg.ScrollMaxY2 = 0D;
            this.zg.ScrollMinX = 0D;
            this.zg.ScrollMinY = 0D;
            this.zg.ScrollMinY2 = 0D;
            this.zg.SelectModifierKeys = Keys.None;
            this.zg.Size = new Size(1024, 572);
            this.zg.TabIndex = 2;
            this.zg.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.zg_ContextMenuBuilder);
            this.zg.ZoomEvent += new ZedGraphControl.ZoomEventHandler(this.zg_ZoomEvent);
            this.zg.ScrollEvent += new ScrollEventHandler(this.zg_ScrollEvent);
            this.zg.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(this.zg_MouseMoveEvent);
            this.zg.KeyDown += new KeyEventHandler(this.zg_KeyDown);
            this.zg.MouseClick += new MouseEventHandler(this.zg_MouseClick);
            this.zg.PreviewKeyDown += new PreviewKeyDownEventHandler(this.zg_PreviewKeyDown);
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Location = new Point(932, 532);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = Properties.Resources.Данные;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // ViewSample
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.zg);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ViewSample";
            this.Size = new Size(1024, 720);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxTransform.ResumeLayout(false);
            this.groupBoxTransform.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxPeriod.ResumeLayout(false);
            this.groupBoxPeriod.PerformLayout();
            this.groupBoxHarm.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownHarmonics)).EndInit();
            this.ResumeLayout(false);
        }

    #endregion

        private GroupBox groupBox1;
        private GroupBox groupBoxTransform;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxPeriod;
        private System.Windows.Forms.Label label1;
        private NumericUpDown numericUpDownHarmonics;
        private Button buttonAddHarmonics;
        /// <summary>
        /// The chart; every pane in its MasterPane carries a channel index in its Tag.
        /// </summary>
        private ZedGraphControl zg;
        /// <summary>
        /// Band ratio choice: index 1 gives √2, index 2 gives 2^(1/3), and anything else gives 2,
        /// wherever it is read.
        /// </summary>
        private ComboBox comboBoxPeriod;
        private System.Windows.Forms.Label label4;
        private ComboBox comboBoxFrom;
        private System.Windows.Forms.Label label3;
        private CheckBox checkBoxLogY;
        private CheckBox checkBoxLogX;
        private System.Windows.Forms.Label label5;
        private TextBox textBoxTo;
        private GroupBox groupBoxHarm;
        private ListView listViewChannels;
        private CheckBox checkBoxScaleY;
        private System.Windows.Forms.Label label2;
        private CheckBox checkBoxScaleX;
        private CheckBox checkBoxSubHarmonics;
        private ListView listViewHarm;
        private ToolTip toolTip1;
        private ColumnHeader columnHeader1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem добавитьToolStripMenuItem;
        private ToolStripMenuItem изменитьToolStripMenuItem;
        private ToolStripMenuItem удалитьToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem очиститьToolStripMenuItem;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Signal choice: 0 acceleration, 1 speed, 2 displacement, matching the cases in DrawGraph.
        /// </summary>
        private ComboBox comboBoxSignal;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Limit choice read by DrawSpectrum: indexes 0–4 plot 301, 501, 1001, 3001 and 5001 bins,
        /// and index 5 plots 12500.
        /// </summary>
        private ComboBox comboBoxLimit;
        private System.Windows.Forms.Label label7;
        private TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Detector choice read by GetYAxisCoeffs and getTitle: indexes 0, 1 and 2 divide the
        /// amplitude by √2, 1 and 0.5.
        /// </summary>
        private ComboBox comboBoxDetector;
        private ComboBox comboBoxUnit;
        /// <summary>
        /// Mode choice: 0 signal, 1 spectrum, 2 envelope spectrum, 3 band power, 4 phase, 5
        /// standard spectrum; many methods switch on these indexes directly.
        /// </summary>
        private ComboBox comboBoxMode;
        /// <summary>
        /// Export button; see button1_Click.
        /// </summary>
        private Button button1;
    }
}
