using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// Shows a small window with the current Log line on a UI thread of its own while the caller's
    /// thread works. A worker made with a delay shows its window only when the work outlasts it.
    /// </summary>
    public class ProgressShowWorker
    {
        private readonly int DelayMs;
        private readonly ManualResetEvent Cancelled = new ManualResetEvent(false);
        private Thread UiThread;

        public string Log { get; set; }

        public bool IsBusy
        {
            get { return UiThread != null; }
        }

        public ProgressShowWorker(int delayMs = 0)
        {
            DelayMs = delayMs;
            Log = "";
        }

        public virtual void RunAsync(Form parentForm)
        {
            if (IsBusy) return;
            Rectangle parentBounds = parentForm != null ? parentForm.Bounds : Screen.PrimaryScreen.WorkingArea;
            Cancelled.Reset();
            UiThread = new Thread(() => ShowWindow(parentBounds));
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.IsBackground = true;
            UiThread.Start();
        }

        /// <summary>
        /// Closes the window and waits for its thread to end. The window lives on its own thread,
        /// so the call is always cross-thread and crossThread changes nothing.
        /// </summary>
        public virtual void Cancel_AndWaitSync(bool crossThread)
        {
            if (!IsBusy) return;
            Cancelled.Set();
            UiThread.Join();
            UiThread = null;
        }

        private void ShowWindow(Rectangle parentBounds)
        {
            if (Cancelled.WaitOne(DelayMs)) return;
            using (Form window = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = Log };
                window.Controls.Add(label);
                window.Text = Properties.Resources.ИдетЗагрузка;
                window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                window.ControlBox = false;
                window.ShowInTaskbar = false;
                window.TopMost = true;
                window.StartPosition = FormStartPosition.Manual;
                window.Size = new Size(320, 90);
                window.Location = new Point(parentBounds.X + (parentBounds.Width - window.Width) / 2, parentBounds.Y + (parentBounds.Height - window.Height) / 2);
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    label.Text = Log;
                    if (Cancelled.WaitOne(0)) window.Close();
                };
                timer.Start();
                Application.Run(window);
            }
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
