using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using TORTEZA.PrinoVex.Recovery.OSTFinder.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace OSTFinder.Tests
{
    /// <summary>
    /// Runs the main window on one thread for all tests, as Mono's Windows Forms post the background
    /// workers' results to the first thread that used them. While a test runs that thread is a foreground
    /// thread, as the program's Main thread is. Reads the window's parts by their names.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> s_objWork = new BlockingCollection<Action>();

        static Ui()
        {
            Thread objThread = new Thread(delegate ()
            {
                foreach (Action objWork in s_objWork.GetConsumingEnumerable())
                {
                    Thread.CurrentThread.IsBackground = false;
                    objWork();
                    // Between tests the thread lets the test run end.
                    Thread.CurrentThread.IsBackground = true;
                }
            });
            objThread.IsBackground = true;
            objThread.SetApartmentState(ApartmentState.STA);
            objThread.Start();
        }

        public static void Run(Action<FrmMain> p_objBody)
        {
            Exception objError = null;
            ManualResetEvent objDone = new ManualResetEvent(false);
            s_objWork.Add(delegate ()
            {
                try
                {
                    using (FrmMain objMain = new FrmMain())
                    {
                        objMain.Show();
                        p_objBody(objMain);
                    }
                }
                catch (Exception objEx)
                {
                    objError = objEx;
                }
                objDone.Set();
            });
            if (!objDone.WaitOne(TimeSpan.FromMinutes(2)))
            {
                throw new TimeoutException("The window did not finish within two minutes.");
            }
            if (objError != null)
            {
                ExceptionDispatchInfo.Capture(objError).Throw();
            }
        }

        /// <summary>A member of the window (or of another object) by its name.</summary>
        public static T Get<T>(object p_objOwner, string p_strName)
        {
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }

        public static void Click(FrmMain p_objMain, string p_strButton)
        {
            Get<ToolStripButton>(p_objMain, p_strButton).PerformClick();
        }

        /// <summary>Runs the window's events until the condition holds.</summary>
        public static void WaitFor(Func<bool> p_objCondition)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(30);
            while (!p_objCondition())
            {
                if (DateTime.Now > dtEnd)
                {
                    throw new TimeoutException("The window did not reach the expected state.");
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A node of the host tree by its host name; "" stands for the root.</summary>
        public static TreeNode Host(FrmMain p_objMain, string p_strHost)
        {
            TreeNode objRoot = Get<TreeView>(p_objMain, "treeView_HostNames").Nodes[0];
            return p_strHost == "" ? objRoot : objRoot.Nodes[p_strHost];
        }

        /// <summary>The grid's rows, each as machine|file|location|size.</summary>
        public static List<string> Rows(FrmMain p_objMain)
        {
            List<string> lstRows = new List<string>();
            foreach (DataGridViewRow objRow in Get<DataGridView>(p_objMain, "dataGridView_FileResult").Rows)
            {
                lstRows.Add(objRow.Cells[1].Value + "|" + objRow.Cells[2].Value + "|" + objRow.Cells[3].Value + "|" + objRow.Cells[4].Value);
            }
            lstRows.Sort();
            return lstRows;
        }

        /// <summary>Runs a search of the checked hosts with the given Find input and waits for its end.</summary>
        public static Dialogs Search(FrmMain p_objMain, string p_strUserName, string p_strPassword, string p_strDrive)
        {
            Dialogs objDialogs = new Dialogs(Dialogs.Find(p_strUserName, p_strPassword, p_strDrive), Dialogs.Press("OK"));
            using (objDialogs)
            {
                Click(p_objMain, "toolStripBtn_Find");
                WaitFor(() => objDialogs.Answered);
            }
            return objDialogs;
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives, one answer each in turn, and keeps what each one said.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> m_objAnswers;
        private readonly List<Form> m_lstSeen = new List<Form>();
        private readonly System.Windows.Forms.Timer m_objTimer = new System.Windows.Forms.Timer();
        private int m_intAnswered;

        /// <summary>The message of each alert, or the title of another window, in turn.</summary>
        public readonly List<string> Said = new List<string>();

        public Dialogs(params Action<Form>[] p_arrAnswers)
        {
            m_objAnswers = new Queue<Action<Form>>(p_arrAnswers);
            m_objTimer.Interval = 50;
            m_objTimer.Tick += delegate
            {
                foreach (Form objForm in new ArrayList(Application.OpenForms))
                {
                    if (objForm.Modal && !m_lstSeen.Contains(objForm) && m_objAnswers.Count > 0)
                    {
                        m_lstSeen.Add(objForm);
                        FieldInfo objText = objForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Said.Add(objText != null ? (string)objText.GetValue(objForm) : objForm.Text);
                        Action<Form> objAnswer = m_objAnswers.Dequeue();
                        // Answered after the tick, so that a window opened by the answer gets its own tick.
                        objForm.BeginInvoke((MethodInvoker)delegate { objAnswer(objForm); m_intAnswered++; });
                    }
                }
            };
            m_objTimer.Start();
        }

        /// <summary>True once every answer was given.</summary>
        public bool Answered
        {
            get { return m_objAnswers.Count == 0 && m_intAnswered == m_lstSeen.Count; }
        }

        public void Dispose()
        {
            m_objTimer.Dispose();
        }

        public static Action<Form> Press(string p_strButton)
        {
            return delegate (Form objForm) { Find<Button>(objForm, objButton => objButton.Text == p_strButton).PerformClick(); };
        }

        /// <summary>Fills the Find dialog (drive null for all drives) and presses OK.</summary>
        public static Action<Form> Find(string p_strUserName, string p_strPassword, string p_strDrive)
        {
            return delegate (Form objForm)
            {
                objForm.Controls.Find("textBox_UserName", true)[0].Text = p_strUserName;
                objForm.Controls.Find("textBox_Password", true)[0].Text = p_strPassword;
                ((ComboBox)objForm.Controls.Find("comboBox_Drive", true)[0]).SelectedItem = p_strDrive ?? "All Drives";
                Press("&OK")(objForm);
            };
        }

        /// <summary>Types the path as the file name of a Save As dialog and presses Save.</summary>
        public static Action<Form> SaveAs(string p_strPath)
        {
            return delegate (Form objForm)
            {
                Find<ComboBox>(objForm, objBox => objBox.DropDownStyle == ComboBoxStyle.DropDown && objBox.GetType() == typeof(ComboBox)).Text = p_strPath;
                Press("Save")(objForm);
            };
        }

        private static T Find<T>(Control p_objParent, Func<T, bool> p_objMatch) where T : Control
        {
            foreach (Control objChild in p_objParent.Controls)
            {
                T objFound = objChild as T;
                if (objFound == null || !p_objMatch(objFound))
                {
                    objFound = Find(objChild, p_objMatch);
                }
                if (objFound != null)
                {
                    return objFound;
                }
            }
            return null;
        }
    }
}
