/*
 * Drives the job password dialog through its txtPassword box and btnConfirm button and checks the
 * job manager flags it changes. createController gives a job manager whose editing is protected by
 * the password "secret". The second constructor argument chooses between checking the edit
 * password and the joblite switch password.
 */
using System.Windows.Forms;
using CynoDex;
using Xunit;

namespace Suite.Tests.CynoDex.Windows
{
    /// <summary>
    /// Entering the job's edit password, as the Edit Job menu asks for it.
    /// </summary>
    public class JobEnterPasswordFormTests
    {
        private static ProductionController createController()
        {
            ProductionController controller = new ProductionController(null);
            controller.JobManager = new ProductionJobManager();
            controller.JobManager.EditJob = true;
            controller.JobManager.EditJobPassword = "secret";
            return controller;
        }

        /// <summary>
        /// Button.PerformClick raises Click only when the button can be selected, which needs a
        /// visible form, so each test calls Show before this.
        /// </summary>
        private static void enter(Form form, string password)
        {
            form.Controls.Find("txtPassword", true)[0].Text = password;
            ((Button)form.Controls.Find("btnConfirm", true)[0]).PerformClick();
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            ProductionController controller = createController();
            JobEnterPasswordForm form = new JobEnterPasswordForm(controller, false);
            form.Show();
            enter(form, "guess");

            Assert.False(controller.JobManager.ReleaseFunction);
            // A refused password leaves the dialog open for another try.
            Assert.True(form.Visible);
            form.Close();
        }

        [Fact]
        public void RightPasswordReleasesEditing()
        {
            ProductionController controller = createController();
            JobEnterPasswordForm form = new JobEnterPasswordForm(controller, false);
            form.Show();
            enter(form, "secret");

            Assert.True(controller.JobManager.ReleaseFunction);
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void WrongJoblitePasswordDoesNotSwitch()
        {
            ProductionController controller = createController();
            controller.JobManager.SwtichJoblite = true;
            controller.JobManager.SwtichJoblitePassword = "lite";
            JobEnterPasswordForm form = new JobEnterPasswordForm(controller, true);
            form.Show();
            // The edit password is given to the joblite dialog, so a switch here would mean it
            // checked EditJobPassword instead of SwtichJoblitePassword.
            enter(form, "secret");

            Assert.False(controller.JobManager.SwitchFunctionForm);
            form.Close();
        }
    }
}
