/*
 * Shows the progress of a checksum calculation or data-processing step that runs on another
 * thread, and closes itself when that step succeeds or is cancelled. Two constructors look up a
 * buffer manager by name through the controller and subscribe to its start, progress and end
 * events. A third constructor subscribes to a CalculateCheckCode instance that it creates itself.
 * Each handler re-dispatches itself to the UI thread with Invoke before touching the label or the
 * progress bar. The volatile _finished flag is shared by the end event, the Shown handler and the
 * cancel button, so a step that ends before the window appears, or that ends in an error, still
 * lets the dialog close.
 */
using System;
using System.Windows.Forms;
using Ipe300Common;
using DorreVex;
using Ipe300Common.Properties;

namespace CynoDex
{
    /// <summary>
    /// 用于计算校验和窗口
    /// </summary>
    public class CalculateCheckCodeForm : Form
    {
        /// <summary>
        /// 产测部控制器
        /// </summary>
        private ProductionController _controller;
        /// <summary>
        /// 缓冲区管理器
        /// </summary>
        private BufferManager _bufferManager;
        /// <summary>
        /// 计算器
        /// </summary>
        private CalculateCheckCode _checkCode;
        /// <summary>
        /// 缓冲器名称
        /// </summary>
        private string _bufferName;
        /// <summary>
        /// 是否计算校验和
        /// </summary>
        private bool _calcuateCheckCode = true;
        /// <summary>
        /// 状态文件是否传输成功
        /// </summary>
        private bool _uploadSuccessful = false;
        /// <summary>
        /// 是否计算校验和完成
        /// </summary>
        private volatile bool _finished = false;

        /// <summary>
        /// Controls built in InitializeComponent; the table puts labState, progressBar and
        /// btnCancel in rows 0, 1 and 2.
        /// </summary>
        private System.Windows.Forms.Label labState;
        private System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 为产测部控制器构造一个显示计算校验和界面的窗口。
        /// </summary>
        /// <param name="controller">产测部控制器</param>
        /// <param name="bufferName">缓冲器名称</param>
        public CalculateCheckCodeForm(ProductionController controller, string bufferName)
        {
            // Must run first: the title line below builds on the designer-set Text, and the event
            // handlers write to labState and progressBar.
            InitializeComponent();

            _controller = controller;
            _bufferName = bufferName;

            // 获得缓冲区管理器
            _bufferManager = _controller.BufferManagerCollection.getBufferManager(bufferName);
            // 订阅缓冲区管理器的校验和计算事件
            _bufferManager.OnCalculateCheckCodeStart += checksumCalculator_OnCalculateChecksumStart;
            // The same three handlers serve every constructor; Dispose removes them again, so the
            // buffer manager does not keep calling into a disposed form.
            _bufferManager.OnCalculateCheckCodeProgressChanged += checksumCalculator_OnCalculateChecksumProgressChanged;
            _bufferManager.OnCalculateCheckCodeEnd += checksumCalculator_OnCalculateChecksumEnd;

            // Appends the buffer name to the designer title, e.g. a title "Checksum" with
            // bufferName "B1" becomes "Checksum - B1".
            Text = Text + string.Format(" - {0}", bufferName);
        }

        /// <summary>
        /// 为产测部控制器构造一个显示计算校验和界面的窗口。
        /// </summary>
        /// <param name="controller">产测部控制器</param>
        /// <param name="bufferName">缓冲器名称</param>
        /// <param name="calculateChecksum">是否计算校验和</param>
        public CalculateCheckCodeForm(ProductionController controller, string bufferName, bool calculateChecksum)
        {
            InitializeComponent();

            _controller = controller;
            _bufferName = bufferName;
            // When this is false, the start and end handlers show data-processing texts instead of
            // checksum texts.
            _calcuateCheckCode = calculateChecksum;
            // Replaces the designer title, so the final title is the data-process text followed by
            // " - " and the buffer name.
            Text = Resources.DataProcess;

            // 获得缓冲区管理器
            _bufferManager = _controller.BufferManagerCollection.getBufferManager(bufferName);
            // 订阅缓冲区管理器的校验和计算事件
            _bufferManager.OnCalculateCheckCodeStart += checksumCalculator_OnCalculateChecksumStart;
            _bufferManager.OnCalculateCheckCodeProgressChanged += checksumCalculator_OnCalculateChecksumProgressChanged;
            _bufferManager.OnCalculateCheckCodeEnd += checksumCalculator_OnCalculateChecksumEnd;

            Text = Text + string.Format(" - {0}", bufferName);
        }

        /// <summary>
        /// 为校验和计算器构造一个计算校验和计算状态通知界面的窗口。
        /// </summary>
        /// <param name="checksumCalculator">校验和计算器</param>
        public CalculateCheckCodeForm(ChecksumCalculator checksumCalculator)
        {
            InitializeComponent();

            // Here _controller and _bufferManager stay null, so the cancel button and Dispose take
            // the _checkCode path, and _calcuateCheckCode keeps its default of true.
            _checkCode = new CalculateCheckCode();
            _checkCode.OnCalculateCheckCodeStart += checksumCalculator_OnCalculateChecksumStart;
            _checkCode.OnCalculateCheckCodeProgressChanged += checksumCalculator_OnCalculateChecksumProgressChanged;
            _checkCode.OnCalculateCheckCodeEnd += checksumCalculator_OnCalculateChecksumEnd;
        }

        /// <summary>
        /// 当计算校验和窗口显示之后该方法被调用
        /// </summary>
        /// <param name="sender">产生该事件的对象</param>
        /// <param name="e">事件参数</param>
        private void CalculateChecksumForm_Shown(object sender, EventArgs e)
        {
            // 如果计算校验和在窗口显示之前已经结束，则直接隐藏窗口
            if (_finished)
                if (Modal) DialogResult = DialogResult.OK; else Hide();
        }

