// Stand-in for the task dialog of the Windows API Code Pack (Microsoft.WindowsAPICodePack.dll,
// Microsoft.WindowsAPICodePack.Dialogs), which is not served here: a WinForms dialog with the
// caption, instruction text, text, icon and custom buttons that TaskDialog_YesAll_Yes_No uses.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum TaskDialogResult
    {
        None = 0x0000,
        Ok = 0x0001,
        Yes = 0x0002,
        Cancel = 0x0008,
    }

    public enum TaskDialogStandardIcon
    {
        None = 0,
        Warning = 65535,
        Error = 65534,
        Information = 65533,
    }

    public abstract class TaskDialogControl
    {
        protected TaskDialogControl(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The dialog the control was added to.
        /// </summary>
        public TaskDialog HostingDialog { get; internal set; }
    }

    public class TaskDialogButton : TaskDialogControl
    {
        public TaskDialogButton(string name, string text)
            : base(name)
        {
            Text = text;
        }

        public string Text { get; set; }

        public event EventHandler Click;

        internal void raiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    public class TaskDialogControlCollection : Collection<TaskDialogControl>
    {
        private readonly TaskDialog _owner;

        internal TaskDialogControlCollection(TaskDialog owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TaskDialogControl item)
        {
            item.HostingDialog = _owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// Show opens a modal window; a button's Click handler ends it with Close(result). Closing the
    /// window otherwise gives Cancel when Cancelable, else None.
    /// </summary>
    public class TaskDialog : IDisposable
    {
        private Form _form;
        private TaskDialogResult _result = TaskDialogResult.None;

        public TaskDialog()
        {
            Controls = new TaskDialogControlCollection(this);
        }

        public bool Cancelable { get; set; }
        public TaskDialogStandardIcon Icon { get; set; }
        public string Caption { get; set; }
        public string InstructionText { get; set; }
        public string Text { get; set; }
        public TaskDialogControlCollection Controls { get; private set; }

        private static Icon systemIcon(TaskDialogStandardIcon icon)
        {
            switch (icon)
            {
                case TaskDialogStandardIcon.Warning: return SystemIcons.Warning;
                case TaskDialogStandardIcon.Error: return SystemIcons.Error;
                case TaskDialogStandardIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }

        public TaskDialogResult Show()
        {
            _result = Cancelable ? TaskDialogResult.Cancel : TaskDialogResult.None;
            using (_form = new Form())
            {
                _form.Text = Caption;
                _form.FormBorderStyle = FormBorderStyle.FixedDialog;
                _form.StartPosition = FormStartPosition.CenterScreen;
                _form.MinimizeBox = false;
                _form.MaximizeBox = false;
                _form.ControlBox = Cancelable;
                _form.AutoSize = true;
                _form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                FlowLayoutPanel layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                Icon icon = systemIcon(Icon);
                if (icon != null) layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                layout.Controls.Add(new Label { Text = InstructionText, AutoSize = true, Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 11F, FontStyle.Bold), MaximumSize = new Size(480, 0) });
                layout.Controls.Add(new Label { Text = Text, AutoSize = true, MaximumSize = new Size(480, 0) });

                FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                foreach (TaskDialogControl control in Controls)
                {
                    TaskDialogButton taskButton = control as TaskDialogButton;
                    if (taskButton == null) continue;
                    Button button = new Button { Text = taskButton.Text, AutoSize = true };
                    button.Click += delegate { taskButton.raiseClick(); };
                    buttons.Controls.Add(button);
                }
                layout.Controls.Add(buttons);
                _form.Controls.Add(layout);
                _form.ShowDialog();
            }
            _form = null;
            return _result;
        }

        public void Close(TaskDialogResult result)
        {
            _result = result;
            if (_form != null) _form.Close();
        }

        /// <summary>
        /// Empty in this stub, while the Code Pack's TaskDialog releases its native dialog here.
        /// Each Form that Show creates is already disposed when Show returns.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
