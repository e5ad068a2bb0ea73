using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// <see cref="Form"/> отображающий процесс выполнения долгой операции, например, открытия файла проекта.
    /// </summary>
    public class ProgressForm : Form
    {
        private DoWorkWithProgress _work;
        private IContainer components;
        private ProgressBar _progressBar;
        private Label _progressHeaderText;
        private BackgroundWorker _backgroundWorker;
        private Label _progressText;

        public ProgressForm(DoWorkWithProgress work) : this(work, 100)
        {
        }

        /// <summary>
        /// Максимальное значение прогресса.
        /// </summary>
        public int ProgressMaximum { get; set; } = 100;

        /// <summary>
        /// Создает новый экземпляр формы.
        /// </summary>
        /// <param name="work">Делегат процесса запускаемого в потоке под управлением формы</param>
        /// <param name="maximum">Максимальное значение прогресса</param>
        public ProgressForm(DoWorkWithProgress work, int maximum)
        {
            InitializeComponent();
            _work = work;
            ProgressMaximum = maximum;
            _progressBar.Maximum = ProgressMaximum;
            ProgressText = string.Empty;
        }

        public ProgressForm(int maximum) : this(null, maximum) { }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage < _progressBar.Minimum)
                _progressBar.Value = _progressBar.Minimum;

            else if (e.ProgressPercentage > _progressBar.Maximum)
                _progressBar.Value = _progressBar.Maximum;

            else
                _progressBar.Value = e.ProgressPercentage;

            var text = e.UserState as string;

            if (string.IsNullOrWhiteSpace(text) == false)
                ProgressText = text;
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                DialogResult = DialogResult.Abort;

            Close();
        }

        /// <summary>
        /// Выполняет работу в отдельном потоке.
        /// </summary>
        /// <param name="sender"><see cref="BackgroundWorker"/></param>
        /// <param name="e"><see cref="DoWorkEventArgs"/></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var backgroudWorker = sender as BackgroundWorker;
            var progressState = new ProgressState(backgroudWorker, ProgressMaximum);
            _work = e.Argument as DoWorkWithProgress;
            _work?.Invoke(progressState);
        }

        /// <summary>
        /// Текст сообщения о выполнении работы.
        /// </summary>
        public string ProgressText
        {
            get => _progressText.Text;
            set => _progressText.Text = value;
        }

        /// <summary>
        /// Текст заголовка формы выполнения работы.
        /// </summary>
        public string ProgressHeaderText
        {
            get => _progressHeaderText.Text;
            set => _progressHeaderText.Text = value;
        }

        /// <summary>
        /// Отображаемое значение прогресса.
        /// </summary>
        public int ProgressValue
        {
            get => _progressBar.Value;
            set => _progressBar.Value = value;
        }

        private void ProgressForm_Shown(object sender, System.EventArgs e)
        {
            if (_work is not null)
                _backgroundWorker.RunWorkerAsync(_work);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _progressBar = new ProgressBar();
            _progressHeaderText = new Label();
            _backgroundWorker = new BackgroundWorker();
            _progressText = new Label();
            SuspendLayout();
            // 
            // _progressBar
            // 
            _progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _progressBar.Location = new System.Drawing.Point(19, 47);
            _progressBar.Margin = new Padding(10);
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new System.Drawing.Size(375, 38);
            _progressBar.TabIndex = 0;
            // 
            // _progressHeaderText
            // 
            _progressHeaderText.AutoSize = true;
            _progressHeaderText.Location = new System.Drawing.Point(12, 9);
            _progressHeaderText.Name = "_progressHeaderText";
            _progressHeaderText.Size = new System.Drawing.Size(48, 13);
            _progressHeaderText.TabIndex = 1;
            _progressHeaderText.Text = "Progress";
            // 
            // _backgroundWorker
            // 
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.DoWork += BackgroundWorker_DoWork;
            _backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
            _backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            // 
            // _progressText
            // 
            _progressText.AutoSize = true;
            _progressText.Location = new System.Drawing.Point(12, 22);
            _progressText.Name = "_progressText";
            _progressText.Size = new System.Drawing.Size(48, 13);
            _progressText.TabIndex = 2;
            _progressText.Text = "Progress";
            // 
            // ProgressForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(406, 118);
            Controls.Add(_progressText);
            Controls.Add(_progressHeaderText);
            Controls.Add(_progressBar);
            Cursor = Cursors.WaitCursor;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Shown += ProgressForm_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
