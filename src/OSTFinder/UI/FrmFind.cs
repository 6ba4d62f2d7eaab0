using System.Windows.Forms;

namespace TORTEZA.PrinoVex.Recovery.OSTFinder.UI
{
    /// <summary>
    /// The modal Find dialog. FrmMain puts a FindUserControl into panel_Main and shows it.
    /// </summary>
    public class FrmFind : System.Windows.Forms.Form
    {
        /// <summary>
        /// Panel that holds the find input.
        /// </summary>
        internal System.Windows.Forms.Panel panel_Main;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public FrmFind()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel_Main = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_Main
            // 
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.TabIndex = 0;
            // 
            // FrmFind
            // 
            this.ClientSize = new System.Drawing.Size(300, 150);
            this.Controls.Add(this.panel_Main);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFind";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
