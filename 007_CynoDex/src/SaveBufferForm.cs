/*
 * Shows progress while a buffer manager saves its buffer on another thread. The constructor
 * subscribes to the manager's start, progress and end events, and each handler re-dispatches
 * itself to the UI thread with Invoke before updating the label and the bar. On success the bar is
 * filled and the button is relabelled OK. The volatile _saveBufferFinished flag tells the Shown
 * handler and the button whether the save is over, so the same button either cancels the save and
 * closes, or only closes.
 */
using System;
using System.Windows.Forms;
using Ipe300Common;
using Ipe300Common.Properties;


namespace CynoDex
{
    /// <summary>
    /// 保存缓冲区窗体
    /// </summary>
    internal class SaveBufferForm : Form
    {
        /// <summary>
        /// 缓冲区管理器
        /// </summary>
        private BufferManager _bufferManager;
        /// <summary>
        /// 保存缓冲区是否完成
        /// </summary>
        private volatile bool _saveBufferFinished = false;

        /// <summary>
        /// Controls built in InitializeComponent; the table puts labState, progressBar and
        /// btnCancel in rows 0, 1 and 2.
        /// </summary>
        private System.Windows.Forms.Label labState;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 构造一个保存缓冲区窗体。
        /// </summary>
        /// <param name="bufferManager">缓冲区管理器</param>
        public SaveBufferForm(BufferManager bufferManager)
        {
            // Runs before subscribing, so the controls exist when the first save event arrives.
            InitializeComponent();

            _bufferManager = bufferManager;

            // The manager must be non-null here; Dispose removes these same three handlers.
            _bufferManager.OnSaveBufferStart += bufferManager_OnSaveBufferStart;
            _bufferManager.OnSaveBufferProgressChanged += bufferManager_OnSaveBufferProgressChanged;
            _bufferManager.OnSaveBufferEnd += bufferManager_OnSaveBufferEnd;
        }

        /// <summary>
        /// 当保存缓冲区窗体显示之后更新完成按钮的文本信息。
        /// </summary>
        /// <param name="sender">产生该事件的对象</param>
        /// <param name="e">事件参数</param>
        private void SaveBufferForm_Shown(object sender, EventArgs e)
        {
            // 如果保存缓冲区在窗体显示之前已经完成，直接显示完成后的界面
            if (_saveBufferFinished)
            {
                // The end event may already have run before the window appeared, so the finished
                // look is applied again here.
                progressBar.Value = progressBar.Maximum;
                btnCancel.Text = Resources.OK;
            }
        }

        /// <summary>
        /// 当保存缓冲区过程开始之后该方法被调用
        /// </summary>
        private void bufferManager_OnSaveBufferStart()
        {
            // 如果该方法是在保存缓冲区线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            if (InvokeRequired)
                Invoke(new Action(bufferManager_OnSaveBufferStart));
            else
            {
                // Resets the bar so each save starts from empty.
                progressBar.Visible = true;
                progressBar.Value = 0;
            }
        }

        /// <summary>
        /// 当保存缓冲区进度变化时该方法被调用。
        /// </summary>
        /// <param name="progressName">进度名称</param>
        /// <param name="progress">当前进度</param>
        private void bufferManager_OnSaveBufferProgressChanged(string progressName, int progress)
        {
            // 如果该方法是在保存缓冲区线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            if (InvokeRequired)
                Invoke(new Action<string, int>(bufferManager_OnSaveBufferProgressChanged), progressName, progress);
            else
            {
                // Each step's name replaces the status text; progress must lie within the bar's
                // range, or the Value setter throws.
                labState.Text = progressName;
                progressBar.Value = progress;
            }
        }

        /// <summary>
        /// 当保存缓冲区过程结束之后该方法被调用
        /// </summary>
        /// <param name="result">保存缓冲区结果</param>
        private void bufferManager_OnSaveBufferEnd(FormatReassembleResult result)
        {
            // 如果该方法是在保存缓冲区线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            if (InvokeRequired)
                Invoke(new Action<FormatReassembleResult>(bufferManager_OnSaveBufferEnd), result);
            else
            {
                // Only success changes the label; on any other result the label keeps the last
                // step name, the button stays Cancel and the flag stays false.
                if (result == FormatReassembleResult.Successful)
                    labState.Text = Resources.Successful;

                if (result == FormatReassembleResult.Successful)
                {
                    // After this, a button click closes the form without cancelling the save.
                    _saveBufferFinished = true;

                    progressBar.Value = progressBar.Maximum;

                    // Turns the cancel button into a plain confirm button for the finished save.
                    btnCancel.Text = Resources.OK;
                }
            }
        }

        /// <summary>
        /// 当完成/取消保存缓冲区按钮被点击之后该方法被调用。
        /// </summary>
        /// <param name="sender">产生该事件的对象</param>
        /// <param name="e">事件参数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 退出保存缓冲区过程
            if (!_saveBufferFinished)
            {
                // Requests cancellation and marks the save over; unlike the checksum form, this
                // one closes at once without waiting for the end event.
                _bufferManager.cancelSaveBuffer();
                _saveBufferFinished = true;
            }
            // A modal form ends its dialog through its result (Mono drops a close while another
            // modal window is active), else it is hidden; either way the owner disposes of it.
            if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing keeps the buffer manager from calling into this form after it is
            // disposed.
            _bufferManager.OnSaveBufferStart -= bufferManager_OnSaveBufferStart;
            _bufferManager.OnSaveBufferProgressChanged -= bufferManager_OnSaveBufferProgressChanged;
            _bufferManager.OnSaveBufferEnd -= bufferManager_OnSaveBufferEnd;

            // Standard designer cleanup of the component container, done only on explicit
            // disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveBufferForm));
            this.labState = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labState
            // 
            resources.ApplyResources(this.labState, "labState");
            this.labState.Name = "labState";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labState, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // SaveBufferForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveBufferForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.SaveBufferForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
