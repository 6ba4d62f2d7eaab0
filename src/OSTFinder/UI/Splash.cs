using System;
using System.Windows.Forms;
using PrinoVex;

namespace TORTEZA.PrinoVex.Recovery.OSTFinder.UI
{
    /// <summary>
    /// The start-up form that FrmMain shows while it starts.
    /// </summary>
    public class Splash : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label_Title;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public Splash()
        {
            InitializeComponent();
            label_Title.Text = ConfigurationManager.Title + " " + ConfigurationManager.AppVersion;
        }

        /// <summary>
        /// Reads the window's first events at once, so that it is drawn before FrmMain blocks the
        /// thread for two seconds: under X11, Update() before those events draws nothing.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Application.DoEvents();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label_Title = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Title.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.Name = "label_Title";
            this.label_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.Controls.Add(this.label_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
