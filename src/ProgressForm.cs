using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using HuaweiUpdateExtractor.Core;
using HuaweiUpdateExtractor.Interfaces;

namespace HuaweiUpdateExtractor
{
    /// <summary>
    /// Runs an action off the UI thread once shown, follows it with a progress bar and closes
    /// when it ends. An error is shown in a message box, as the main window does.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly IProgressAction _action;
        private readonly ProgressBar _progressBar = new ProgressBar { Location = new Point(12, 12), Size = new Size(376, 23) };
        private int _percent = -1;

        public ProgressForm(IProgressAction action, string title)
        {
            _action = action;
            _action.OnProgress += OnProgress;

            Text = title;
            ClientSize = new Size(400, 47);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_progressBar);
            Shown += delegate { new Thread(Run) { IsBackground = true }.Start(); };
        }

        /// <summary>
        /// Posts to the UI thread only when the percentage changes.
        /// </summary>
        private void OnProgress(object sender, FileArgs args)
        {
            int percent = (int)((double)args.TotalOffset / args.TotalSize * 100);

            if (percent == _percent)
                return;

            _percent = percent;
            BeginInvoke((MethodInvoker)delegate { _progressBar.Value = percent; });
        }

        private void Run()
        {
            try
            {
                _action.Execute();
            }
            catch (Exception ex)
            {
                Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.ToString()); });
            }

            BeginInvoke((MethodInvoker)Close);
        }
    }
}
