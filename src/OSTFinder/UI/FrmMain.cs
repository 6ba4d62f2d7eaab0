/*
 * Runs the main window of a tool that searches chosen machines for files with the ost extension,
 * lists each hit in a grid, and can copy the chosen files into a local folder or save the list as
 * CSV. The constructor builds the machine list and fills the tree. When a domain name is found,
 * that list comes from a pool thread the constructor waits on; otherwise it holds only the local
 * machine. Checking tree nodes fills m_ArrLstSelectedHosts. The Find dialog's OK handler stores
 * the credentials and drive choice, then starts a BackgroundWorker running FindOst, whose
 * FileFound events are marshalled back to the UI thread to add rows. Clicking rows fills
 * m_HshTblFilesToCopy, which Copy hands to a second worker that copies under impersonation, and
 * both workers share one completion handler that reads m_blFindFlg and m_blStopFlg to choose its
 * message.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Net.NetworkInformation;

using TORTEZA.PrinoVex.Recovery.SysFileFinder;
using TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine;

using log4net;
using PrinoVex;
using PrinoVex.Gadgets;

using System.Security.Principal;


namespace TORTEZA.PrinoVex.Recovery.OSTFinder.UI
{
    /// <summary>
    /// This is the main form class for our outlook data files finder.
    /// All the events are handled in this class.
    /// </summary>
    public class FrmMain : System.Windows.Forms.Form
    {
        #region Private Member Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Controls built by InitializeComponent, which also wires every toolbar button, the tree's
        /// AfterCheck, the grid's CellClick and the form's Load and FormClosing events to the
        /// handlers below.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Find;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Copy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Support;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Help;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Exit;
        private System.Windows.Forms.Panel panel_Header;
        private System.Windows.Forms.Panel panel_TreeView_DataGridView;
        private System.Windows.Forms.DataGridView dataGridView_FileResult;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TreeView treeView_HostNames;
        private System.Windows.Forms.Panel panel_Status;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox_process;
        private System.Windows.Forms.Label label_Searching;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Stop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton toolStripBtn_CSV;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Buy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        /// <summary>
        /// Grid columns in index order 0 to 4. m_objFileFinder_FileFound fills cells by these
        /// indexes, dataGridView_FileResult_CellClick reads cells 1 and 3 to build the copy path,
        /// and the CSV export skips column 0.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn MachineName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileSize;

        
        
        /// <summary>
        /// It maintains the log file for writing all log related messages 
        /// and also stackteace.
        /// </summary>
        internal static ILog m_objLogFile;

        /// <summary>
        /// This array list keeps the track of host name for which user 
        /// wants to search the outlook data files.
        /// </summary>
        internal System.Collections.ArrayList m_ArrLstSelectedHosts;

        /// <summary>
        /// Keeps user name for entering into networked computers
        /// </summary>
        internal string m_strUserName;

        /// <summary>
        /// Keeps password for entering into networked computers
        /// </summary>        
        internal string m_strPassword;

        /// <summary> 
        /// Keeps domain name where the computer is member of the domain.
        /// </summary>        
        internal string m_strDomain;

        /// <summary>
        /// Keeps drive information where user has selected to search for
        /// outlook data files.
        /// </summary>        
        internal string m_strDrive;

        /// <summary>
        /// Flag that indiciates whether selected search for all drives.
        /// </summary>
        internal bool m_blAllDrives;

        /// <summary>
        /// FileFinder object that resides in FIlefinder Engine class library.
        /// </summary>
        private TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine.FileFinder m_objFileFinder;

        /// <summary>
        /// This array list keeps the track of host name.
        /// </summary>
        private System.Collections.ArrayList m_ArrLstHostNames;

        /// <summary>
        /// Set once GetDomainHostNames has filled m_ArrLstHostNames.
        /// </summary>
        private ManualResetEvent m_objHostNamesFound = new ManualResetEvent(false);

        /// <summary>
        /// TreeView Node object, which is useful for Treeview manipulation.
        /// </summary>
        private System.Windows.Forms.TreeNode m_objDomainNode;

        /// <summary>
        /// Form object for the Find dialog.
        /// </summary>
        private FrmFind m_objFind;
        
        /// <summary>
        /// BackgroundWorker object for doing searches.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_objBckGrndWorker;

        /// <summary>
        /// Rows added during the current search. FindOst resets it on the worker thread, the
        /// FileFound handler increments it on the UI thread, and it is shown in label2 and in the
        /// completion alert.
        /// </summary>
        private int m_intFileCnt;

        /// <summary>
        /// Files copied by the current copy run; reset at the start of m_objBckGrndWorker_Copy and
        /// reported by the completion handler.
        /// </summary>
        private int m_intFileCopiedCnt;

        /// <summary>
        /// Written on the UI thread by the Stop button and read by the worker loops between hosts
        /// and between files. The completion handler clears it after choosing the cancelled
        /// message, and while it stays set the Find OK handler starts no search.
        /// </summary>
        private bool m_blStopFlg ;

        /// <summary>
        /// True from the start of a search until its completion handler runs, and false during a
        /// copy. It tells Stop, UpdateStatusLabel and the completion handler which operation is
        /// active, and it blocks row selection in the grid while rows are still arriving.
        /// </summary>
        private bool m_blFindFlg;

        /// <summary>
        /// Maps a grid row to the UNC path of a file selected for copying.
        /// </summary>
        private Hashtable m_HshTblFilesToCopy;

        /// <summary>
        /// Host last marked as being searched in the tree, so UpdateStatusLabel can mark it done
        /// when the next host starts. Nothing in this class resets it between searches.
        /// </summary>
        private string m_strPreMachine;

        #endregion

        #region Delegate Declarations

        /// <summary>
        /// Delegate for updating main dialog controls. This is 
        /// useful when search background thread tries to update
        /// controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private delegate void UpdateGridView(object sender, FileFoundEventArgs e);

        /// <summary>
        /// Signature of UpdateStatusLabel; both worker methods pass an instance of it to
        /// Control.Invoke so the label and tree images change on the UI thread.
        /// </summary>
        private delegate void UpdateStatus(string p_objSrchStr); 
        #endregion       
      
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only when called through Dispose() are the designer container's components released;
            // the finalizer path, with disposing false, goes straight to the base class.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripBtn_Find = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Stop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Copy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_CSV = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Support = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Buy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Help = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Exit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.panel_Header = new System.Windows.Forms.Panel();
            this.panel_TreeView_DataGridView = new System.Windows.Forms.Panel();
            this.dataGridView_FileResult = new System.Windows.Forms.DataGridView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.treeView_HostNames = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel_Status = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox_process = new System.Windows.Forms.PictureBox();
            this.label_Searching = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SelectFile = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MachineName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panel_TreeView_DataGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_FileResult)).BeginInit();
            this.panel_Status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_process)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.toolStrip, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel_Header, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel_TreeView_DataGridView, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel_Status, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 71.9697F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.0303F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 426F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(794, 572);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtn_Find,
            this.toolStripSeparator1,
            this.toolStripBtn_Stop,
            this.toolStripSeparator5,
            this.toolStripBtn_Copy,
            this.toolStripSeparator2,
            this.toolStripBtn_CSV,
            this.toolStripSeparator7,
            this.toolStripBtn_Support,
            this.toolStripSeparator3,
            this.toolStripBtn_Buy,
            this.toolStripSeparator8,
            this.toolStripBtn_Help,
            this.toolStripSeparator4,
            this.toolStripBtn_Exit,
            this.toolStripSeparator6});
            this.toolStrip.Location = new System.Drawing.Point(1, 89);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(792, 33);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripBtn_Find
            // 
            this.toolStripBtn_Find.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Find.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Find.Image")));
            this.toolStripBtn_Find.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Find.Name = "toolStripBtn_Find";
            this.toolStripBtn_Find.Size = new System.Drawing.Size(34, 30);
            this.toolStripBtn_Find.Text = "Fin&d";
            this.toolStripBtn_Find.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Find.Click += new System.EventHandler(this.toolStripBtn_Find_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Stop
            // 
            this.toolStripBtn_Stop.Enabled = false;
            this.toolStripBtn_Stop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Stop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Stop.Image")));
            this.toolStripBtn_Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Stop.Name = "toolStripBtn_Stop";
            this.toolStripBtn_Stop.Size = new System.Drawing.Size(37, 30);
            this.toolStripBtn_Stop.Text = "S&top";
            this.toolStripBtn_Stop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Stop.Click += new System.EventHandler(this.toolStripBtn_Stop_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Copy
            // 
            this.toolStripBtn_Copy.Enabled = false;
            this.toolStripBtn_Copy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Copy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Copy.Image")));
            this.toolStripBtn_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Copy.Name = "toolStripBtn_Copy";
            this.toolStripBtn_Copy.Size = new System.Drawing.Size(39, 30);
            this.toolStripBtn_Copy.Text = "&Copy";
            this.toolStripBtn_Copy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Copy.Click += new System.EventHandler(this.toolStripBtn_Copy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_CSV
            // 
            this.toolStripBtn_CSV.Enabled = false;
            this.toolStripBtn_CSV.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_CSV.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_CSV.Image")));
            this.toolStripBtn_CSV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_CSV.Name = "toolStripBtn_CSV";
            this.toolStripBtn_CSV.Size = new System.Drawing.Size(89, 30);
            this.toolStripBtn_CSV.Text = "Save As CSV";
            this.toolStripBtn_CSV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_CSV.Click += new System.EventHandler(this.toolStripBtn_CSV_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Support
            // 
            this.toolStripBtn_Support.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Support.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Support.Image")));
            this.toolStripBtn_Support.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Support.Name = "toolStripBtn_Support";
            this.toolStripBtn_Support.Size = new System.Drawing.Size(56, 30);
            this.toolStripBtn_Support.Text = "&Suppor&t";
            this.toolStripBtn_Support.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Support.Click += new System.EventHandler(this.toolStripBtn_Support_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Buy
            // 
            this.toolStripBtn_Buy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Buy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Buy.Image")));
            this.toolStripBtn_Buy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Buy.Name = "toolStripBtn_Buy";
            this.toolStripBtn_Buy.Size = new System.Drawing.Size(32, 30);
            this.toolStripBtn_Buy.Text = "B&uy";
            this.toolStripBtn_Buy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Buy.Click += new System.EventHandler(this.toolStripBtn_Buy_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Help
            // 
            this.toolStripBtn_Help.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Help.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Help.Image")));
            this.toolStripBtn_Help.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Help.Name = "toolStripBtn_Help";
            this.toolStripBtn_Help.Size = new System.Drawing.Size(36, 30);
            this.toolStripBtn_Help.Text = "&Help";
            this.toolStripBtn_Help.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Help.Click += new System.EventHandler(this.toolStripBtn_Help_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStripBtn_Exit
            // 
            this.toolStripBtn_Exit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripBtn_Exit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_Exit.Image")));
            this.toolStripBtn_Exit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Exit.Name = "toolStripBtn_Exit";
            this.toolStripBtn_Exit.Size = new System.Drawing.Size(32, 30);
            this.toolStripBtn_Exit.Text = "E&xit";
            this.toolStripBtn_Exit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBtn_Exit.Click += new System.EventHandler(this.toolStripBtn_Exit_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 33);
            // 
            // panel_Header
            // 
            this.panel_Header.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Header.BackgroundImage")));
            this.panel_Header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Header.Location = new System.Drawing.Point(1, 1);
            this.panel_Header.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.Size = new System.Drawing.Size(792, 87);
            this.panel_Header.TabIndex = 2;
            // 
            // panel_TreeView_DataGridView
            // 
            this.panel_TreeView_DataGridView.Controls.Add(this.dataGridView_FileResult);
            this.panel_TreeView_DataGridView.Controls.Add(this.splitter1);
            this.panel_TreeView_DataGridView.Controls.Add(this.treeView_HostNames);
            this.panel_TreeView_DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_TreeView_DataGridView.Location = new System.Drawing.Point(1, 123);
            this.panel_TreeView_DataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.panel_TreeView_DataGridView.Name = "panel_TreeView_DataGridView";
            this.panel_TreeView_DataGridView.Size = new System.Drawing.Size(792, 426);
            this.panel_TreeView_DataGridView.TabIndex = 3;
            // 
            // dataGridView_FileResult
            // 
            this.dataGridView_FileResult.AllowUserToAddRows = false;
            this.dataGridView_FileResult.AllowUserToDeleteRows = false;
            this.dataGridView_FileResult.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridView_FileResult.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_FileResult.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridView_FileResult.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridView_FileResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_FileResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectFile,
            this.MachineName,
            this.FileName,
            this.FilePath,
            this.FileSize});
            this.dataGridView_FileResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_FileResult.Location = new System.Drawing.Point(233, 0);
            this.dataGridView_FileResult.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView_FileResult.MultiSelect = false;
            this.dataGridView_FileResult.Name = "dataGridView_FileResult";
            this.dataGridView_FileResult.ReadOnly = true;
            this.dataGridView_FileResult.RowHeadersVisible = false;
            this.dataGridView_FileResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_FileResult.Size = new System.Drawing.Size(559, 426);
            this.dataGridView_FileResult.TabIndex = 2;
            this.dataGridView_FileResult.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_FileResult_CellClick);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(230, 0);
            this.splitter1.Margin = new System.Windows.Forms.Padding(0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 426);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // treeView_HostNames
            // 
            this.treeView_HostNames.CheckBoxes = true;
            this.treeView_HostNames.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView_HostNames.ImageIndex = 0;
            this.treeView_HostNames.ImageList = this.imageList1;
            this.treeView_HostNames.Location = new System.Drawing.Point(0, 0);
            this.treeView_HostNames.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_HostNames.Name = "treeView_HostNames";
            this.treeView_HostNames.SelectedImageIndex = 0;
            this.treeView_HostNames.Size = new System.Drawing.Size(230, 426);
            this.treeView_HostNames.TabIndex = 0;
            this.treeView_HostNames.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_HostNames_AfterCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Server_online.png");
            this.imageList1.Images.SetKeyName(1, "Checked.png");
            this.imageList1.Images.SetKeyName(2, "tick.png");
            this.imageList1.Images.SetKeyName(3, "Close.png");
            this.imageList1.Images.SetKeyName(4, "unchecked.png");
            // 
            // panel_Status
            // 
            this.panel_Status.Controls.Add(this.label3);
            this.panel_Status.Controls.Add(this.pictureBox_process);
            this.panel_Status.Controls.Add(this.label_Searching);
            this.panel_Status.Controls.Add(this.label2);
            this.panel_Status.Controls.Add(this.label1);
            this.panel_Status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Status.Location = new System.Drawing.Point(1, 550);
            this.panel_Status.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Status.Name = "panel_Status";
            this.panel_Status.Size = new System.Drawing.Size(792, 21);
            this.panel_Status.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Status: ";
            // 
            // pictureBox_process
            // 
            this.pictureBox_process.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_process.Image")));
            this.pictureBox_process.Location = new System.Drawing.Point(651, 2);
            this.pictureBox_process.Name = "pictureBox_process";
            this.pictureBox_process.Size = new System.Drawing.Size(134, 20);
            this.pictureBox_process.TabIndex = 3;
            this.pictureBox_process.TabStop = false;
            this.pictureBox_process.Visible = false;
            // 
            // label_Searching
            // 
            this.label_Searching.AutoSize = true;
            this.label_Searching.Location = new System.Drawing.Point(51, 3);
            this.label_Searching.Name = "label_Searching";
            this.label_Searching.Size = new System.Drawing.Size(54, 13);
            this.label_Searching.TabIndex = 2;
            this.label_Searching.Text = "Searching";
            this.label_Searching.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(486, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "0";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(368, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Files / Folders found: ";
            this.label1.Visible = false;
            // 
            // SelectFile
            // 
            this.SelectFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SelectFile.FillWeight = 76.14214F;
            this.SelectFile.HeaderText = "";
            this.SelectFile.Name = "SelectFile";
            this.SelectFile.ReadOnly = true;
            this.SelectFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectFile.Width = 30;
            // 
            // MachineName
            // 
            this.MachineName.FillWeight = 105.9645F;
            this.MachineName.HeaderText = "Machine Name";
            this.MachineName.Name = "MachineName";
            this.MachineName.ReadOnly = true;
            this.MachineName.Width = 132;
            // 
            // FileName
            // 
            this.FileName.FillWeight = 105.9645F;
            this.FileName.HeaderText = "File Name";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Width = 131;
            // 
            // FilePath
            // 
            this.FilePath.FillWeight = 105.9645F;
            this.FilePath.HeaderText = "File Location";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            this.FilePath.Width = 132;
            // 
            // FileSize
            // 
            this.FileSize.FillWeight = 105.9645F;
            this.FileSize.HeaderText = "File Size";
            this.FileSize.Name = "FileSize";
            this.FileSize.ReadOnly = true;
            this.FileSize.Width = 131;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel_TreeView_DataGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_FileResult)).EndInit();
            this.panel_Status.ResumeLayout(false);
            this.panel_Status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_process)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Static constructor, creates the logger.
        /// </summary>
        static FrmMain()
        {
            // One logger is shared by every instance; the instance constructor loads the XML
            // configuration that decides where its messages go.
            m_objLogFile = LogManager.GetLogger("FrmMain");
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public FrmMain()
        {
            // Defaults that stand until the Find dialog supplies values: empty credentials, no
            // domain, and a search of all drives.
            m_strUserName = string.Empty;
            m_strPassword = string.Empty;
            m_strDomain = string.Empty;
            m_strDrive = string.Empty;
            m_blAllDrives = true;
            // Controls must exist before PopulateTreeView at the end of the constructor adds nodes
            // to treeView_HostNames.
            InitializeComponent();            
            // Loads log4net settings from the application's configuration file.
            log4net.Config.XmlConfigurator.Configure();
            m_objFileFinder = new FileFinder();
            // The finder raises FileFound from inside Search, which runs on the worker thread; the
            // handler re-invokes itself on the UI thread.
            m_objFileFinder.FileFound += new FileFinder.OnFileFound(m_objFileFinder_FileFound);
            m_ArrLstHostNames = new ArrayList();
            m_ArrLstSelectedHosts = new ArrayList();
            m_HshTblFilesToCopy = new Hashtable();

            // Three outcomes set the host list. With no network, or with no domain name found, the
            // list holds only this machine; with a domain name, an asynchronous lookup of its
            // hosts fills the list.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                m_strDomain = m_objFileFinder.GetCurrentDomainName();
                if (!string.IsNullOrEmpty(m_strDomain))
                {

                    ThreadPool.SetMaxThreads(1, 1);
                    // GetDomainHostNames runs off the UI thread so the splash can show meanwhile.
                    // It sets m_objHostNamesFound in a finally block, so the wait below ends
                    // whether the lookup succeeds or fails.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(GetDomainHostNames));
                }
                else
                {
                    // No domain name was returned, so only this machine is offered and the tree
                    // gets a single top-level node.
                    m_ArrLstHostNames.Add(System.Environment.MachineName);
                }
            }
            else
            {
                m_objLogFile.Debug("Network is not available.");
                m_ArrLstHostNames.Add(System.Environment.MachineName);
            }
            // PopulateTreeView reads m_ArrLstHostNames once, after the two-second splash. In the
            // domain case it waits until GetDomainHostNames on the pool thread has filled it.
            doSplash();
            if (!string.IsNullOrEmpty(m_strDomain))
            {
                // The wait has no timeout; construction continues only once the lookup thread
                // signals.
                m_objHostNamesFound.WaitOne();
            }
            PopulateTreeView();
        }

        private void doSplash()
        {
            try
            {
                // The splash is shown on the UI thread and held for two seconds with Thread.Sleep.
                // Update forces it to paint because no messages are processed during the sleep,
                // and the domain lookup runs in parallel meanwhile.
                Splash frmSplash = new Splash();
                frmSplash.Show();
                frmSplash.Opacity = 1.00;
                frmSplash.Update();
                Thread.Sleep(2000);
                frmSplash.Close();
            }
            catch (Exception objEx)
            {
                // A splash failure is only logged; construction goes on to fill the tree.
                m_objLogFile.Fatal(objEx.Message);
                m_objLogFile.Fatal(objEx.StackTrace);
            }
        }

        /// <summary>
        /// This method retrieves the host names of the current domain.
        /// It runs on a thread pool thread.
        /// </summary>
        /// <param name="param">Not used.</param>
        private void GetDomainHostNames(object param)
        {
            try
            {
                // Replaces the list made in the constructor with the finder's result. If this
                // throws, the list stays empty and the tree gets a domain node with no children.
                m_ArrLstHostNames = m_objFileFinder.GetHostNamesInCurrentDomain();
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to retrieve list of machines in the current domain.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("Reason: " + objEx.Message);
            }
            finally
            {
                // Released in finally so the constructor's WaitOne returns on success and failure
                // alike.
                m_objHostNamesFound.Set();
            }
        }

        /// <summary>
        /// This method fills the machine names into the treeview as child
        /// nodes and the domain as root node
        /// </summary>
        private void PopulateTreeView()
        {
            try
            {
                if (!string.IsNullOrEmpty(m_strDomain))
                {
                    // With a domain, the tree has one root named after the upper-cased domain and
                    // one child per host. Each child's key and text are the host name, which
                    // UpdateStatusLabel later uses to find it, and its image index 4 is the
                    // unchecked picture.
                    m_objDomainNode = new TreeNode(m_strDomain.ToUpper());
                    m_objDomainNode.ImageIndex = 0;
                    foreach (string strHost in m_ArrLstHostNames)
                    {
                        m_objDomainNode.Nodes.Add(strHost, strHost, 4);
                    }
                    treeView_HostNames.Nodes.Add(m_objDomainNode);
                    m_objDomainNode.ExpandAll();
                }
                else
                {
                    // Without a domain the constructor has put exactly one entry, the local
                    // machine name, in the list, so index 0 is that host and it becomes a
                    // top-level node.
                    treeView_HostNames.Nodes.Add(m_ArrLstHostNames[0].ToString(), m_ArrLstHostNames[0].ToString(), 4);
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to populate Tree view.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("Reason: " + objEx.Message);
            }
        }
        
        /// <summary>
        /// Event fired, when tree node is checked or unchecked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_HostNames_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_strDomain))
                {
                    // The root is recognised by its text matching the first top-level node.
                    // Checking it cascades to every host, and each child's Checked change raises
                    // AfterCheck again; that nested call, through the else branch below, is what
                    // adds the host to m_ArrLstSelectedHosts.
                    if (e.Node.Text == treeView_HostNames.Nodes[0].Text)
                    {
                        if (e.Node.Checked == true)
                        {                            
                            foreach (TreeNode objNode in treeView_HostNames.Nodes[0].Nodes)
                            {
                                objNode.Checked = true;
                                objNode.ImageIndex = 1;
                            }
                        }
                        else if(e.Node.Checked == false)
                        {
                            foreach (TreeNode objNode in treeView_HostNames.Nodes[0].Nodes)
                            {
                                objNode.Checked = false;
                                objNode.ImageIndex = 4;
                                // ArrayList.Remove ignores absent items. Removing here and again
                                // in the child's own nested AfterCheck leaves the list the same
                                // either way.
                                m_ArrLstSelectedHosts.Remove(objNode.Text);
                            }                          
                        }
                    }
                    else
                    {
                        if(e.Node.Checked == true)
                        {
                            // Image 1 marks a checked host, and image 4 restores the unchecked
                            // picture.
                            e.Node.ImageIndex = 1;
                            // The Contains guard keeps each host once, since a host can be checked
                            // both directly and through the root.
                            if (!m_ArrLstSelectedHosts.Contains(e.Node.Text))
                            {
                                m_ArrLstSelectedHosts.Add(e.Node.Text);
                            }
                        }
                        else if(e.Node.Checked == false)
                        {
                            e.Node.ImageIndex = 4;
                            m_ArrLstSelectedHosts.Remove(e.Node.Text);
                        }
                    }
                }
                else
                {
                    // Without a domain there is no root to cascade from; the single top-level node
                    // is the host itself, and its image is left as it is.
                    if (e.Node.Checked == true)
                    {
                        if (!m_ArrLstSelectedHosts.Contains(e.Node.Text))
                        {
                            m_ArrLstSelectedHosts.Add(e.Node.Text);
                        }
                    }
                    else
                    {
                        m_ArrLstSelectedHosts.Remove(e.Node.Text);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.Error("Failed to check the node.");
                m_objLogFile.Error("Reaon: " + objException.Message);
                m_objLogFile.Error("StackTrace: " + objException.StackTrace);
            }
        }


        /// <summary>
        /// This method implements the event that is fired when the find (tool strip) button
        /// is clicked. It displays the user control (find menu) to the user so that he can
        /// enter the user input.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Find_Click(object sender, EventArgs e)
        {
            try
            {
                // CSV export is disabled as soon as a new search is asked for; the completion
                // handler enables it again.
                toolStripBtn_CSV.Enabled = false;
			    // At least one host must be checked in the tree before the dialog opens.
			    if(m_ArrLstSelectedHosts.Count == 0)
                {
                    Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title,
				    Messages.SELECT_MACHINE, Choice.OK,IconType.INFORMATION);
			        return;
                }
			    // A fresh FindUserControl is made on each click, with its OK and Cancel events
			    // bound here. The hosting FrmFind is reused if one exists, and both handlers
			    // close, dispose and null it.
			    FindUserControl objFindUserControlDlg = new FindUserControl();
			    objFindUserControlDlg.OkBtnClickEvt += new FindUserControl.OnOkBtnClick(f_objFndUsrCntrl_OkBtnClickEvt);
                objFindUserControlDlg.CancelBtnClickEvt += new FindUserControl.OnCancelClick(f_objFndUsrCntrl_CancelBtnClickEvt);
                objFindUserControlDlg.Dock = DockStyle.Fill;
                if (m_objFind == null)
                {
                    m_objFind = new FrmFind();
                }
                m_objFind.panel_Main.Controls.Add(objFindUserControlDlg);
                // Modal; it returns once the OK or Cancel handler closes the form.
                m_objFind.ShowDialog();
            }
            catch(Exception objEx)
            {
                m_objLogFile.Error("Failed to show Find dialog.");
                m_objLogFile.Error("Reson: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Event that is fired when user clicks on OK button in the Find dialog.
        /// This event collects user inputs.
        /// </summary>
        /// <param name="p_objFindUsrCntrl"></param>
        private void f_objFndUsrCntrl_OkBtnClickEvt(FindUserControl p_objFindUsrCntrl)
        {
            try
            {
                // Copies the dialog's values into the fields that FindOst and the copy worker
                // read. The domain keeps the value found at start-up.
                m_strUserName = p_objFindUsrCntrl.m_strUserName;
                m_strPassword = p_objFindUsrCntrl.m_strPassword;
                m_strDrive = p_objFindUsrCntrl.m_strDrive;
                m_blAllDrives = p_objFindUsrCntrl.m_blAllDrive;
                // Closing ends the modal loop in toolStripBtn_Find_Click. Disposing and nulling
                // the form makes the next Find build a new one.
                m_objFind.Close();
                m_objFind.Dispose();
                m_objFind = null;
                // While a stop from an earlier operation is still pending, no search starts.
                if (this.m_blStopFlg)
                {
                    return;
                }
                // The completion handler disposes and nulls the worker, so normally a new one is
                // created for each search.
                if (m_objBckGrndWorker == null)
                {
                    m_objBckGrndWorker = new System.ComponentModel.BackgroundWorker();
                }
                m_objBckGrndWorker.WorkerSupportsCancellation = true;
                m_objBckGrndWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FindOst);
                m_objBckGrndWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.f_objBckGrndWorker_RunWorkerCompleted);
                // FindOst starts on a pool thread at once, but its Invoke calls wait for the UI
                // thread, which is still inside this handler. So m_blFindFlg is set and the grid
                // and selection table are cleared before the first status update or row of this
                // search is handled.
                m_objBckGrndWorker.RunWorkerAsync();
                if (this.m_blStopFlg)
                {
                    return;
                }
                // Marks a search as active, shows the progress controls and counter, and locks
                // Find, Copy and the tree until the completion handler unlocks them.
                this.m_blFindFlg = true;
                this.pictureBox_process.Visible = true;                
                this.label_Searching.Visible = true;
                this.label1.Visible = true;
                this.label2.Visible = true;
                this.label2.Text = "0";
                this.toolStripBtn_Stop.Enabled = true;
                this.toolStripBtn_Find.Enabled = false;
                this.toolStripBtn_Copy.Enabled = false;
                m_HshTblFilesToCopy.Clear();
                this.dataGridView_FileResult.Rows.Clear();
                this.treeView_HostNames.Enabled = false;
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to do search.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// This method closes the Find dialog if the end user has clicked Cancel button
        /// </summary>
        private void f_objFndUsrCntrl_CancelBtnClickEvt()
        {
            try
            {
                // Closing ends ShowDialog in toolStripBtn_Find_Click. Nulling the field makes the
                // next Find create a new dialog form.
                m_objFind.Close();
                m_objFind.Dispose();
                m_objFind = null;
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to Cancel the dialog.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Finds all the outlook data files by specified user input. This method will be
        /// called from BackgroundWorker component. Callback updates the main dialog box's
        /// labels to display the status of search operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindOst(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            // Runs on the BackgroundWorker thread. Controls are changed only through Invoke, while
            // the flags, credentials and host list are read directly, and the tree is disabled so
            // the host list does not change meanwhile.
            string strCurMachineName = string.Empty;            
            UpdateStatus _objLabelUpdater = new UpdateStatus(this.UpdateStatusLabel);            
            // Reset here, before any row of this search is added; the counter only grows
            // afterwards.
            m_intFileCnt = 0;
            ArrayList arrObjDrives = new ArrayList();            
            try
            {
              
                // For a single drive, the list holds just that drive and is reused for every host.
                // For all drives, it is replaced for each host inside the loop.
                if (!m_blAllDrives)
                {                    
                    //Add drive selected by user.               
                    arrObjDrives.Add(m_strDrive);
                }

              

                //Loop through each selected machine and search outlook data files
                foreach (string strHostName in this.m_ArrLstSelectedHosts)
                {
                    strCurMachineName = strHostName;
                    //Update label text with current host name
                    if (m_blStopFlg)
                    {
                        return;
                    }
                    // Marks this host as current in the tree and, from the second host on, marks
                    // the previous one as done.
                    this.Invoke(_objLabelUpdater, new object[] { strCurMachineName });
                   
                    if (this.m_blAllDrives)
                    {
                        arrObjDrives.Clear();
                        if (m_blStopFlg)
                        {
                            return;
                        }
                        //User has selected to search for all drives.
                        //So add all drives.
                        arrObjDrives = m_objFileFinder.GetDriveListOnRemoteMachine(strCurMachineName.ToUpper(), m_strUserName, m_strPassword);                    
                    }



                    //Start search for outlook data files
                    try
                    {
                        // The host is compared case-insensitively with this machine's name to
                        // choose a local or a network search. Both kinds pass the same
                        // credentials, the ost extension and the drive list.
                        if (Environment.MachineName.ToUpper() == strHostName.ToUpper())
                        {    
                            //This scans in local machine and don't need to manage any user authentication
                            //as it has rights on that machine.
                            m_objFileFinder.Search(TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine.FileFinder.MachineType.Local, strCurMachineName.ToUpper(),
                                                    m_strUserName,m_strPassword,
                                                    "ost", arrObjDrives);
                            if (m_blStopFlg) return;
                                
                        }
                        else
                        {
                            
                            //This scans the networked machine, for this we need to do impersonation
                            //and need to authenticate against networked machine.      
                            m_objFileFinder.Search(TORTEZA.PrinoVex.Recovery.SysFileFinder.FileFinderEngine.FileFinder.MachineType.Network, strCurMachineName.ToUpper(),
                                                        m_strUserName, m_strPassword,
                                                        "ost", arrObjDrives);
                            if (m_blStopFlg) return;
                                
                        }
                    }
                    catch (Exception objEx)
                    {
                        m_objLogFile.Error("Failed to execute Find opeation.");
                        m_objLogFile.Error("Reason: " + objEx.Message);
                        m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
                    }                   

                }                

                // Repeats the update for the last host so it is marked done. With hosts A then B:
                // A gets image 2; B gets image 2 and A image 3; then this call sets B to 2 and, as
                // the previous host, straight to 3.
                this.Invoke(_objLabelUpdater, new object[] { strCurMachineName });               
                
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed in FindOST twm operation.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// This event is fired just after the Backgroundworker thread has completed
        /// its execuytion. This will update the main dialog controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_objBckGrndWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            try
            {
                // Runs on the UI thread after either worker finishes. It re-enables the controls
                // that both Find and Copy disable.
                this.pictureBox_process.Visible = false;
               
                this.toolStripBtn_Stop.Enabled = false;
                this.toolStripBtn_Find.Enabled = true;
                this.toolStripBtn_Copy.Enabled = true;
                this.toolStripBtn_CSV.Enabled = true;
                this.treeView_HostNames.Enabled = true;
                this.dataGridView_FileResult.Enabled = true;

                // m_blFindFlg tells which operation ended, since a copy leaves it false.
                if (m_blStopFlg)
                {
                    // Cleared here so the next Find OK handler does not return early.
                    m_blStopFlg = false;
                    if (this.m_blFindFlg)
                    {
                        this.label_Searching.Text = "Search Cancelled.";
                    }
                    else
                    {
                        this.label_Searching.Text = "Copy Cancelled.";
                    }
                }
                else
                {
                    if (m_blFindFlg)
                    {
                        this.label_Searching.Text = "Search Completed.";
                        // m_intFileCnt counts the rows added by FileFound during this search.
                        Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.SEARCH_COMPLETE + System.Environment.NewLine + "Outlook Data Files Found : " + m_intFileCnt, Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        this.label_Searching.Text = "Copy Completed.";
                        Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.COPY_COMPLETE + System.Environment.NewLine + "Outlook Data Files Copied : " + m_intFileCopiedCnt, Choice.OK, IconType.INFORMATION);
                    }
                }
                    // Both flags go back to idle and the worker is released, so the next Find or
                    // Copy builds a new worker.
                    m_blFindFlg = false;
                    m_objBckGrndWorker.Dispose();
                    m_objBckGrndWorker = null;                

            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to update the GUI components");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// This event is fired when ever the searching thread create a event when
        /// ever it finds outlook data file on a remote or local machine.
        /// This will updates the main dialog control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objFileFinder_FileFound(object sender, FileFoundEventArgs e)
        {
            UpdateGridView updGrid;
            DataGridViewRow objDataGridRow;
            // Called on the worker thread, the handler re-invokes itself on the UI thread and
            // blocks until that call ends; errors from Invoke are dropped.
            if (this.dataGridView_FileResult.InvokeRequired)
            {
                try
                {
                    updGrid = new UpdateGridView(m_objFileFinder_FileFound);
                    this.Invoke(updGrid, new object[] { sender, e });
                }
                catch (Exception)
                { 
                }
            }

            try
            {
                // After the marshalled call returns, the worker-thread pass stops here. This
                // depends on the BackgroundWorker running on a pool thread, which is a background
                // thread, while the UI thread is not.
                if (Thread.CurrentThread.IsBackground)
                {
                    return;
                }

                //Update search machine label with the current file machine name.
                this.label_Searching.Text = "Searching in " + e.MachineName;
                dataGridView_FileResult.Refresh();
                objDataGridRow = new DataGridViewRow();
                // CreateCells gives the row one cell per grid column. Cell 0, the check box,
                // starts false, and cells 1 to 4 take the machine, name, location and size from
                // the event.
                objDataGridRow.CreateCells(dataGridView_FileResult);
                objDataGridRow.Cells[0].Value = false;
                objDataGridRow.Cells[1].Value = e.MachineName;
                objDataGridRow.Cells[2].Value = e.FileName;
                objDataGridRow.Cells[3].Value = e.FilePath;
                objDataGridRow.Cells[4].Value = e.FileSize;
                if (dataGridView_FileResult.Rows.Contains(objDataGridRow))
                {
                    return;
                }
                dataGridView_FileResult.Rows.Add(objDataGridRow);
                // The counter and label2 change only here, on the UI thread.
                this.m_intFileCnt = m_intFileCnt + 1;
                label2.Text = m_intFileCnt.ToString();
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to update mail controls.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Stops current operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Stop_Click(object sender, EventArgs e)
        {
            try
            {   
                if (m_blFindFlg)
                {
                    // The confirmation text depends on whether a search or a copy is running.
                    // Answering No leaves the operation running untouched.
                    if (DialogResult.No == Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.STOP_SEARCH, Choice.YESNO, IconType.QUESTION))
                    {
                        return;
                    }
                }
                else 
                {
                    if (DialogResult.No == Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.STOP_COPY, Choice.YESNO, IconType.QUESTION))
                    {
                        return;
                    }
                }

                // Workers poll this flag. A search is also told to stop inside the finder, while a
                // copy finishes the file in progress and stops before the next one.
                m_blStopFlg = true;
                this.label_Searching.Text = "Stopping Operation...";
                // Stays disabled until the completion handler resets the buttons.
                this.toolStripBtn_Stop.Enabled = false;
                if(this.m_blFindFlg)
                    this.m_objFileFinder.StopSearch();
            }
                       
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to stop operation.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }
        
        /// <summary>
        /// Updates the status label's text.
        /// </summary>
        /// <param name="p_strStatus"></param>
        private void UpdateStatusLabel(string p_strStatus)
        {
            try
            {
                // During a copy only the label changes; during a search the tree images change as
                // well.
                if (m_blFindFlg)
                {
                    if (!string.IsNullOrEmpty(m_strPreMachine))
                    {
                        // Image 2 marks the host now being searched and image 3 marks the previous
                        // one as done. Nodes are looked up by key, which PopulateTreeView sets to
                        // the host name, under the domain node or, without a domain, at the top.
                        treeView_HostNames.Nodes.Find(p_strStatus, true)[0].ImageIndex = 2;
                        // If no node has the given key, indexing the empty Find result throws, and
                        // the update is only logged.
                        treeView_HostNames.Nodes.Find(m_strPreMachine, true)[0].ImageIndex = 3;
                        m_strPreMachine = p_strStatus;
                        label_Searching.Text = "Searching in " + p_strStatus;
                    }
                    else
                    {
                        // This is the first host when no host has been marked before. Nothing is
                        // marked done, and the label is left as it is.
                        treeView_HostNames.Nodes.Find(p_strStatus, true)[0].ImageIndex = 2;
                        m_strPreMachine = p_strStatus;
                    }
                }
                else 
                {
                    label_Searching.Text = "Copying file..." + p_strStatus;
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to update status.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Copies OST files, from remote to local machine.
        /// Only selected ost path can be copied.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Copy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copying needs the full version; the demo version shows a purchase message
                // instead.
                if (!Util.IsFullVersion())
                {
                    Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.PURCHASE_FULL_VERSION, Choice.OK, IconType.INFORMATION);
                    return;
                }
                // Rows must have been selected in the grid first.
                if (m_HshTblFilesToCopy.Count == 0)
                {
                    Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.SELECT_FILES_TO_COPY, Choice.OK, IconType.INFORMATION);
                    return;
                }
                FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                // Cancelling the folder dialog leaves all state unchanged.
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    string strSelectedPath = folderBrowser.SelectedPath;

                    // Any earlier worker is released before a new one is built. The completion
                    // handler normally has already left this field null.
                    if (m_objBckGrndWorker != null)
                    {
                        if (m_objBckGrndWorker.CancellationPending)
                        {
                            m_objBckGrndWorker.CancelAsync();
                        }
                        m_objBckGrndWorker.Dispose();
                        m_objBckGrndWorker = null;
                    }
                    m_objBckGrndWorker = new BackgroundWorker();
                    m_objBckGrndWorker.DoWork += new DoWorkEventHandler(m_objBckGrndWorker_Copy);
                    m_objBckGrndWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_objBckGrndWorker_RunWorkerCompleted);
                    m_objBckGrndWorker.WorkerSupportsCancellation = true;
                    // The chosen folder becomes the worker argument, and m_objBckGrndWorker_Copy
                    // reads it back as e.Argument.
                    m_objBckGrndWorker.RunWorkerAsync(strSelectedPath);
                    this.label_Searching.Text = "Copying file...";
                    this.toolStripBtn_Find.Enabled = false;
                    this.toolStripBtn_Stop.Enabled = true;
                    this.toolStripBtn_Copy.Enabled = false;
                    this.pictureBox_process.Visible = true;
                    this.treeView_HostNames.Enabled = false;
                    // The grid is disabled so clicks cannot change m_HshTblFilesToCopy while the
                    // worker enumerates it.
                    this.dataGridView_FileResult.Enabled = false;
                }
                else
                {
                    return;
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to copy files");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Copies Files to selected path.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objBckGrndWorker_Copy(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. m_blFindFlg is false here, so UpdateStatusLabel shows
            // copy text instead of changing tree images.
            m_intFileCopiedCnt = 0;
            string strTargetFilePath = string.Empty;
            string strStatus;
            string strFilePath = string.Empty;           
            ArrayList arrLstTargets = new ArrayList();
            UpdateStatus _objLabelUpdater = new UpdateStatus(this.UpdateStatusLabel);           
            
            try
            {             
                    // Every file is copied under one impersonation built from the entered user
                    // name, the domain found at start-up and the entered password. The using block
                    // disposes it after the last file or an early return.
                    Impersonator impersonator = new Impersonator(m_strUserName ,m_strDomain , m_strPassword);
                    using (impersonator)
                    {                      
                        foreach (DictionaryEntry hshEntry in m_HshTblFilesToCopy)
                        {
                            try
                            {

                                // A stop is noticed before each file; the file already copied
                                // stays where it is.
                                if (m_blStopFlg)
                                    return;
                                // Each value is the path made by
                                // dataGridView_FileResult_CellClick, for example
                                // \\PC1\C:\Users\a\x.ost.
                                strStatus = (string)hshEntry.Value;
                                // The label shows the text from the last backslash on, for example
                                // \x.ost.
                                this.Invoke(_objLabelUpdater, new object[] { strStatus.Substring(strStatus.LastIndexOf('\\')) });
                                strFilePath = strStatus;
                                strTargetFilePath = e.Argument.ToString();
                                // The target is the chosen folder plus the text from the last
                                // backslash on. For D:\Backup and \\PC1\C:\Users\a\x.ost this
                                // gives D:\Backup\x.ost. A name that an earlier file of this copy
                                // took gets a number before its extension, so a second x.ost from
                                // another machine or folder goes to D:\Backup\x(2).ost.
                                strTargetFilePath = strTargetFilePath + strFilePath.Substring(strFilePath.LastIndexOf('\\'));
                                string strTargetName = strTargetFilePath;
                                // Names are compared upper-cased, so x.ost and X.OST count as the
                                // same target. The loop tries (2), (3) and so on until a name is
                                // unused.
                                for (int intNo = 2; arrLstTargets.Contains(strTargetFilePath.ToUpper()); intNo++)
                                {
                                    strTargetFilePath = strTargetName.Insert(strTargetName.LastIndexOf('.'), "(" + intNo + ")");
                                }
                                // The name is recorded before the copy, so a failed copy still
                                // reserves it.
                                arrLstTargets.Add(strTargetFilePath.ToUpper());
                                // Every colon becomes a dollar sign, turning
                                // \\PC1\C:\Users\a\x.ost into the administrative share form
                                // \\PC1\C$\Users\a\x.ost.
                                strFilePath = strFilePath.Replace(':', '$');                           
                                // Overwrite is on, so a file of the same name already in the
                                // target folder is replaced.
                                File.Copy(strFilePath, strTargetFilePath, true);
                                this.m_intFileCopiedCnt = m_intFileCopiedCnt + 1;
                            }
                            catch (Exception objEx)
                            {
                                m_objLogFile.Fatal("Failed to copy the file " + strFilePath);
                                m_objLogFile.Fatal("Reason: " + objEx.Message);
                                m_objLogFile.Fatal("StackTrace: " + objEx.StackTrace);
                            }
                        }
                    }
                }
               
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to copy files");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Toggles selecting column image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_FileResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Rows cannot be selected while a search is still adding them. A click on a
                // column header (row -1) chooses no row.
                if (m_blFindFlg || e.RowIndex < 0)
                {
                    return;
                }                

                // Uses the grid's current row rather than e.RowIndex.
                int intRowIndex = dataGridView_FileResult.CurrentRow.Index;
                // Selection is keyed by the grid row itself and clicking toggles it, so it follows
                // the row when a column sort reorders the grid. The table is cleared whenever the
                // grid is cleared for a new search.
                if (m_HshTblFilesToCopy.Contains(dataGridView_FileResult.Rows[intRowIndex]))
                {
                    // Cell 0's check box mirrors whether the row is in m_HshTblFilesToCopy.
                    dataGridView_FileResult.Rows[intRowIndex].Cells[0].Value = false;
                    m_HshTblFilesToCopy.Remove(dataGridView_FileResult.Rows[intRowIndex]);
                }
                else
                {                    
                    dataGridView_FileResult.Rows[intRowIndex].Cells[0].Value = true;
                    // The value is \\ plus the machine name, a backslash and the file location.
                    // For example, PC1 and C:\Users\a\x.ost give \\PC1\C:\Users\a\x.ost, which the
                    // copy worker turns into a share path.
                    m_HshTblFilesToCopy.Add(dataGridView_FileResult.Rows[intRowIndex], @"\\" + dataGridView_FileResult.Rows[intRowIndex].Cells[1].Value.ToString() + @"\" + dataGridView_FileResult.Rows[intRowIndex].Cells[3].Value);
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to select cell.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Implements toolStripBtn support click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Support_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the named browser with the support address from the configuration. A
                // failure to launch is only logged.
                Process.Start("IExplore", ConfigurationManager.OnlineSupportSite);
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to open IE window.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }


        /// <summary>
        /// Implements toolStripBtn exit click event. On exit event closes the dialog box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormClosing, which asks for confirmation and may cancel the close.
                this.Close();
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to close the dialog");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }
        /// <summary>
            /// This method implements the event of toolStripBtn_Help
            /// It opens the user manual in a acrobat reader.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
        private void toolStripBtn_Help_Click(object sender, EventArgs e)
        {
            try
            {
                // The help file named in the configuration is looked up in the application's
                // folder. Process.Start opens it with the program associated with its type.
                string helpFilePath = Path.Combine(Application.StartupPath, ConfigurationManager.HelpFile);
                Process.Start(helpFilePath);
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to open help file");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Implements form load event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The title shows the version kind. In the full version the Buy button and its
                // separator are hidden.
                if (!Util.IsFullVersion())
                {
                    this.Text = ConfigurationManager.Title + "-" + ConfigurationManager.AppVersion + " (Demo Version)";
                   
                }
                else
                {
                    this.Text = ConfigurationManager.Title + "-" + ConfigurationManager.AppVersion + " (Full Version)";
                    toolStripBtn_Buy.Visible = false;
                    toolStripSeparator8.Visible = false;
                }
                // Makes the column headers bold in the same face as the rest of the form.
                dataGridView_FileResult.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 8, FontStyle.Bold);                
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to update while loading dialog");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Export the search result into csv file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_CSV_Click(object sender, EventArgs e)
        {
            // The status text is set before the save dialog opens.
            label_Searching.Text = "Saving...";
            DataTable objResultTable = null;
            string strSavePath = string.Empty;
            try
            {
                SaveFileDialog objSaveDialog = new SaveFileDialog();
                objSaveDialog.AddExtension = true;
                objSaveDialog.DefaultExt = ".csv";
                objSaveDialog.Filter = "csv file (*.csv)|*.csv";
                objSaveDialog.RestoreDirectory = true;
                objSaveDialog.Title = "Save As CSV";
                if (objSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    pictureBox_process.Visible = true;
                    strSavePath = objSaveDialog.FileName;
                    string strTableName = dataGridView_FileResult.DataMember;
                    objResultTable = new DataTable();

                    foreach (DataGridViewColumn col in dataGridView_FileResult.Columns)
                    {
                        // Only columns with header text become table columns. That drops the
                        // unlabelled check-box column and leaves Machine Name, File Name, File
                        // Location and File Size.
                        if (col.HeaderText != "")
                           objResultTable.Columns.Add(col.HeaderText);
                    }

                    object[] objValue;
                    int intCntr;
                    // The buffer is one slot shorter than the grid's columns, and each row's cells
                    // 1 to 4 fill it in order. DataRowCollection.Add copies the values into a new
                    // row, so one buffer serves all rows.
                    objValue = new object[dataGridView_FileResult.Columns.Count - 1];
                    foreach (DataGridViewRow row in dataGridView_FileResult.Rows)
                    {
                        for (intCntr = 0; intCntr < row.Cells.Count -1; intCntr++)
                        {
                            objValue[intCntr] = row.Cells[intCntr+1].Value;
                        }
                        objResultTable.Rows.Add(objValue);
                    }
                    // The table is written to the path chosen in the dialog.
                    Util.CreateCSVFile(objResultTable, strSavePath, true);
                    label_Searching.Text = "Saving...";
                    pictureBox_process.Visible = false;
                    Util.ShowAlert(ConfigurationManager.Brand, ConfigurationManager.Title, Messages.SAVE_AS_CSV_SUCCESSFULL, Choice.OK, IconType.INFORMATION);
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to save in CSV format.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Handles Closing event, to show exit message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Every close, including the Exit button, asks for confirmation. Answering No
                // cancels the close and leaves any running operation going.
                if (DialogResult.No == Util.ShowAlert(ConfigurationManager.Title,
                         Messages.CLOSE_CONFIRM, Choice.YESNO))
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to save in CSV format.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }

        /// <summary>
        /// Implements buy online process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripBtn_Buy_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the named browser with the purchase address from the configuration. A
                // failure to launch is only logged.
                Process.Start("IExplore", ConfigurationManager.BuyOnlineSite);
            }
            catch (Exception objEx)
            {
                m_objLogFile.Error("Failed to open IE window.");
                m_objLogFile.Error("Reason: " + objEx.Message);
                m_objLogFile.Error("StackTrace: " + objEx.StackTrace);
            }
        }
    }
}