        /// <summary>
        /// 当取消计算校验和按钮被点击之后该方法被调用。
        /// </summary>
        /// <param name="sender">产生该事件的对象</param>
        /// <param name="e">事件参数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 退出导入状态文件过程
            if (!_uploadSuccessful)
            {
                // With the third constructor both _bufferManager and _controller are null, and
                // this check skips the import cancel that would dereference the controller.
                if (_bufferManager != null)
                    _controller.cancelImportUserData(_bufferName);

                // While the step still runs, a click only requests cancellation, and the end event
                // with a Cancel result closes the form; once _finished is set, for example after
                // an error, the click closes it directly.
                if (_finished)
                    if (Modal) DialogResult = DialogResult.OK; else Hide();
            }

            // For the self-created calculator, cancellation is requested whatever the state of
            // _uploadSuccessful.
            if (_checkCode != null)
                _checkCode.cancelCalculateChecksum();
        }


        /// <summary>
        /// 当计算校验和过程开始之后该方法被调用。
        /// </summary>
        private void checksumCalculator_OnCalculateChecksumStart()
        {
            // 如果该方法是在计算线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            if (InvokeRequired)
                Invoke(new Action(checksumCalculator_OnCalculateChecksumStart));
            else
            {
                // Picks the wording from the mode set at construction; Invoke above blocks the
                // worker thread until this assignment has run.
                if (_calcuateCheckCode)
                    labState.Text = Resources.ChecksumCalculating;
                else
                    labState.Text = Resources.DataProcessing;
            }
        }

        /// <summary>
        /// 当计算校验和进度变化时该方法被调用。
        /// </summary>
        /// <param name="progress">当前进度</param>
        private void checksumCalculator_OnCalculateChecksumProgressChanged(int progress)
        {
            // 如果该方法是在计算线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            if (InvokeRequired)
                Invoke(new Action<int>(checksumCalculator_OnCalculateChecksumProgressChanged), progress);
            else
            {
                // ProgressBar.Value throws ArgumentOutOfRangeException outside the bar's
                // Minimum..Maximum, so reported progress must stay within the range that the
                // designer resources set.
                progressBar.Value = progress;
            }
        }

        /// <summary>
        /// 当计算校验和过程结束之后该方法被调用
        /// </summary>
        /// <param name="result">计算校验和结果</param>
        private void checksumCalculator_OnCalculateChecksumEnd(CalculateCheckCodeResult result)
        {
            // Before the window exists this runs on the calculation thread: the result is only
            // recorded, and the Shown handler ends the dialog.
            if (!IsHandleCreated)
                _finished = true;
            // 如果该方法是在计算线程中被调用，更改用户界面前首先重新调度消息到用户界面线程中
            else if (InvokeRequired)
                Invoke(new Action<CalculateCheckCodeResult>(checksumCalculator_OnCalculateChecksumEnd), result);
            else
            {
                // Success and Cancel both show a final text and end the dialog, while any other
                // result leaves the window open showing the error text until the user presses the
                // button.
                if (result == CalculateCheckCodeResult.Successful)
                {
                    if (_calcuateCheckCode)
                        labState.Text = Resources.FinishChecksumCalculating;
                    else
                        labState.Text = Resources.FinishDataProcessing;

                    // Recorded before closing so that the Shown handler and the cancel button
                    // treat the step as over.
                    _finished = true;
                    // Modal is true when the form was opened with ShowDialog, and setting
                    // DialogResult ends that dialog; a modeless form is only hidden and stays
                    // alive.
                    if (Modal) DialogResult = DialogResult.OK; else Hide();
                }
                else if (result == CalculateCheckCodeResult.Cancel)
                {
                    if (_calcuateCheckCode)
                        labState.Text = Resources.CancelChecksumCalculating;
                    else
                        labState.Text = Resources.CancelDataProcessing;

                    // Same closing path as a successful end, differing only in the status text.
                    _finished = true;
                    if (Modal) DialogResult = DialogResult.OK; else Hide();
                }
                else
                {
                    // Marking the step finished lets the next button click cancel the import and
                    // then close the form.
                    _finished = true;
                    _uploadSuccessful = false;

                    // Looks up the display text for the failing result value and shows it as the
                    // status.
                    string errorName = EnumDescriptionTypeConverter<CalculateCheckCodeResult>.GetDescription(result);
                    labState.Text = errorName;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // In the controller constructors _checkCode is null, and in the third _bufferManager
            // is null, so at most one of these branches applies.
            if (_bufferManager != null)
            {
                _bufferManager.OnCalculateCheckCodeStart -= checksumCalculator_OnCalculateChecksumStart;
                _bufferManager.OnCalculateCheckCodeProgressChanged -= checksumCalculator_OnCalculateChecksumProgressChanged;
                _bufferManager.OnCalculateCheckCodeEnd -= checksumCalculator_OnCalculateChecksumEnd;
            }
            else if (_checkCode != null)
            {
                // Detaches from the self-created calculator, the counterpart of the third
                // constructor's subscriptions.
                _checkCode.OnCalculateCheckCodeStart -= checksumCalculator_OnCalculateChecksumStart;
                _checkCode.OnCalculateCheckCodeProgressChanged -= checksumCalculator_OnCalculateChecksumProgressChanged;
                _checkCode.OnCalculateCheckCodeEnd -= checksumCalculator_OnCalculateChecksumEnd;
            }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculateCheckCodeForm));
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
            // CalculateCheckCodeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalculateCheckCodeForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.CalculateChecksumForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }


}
