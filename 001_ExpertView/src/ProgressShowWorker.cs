using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// Shows a small window with the current Log line while the caller's thread works; each new
    /// Log line is painted at once. A worker made with a delay shows its window only when the
    /// work outlasts it. The window stays on the caller's thread: Mono's X11 driver is not safe
    /// for a second message loop while the first one draws.
    /// </summary>
    public class ProgressShowWorker
    {
        private readonly int DelayMs;
        private readonly Stopwatch Running = new Stopwatch();
        private Rectangle ParentBounds;
        private Form Window;
        private Label LabelLog;
        private string log = "";

        public string Log
        {
            get { return log; }
            set
            {
                log = value;
                if (IsBusy) ShowWindow();
            }
        }

        public bool IsBusy
        {
            get { return Running.IsRunning; }
        }

        public ProgressShowWorker(int delayMs = 0)
        {
            DelayMs = delayMs;
        }

        public virtual void RunAsync(Form parentForm)
        {
            if (IsBusy) return;
            ParentBounds = parentForm != null ? parentForm.Bounds : Screen.PrimaryScreen.WorkingArea;
            Running.Restart();
            ShowWindow();
        }

        /// <summary>
        /// Closes the window. It lives on the caller's thread, so crossThread changes nothing.
        /// </summary>
        public virtual void Cancel_AndWaitSync(bool crossThread)
        {
            Running.Reset();
            if (Window == null) return;
            Window.Dispose();
            Window = null;
        }

        private void ShowWindow()
        {
            if (Running.ElapsedMilliseconds < DelayMs) return;
            if (Window == null)
            {
                Window = new Form();
                LabelLog = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                Window.Controls.Add(LabelLog);
                Window.Text = Properties.Resources.ИдетЗагрузка;
                Window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                Window.ControlBox = false;
                Window.ShowInTaskbar = false;
                Window.TopMost = true;
                Window.StartPosition = FormStartPosition.Manual;
                Window.Size = new Size(320, 90);
                Window.Location = new Point(ParentBounds.X + (ParentBounds.Width - Window.Width) / 2, ParentBounds.Y + (ParentBounds.Height - Window.Height) / 2);
                Window.Show();
            }
            LabelLog.Text = log;
            Window.Refresh();
        }
    }


    /// <summary>
    /// Shows nothing; it carries the real worker for dialogs that need one.
    /// </summary>
    public class ProgressShowWorker_Dummy : ProgressShowWorker
    {
        public ProgressShowWorker ProgressShowWorkerNotDummy { get; }

        public ProgressShowWorker_Dummy(ProgressShowWorker progressShowWorkerNotDummy)
        {
            ProgressShowWorkerNotDummy = progressShowWorkerNotDummy;
        }

        public override void RunAsync(Form parentForm)
        {
        }

        public override void Cancel_AndWaitSync(bool crossThread)
        {
        }
    }
}
