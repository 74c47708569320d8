using System;
using Microsoft.WindowsAPICodePack.Dialogs;
namespace Ipe300Common
{
    /// <summary>
    /// Wraps a Code Pack TaskDialog with two or three custom buttons. Each button closes the dialog
    /// with its configured result.
    /// </summary>
    internal class TaskDialog_YesAll_Yes_No
    {
        /// <summary>
        /// TaskDialog_YesAll_Yes_No class that creates a TaskDialog with three buttons: "No", "Yes", and "Yes To All". Only support for a total of 3 buttons.
        /// then handle the button click events to return the corresponding TaskDialogResult enum values.
        /// </summary>
        /// 
        private TaskDialog _dialog;
        private TaskDialogButton Btn_button1;
        private TaskDialogButton Btn_button2;
        private TaskDialogButton Btn_button3;
        private TaskDialogResult _button1_result;
        private TaskDialogResult _button2_result;
        private TaskDialogResult _button3_result;

        /// <summary>
        /// Creates a new instance of TaskDialog.
        /// </summary>
        /// <param name="title"> ToolBar Title</param>
        /// <param name="InstructionText"> General Message </param>
        /// <param name="promptText"> Elaborate Message. </param>
        /// <param name="icon_corner"> Icon at left-corner. </param>
        /// <param name="button1Text" > The text for the first button which will be closed with the button1_result. </param>
        /// <param name="button1_result"> The result for the first button which will be closed with the TaskDialogResult. </param>
        /// <param name="button2Text"> The text for the second button which will be closed with the button2_result. </param>
        /// <param name="button2_result"> The result for the second button which will be closed with the TaskDialogResult. </param>
        /// <param name="button3Text"> Optional: the text for the third button which will be closed with the button3_result. </param>
        /// <param name="button3_result"> Optional: The result for the third button which will be closed with the TaskDialogResult. </param>
        public TaskDialog_YesAll_Yes_No(string title, string InstructionText, string promptText,
            TaskDialogStandardIcon icon_corner,
            string button1Text= "OK", TaskDialogResult button1_result = TaskDialogResult.Yes, 
            string button2Text = "Cancel", TaskDialogResult button2_result = TaskDialogResult.Ok,
            string button3Text = null, TaskDialogResult button3_result = TaskDialogResult.Cancel)
        {
            _dialog = new TaskDialog();

            Btn_button1 = new TaskDialogButton("button1", button1Text);
            Btn_button2 = new TaskDialogButton("button2", button2Text);
            // The third button object is always created, but it is wired and added only when its
            // text is not null.
            Btn_button3 = new TaskDialogButton("button3", button3Text);
            // Cancelable lets Esc or the close box end the dialog, so Show can also return a
            // cancel result that is none of the button results.
            _dialog.Cancelable = true;
            _dialog.Icon = icon_corner;
            _dialog.Caption = title;

            //General instruction text shown above text with larger font",
            _dialog.InstructionText = InstructionText;

            //More elaborate message text shown below in standard font",
            _dialog.Text = promptText;
            _button1_result = button1_result;
            _button2_result = button2_result;
            // Without a third button, _button3_result stays at the enum default, but it cannot be
            // returned because that button is never added.
            if(button3Text != null)
            _button3_result = button3_result;

            Btn_button1.Click += Btn_button1_Click;

            Btn_button2.Click += Btn_button2_Click;

            if (button3Text != null)
                Btn_button3.Click += Btn_button3_Click;

            _dialog.Controls.Add(Btn_button1);

            _dialog.Controls.Add(Btn_button2);

            if (button3Text != null)
                _dialog.Controls.Add(Btn_button3);
        }

        private void Btn_button1_Click(object sender, EventArgs e)
        {
            TaskDialogButton button = (TaskDialogButton)sender;
            // Closing with a custom result makes Show return that value instead of the library's
            // own result for the button.
            button.HostingDialog.Close(_button1_result);
        }

        private void Btn_button2_Click(object sender, EventArgs e)
        {
            TaskDialogButton button = (TaskDialogButton)sender;
            button.HostingDialog.Close(_button2_result);
        }

        private void Btn_button3_Click(object sender, EventArgs e)
        {
            TaskDialogButton button = (TaskDialogButton)sender;
            button.HostingDialog.Close(_button3_result);
        }

        public TaskDialogResult Show()
        {
            TaskDialogResult result = _dialog.Show();
            return result;
        }
    }
}
