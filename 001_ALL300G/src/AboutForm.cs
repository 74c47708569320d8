using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DorreVex;
using Ipe300Common;

namespace ALL300G
{
    /// <summary>
    /// The product name and the version of the launcher.
    /// </summary>
    public class AboutForm : Form
    {
        private IContainer components = null;
        private Label labProductName;
        private Label labVersion;
        private Button btnOK;

        public AboutForm()
        {
            InitializeComponent();

            labProductName.Text = GConstants.ProductName;
            labVersion.Text = string.Format(labVersion.Text, IpeInfo.ExeVerison);
        }

        void btnOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            this.labProductName = new Label();
            this.labVersion = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // labProductName
            // 
            resources.ApplyResources(this.labProductName, "labProductName");
            this.labProductName.ForeColor = Color.FromArgb(3, 110, 180);
            this.labProductName.Name = "labProductName";
            // 
            // labVersion
            // 
            resources.ApplyResources(this.labVersion, "labVersion");
            this.labVersion.ForeColor = Color.FromArgb(113, 112, 113);
            this.labVersion.Name = "labVersion";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = global::ALL300G.Properties.Resources.BlueButton;
            this.btnOK.ForeColor = Color.FromArgb(113, 112, 113);
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.labProductName);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }
    }
}
