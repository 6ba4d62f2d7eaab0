using System;
using System.Windows.Forms;

namespace TORTEZA.PrinoVex.Recovery.OSTFinder.UI
{
    /// <summary>
    /// The find input: the account for the networked computers and the drive to search.
    /// </summary>
    public class FindUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Delegate of the OK event; it hands on this control.
        /// </summary>
        public delegate void OnOkBtnClick(FindUserControl p_objFindUserControl);

        /// <summary>
        /// Delegate of the Cancel event.
        /// </summary>
        public delegate void OnCancelClick();

        /// <summary>
        /// Raised when OK is clicked, after the fields below are set.
        /// </summary>
        public event OnOkBtnClick OkBtnClickEvt;

        /// <summary>
        /// Raised when Cancel is clicked.
        /// </summary>
        public event OnCancelClick CancelBtnClickEvt;

        /// <summary>
        /// User name entered.
        /// </summary>
        internal string m_strUserName;

        /// <summary>
        /// Password entered.
        /// </summary>
        internal string m_strPassword;

        /// <summary>
        /// Drive chosen, such as "C:".
        /// </summary>
        internal string m_strDrive;

        /// <summary>
        /// True when all drives are to be searched.
        /// </summary>
        internal bool m_blAllDrive;

        private System.Windows.Forms.Label label_UserName;
        private System.Windows.Forms.TextBox textBox_UserName;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label label_Drive;
        private System.Windows.Forms.ComboBox comboBox_Drive;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public FindUserControl()
        {
            InitializeComponent();
            // The first entry stands for all drives; the drive letters follow.
            comboBox_Drive.Items.Add("All Drives");
            // The loop adds 24 letters, C: through Z:, at indexes 1 to 24. A: and B: are never
            // offered.
            for (char chDrive = 'C'; chDrive <= 'Z'; chDrive++)
            {
                comboBox_Drive.Items.Add(chDrive + ":");
            }
            // Index 0 is "All Drives", so a search of every drive is the default. button_OK_Click
            // reads index 0 as all drives, so that entry must stay first.
            comboBox_Drive.SelectedIndex = 0;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label_UserName = new System.Windows.Forms.Label();
            this.textBox_UserName = new System.Windows.Forms.TextBox();
            this.label_Password = new System.Windows.Forms.Label();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.label_Drive = new System.Windows.Forms.Label();
            this.comboBox_Drive = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_UserName
            // 
            this.label_UserName.AutoSize = true;
            this.label_UserName.Location = new System.Drawing.Point(12, 15);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.Text = "User Name:";
            // 
            // textBox_UserName
            // 
            this.textBox_UserName.Location = new System.Drawing.Point(100, 12);
            this.textBox_UserName.Name = "textBox_UserName";
            this.textBox_UserName.Size = new System.Drawing.Size(185, 20);
            this.textBox_UserName.TabIndex = 0;
            // 
            // label_Password
            // 
            this.label_Password.AutoSize = true;
            this.label_Password.Location = new System.Drawing.Point(12, 45);
            this.label_Password.Name = "label_Password";
            this.label_Password.Text = "Password:";
            // 
            // textBox_Password
            // 
            this.textBox_Password.Location = new System.Drawing.Point(100, 42);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new System.Drawing.Size(185, 20);
            this.textBox_Password.TabIndex = 1;
            // 
            // label_Drive
            // 
            this.label_Drive.AutoSize = true;
            this.label_Drive.Location = new System.Drawing.Point(12, 75);
            this.label_Drive.Name = "label_Drive";
            this.label_Drive.Text = "Drive:";
            // 
            // comboBox_Drive
            // 
            this.comboBox_Drive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Drive.Location = new System.Drawing.Point(100, 72);
            this.comboBox_Drive.Name = "comboBox_Drive";
            this.comboBox_Drive.Size = new System.Drawing.Size(185, 21);
            this.comboBox_Drive.TabIndex = 2;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(129, 110);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "&OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(210, 110);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FindUserControl
            // 
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.textBox_UserName);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.label_Drive);
            this.Controls.Add(this.comboBox_Drive);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Name = "FindUserControl";
            this.Size = new System.Drawing.Size(300, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Keeps the input and raises OkBtnClickEvt.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            m_strUserName = textBox_UserName.Text;
            m_strPassword = textBox_Password.Text;
            // Uses the index, not the text, so renaming the "All Drives" entry changes nothing
            // here.
            m_blAllDrive = comboBox_Drive.SelectedIndex == 0;
            // For all drives the drive is empty, not a letter. Handlers must test m_blAllDrive
            // before using m_strDrive. Otherwise it holds text such as "D:".
            m_strDrive = m_blAllDrive ? string.Empty : comboBox_Drive.Text;
            // With no handler, the fields are still set and nothing else happens.
            if (OkBtnClickEvt != null)
            {
                OkBtnClickEvt(this);
            }
        }

        /// <summary>
        /// Raises CancelBtnClickEvt.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            if (CancelBtnClickEvt != null)
            {
                CancelBtnClickEvt();
            }
        }
    }
}
