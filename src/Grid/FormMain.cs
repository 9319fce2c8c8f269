/*
 * Windows Forms window that connects to a SQL Server instance, lists its databases and the tables
 * of the chosen database, and shows text that Builder produces from one table's column metadata:
 * class source or one of three stored-procedure scripts, picked by radio buttons. Connecting runs
 * on a background thread, and the link button's caption doubles as the connection state. After
 * that first step, every query builds a fresh connection from clink, which reads the current
 * inputs and the selected database each time. Filter boxes narrow both lists against cached name
 * lists, and Alt shortcuts route to the same handlers as the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Grid
{
    public class FormMain : Form
    {
        /// <summary>
        /// Created and opened by SetProgress on the connect thread, then read by GetAllDataBase on
        /// the UI thread, which closes it on success and on failure.
        /// </summary>
        public SqlConnection publicSC = null;

        /// <summary>
        /// Snapshot of clink taken on the UI thread by StringReload, so the connect thread builds
        /// its connection without reading control properties itself.
        /// </summary>
        public string publicLink;

        /// <summary>
        /// Replaced on every connect click; a disconnect click hands the stored one to StopLink.
        /// </summary>
        private Thread progressThread;

        /// <summary>
        /// Every database name from the last GetAllDataBase; the database filter searches this
        /// cache rather than the list box, so clearing the filter brings back the full list.
        /// </summary>
        private List<string> listDatabase = new List<string>();

        /// <summary>
        /// Every table name from the last GetAllTable; the filter, uiButton_files and buttonMerge
        /// all walk this cache, so file output covers the whole database and not only the filtered
        /// rows.
        /// </summary>
        private List<string> listTable = new List<string>();

        private IContainer components = null;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Label uiLabel1;

        private System.Windows.Forms.TextBox tb_adress;

        private System.Windows.Forms.Panel flowLayoutPanel1;

        private System.Windows.Forms.Panel panel3;

        private System.Windows.Forms.Label uiLabel3;

        private System.Windows.Forms.TextBox tb_account;

        private System.Windows.Forms.Panel panel4;

        private System.Windows.Forms.Label uiLabel4;

        private System.Windows.Forms.TextBox tb_password;

        private System.Windows.Forms.Panel panel5;

        private System.Windows.Forms.Button uiButton_link;

        private System.Windows.Forms.CheckBox uiCheckBox_windows;

        private System.Windows.Forms.TextBox uiTextBox_d;

        private System.Windows.Forms.RichTextBox uiRichTextBox_code;

        private System.Windows.Forms.TextBox uiTextBox_t;

        private System.Windows.Forms.Panel uiPanel_d;

        private System.Windows.Forms.ListBox uiListBox_d;

        private System.Windows.Forms.Panel uiPanel_t;

        private System.Windows.Forms.ListBox uiListBox_t;

        private System.Windows.Forms.Panel uiPanel_base;

        private System.Windows.Forms.Panel panel2;

        private System.Windows.Forms.Panel panel6;

        private System.Windows.Forms.Button uiButton_files;

        private System.Windows.Forms.Label uiLabel2;

        private System.Windows.Forms.TextBox tb_namespace;

        private System.Windows.Forms.CheckBox checkBoxNotes;

        private System.Windows.Forms.Button buttonMerge;

        private System.Windows.Forms.Label label_t;

        private System.Windows.Forms.Label label_d;

        private System.Windows.Forms.RadioButton rbGet;

        private System.Windows.Forms.RadioButton rbUpdate;

        private System.Windows.Forms.RadioButton rbDelete;

        private System.Windows.Forms.RadioButton rbClass;

        private System.Windows.Forms.Button buttonUpgrade;

        /// <summary>
        /// The designer's initial caption for uiButton_link equals this string, which is what makes
        /// the first click take the connect path.
        /// </summary>
        private string connectText = "连接数据库(Alt+X)";

        private string connectingText = "正在连接...(Alt+X)";

        private string disconnectText = "断开数据库(Alt+X)";

        /// <summary>
        /// Parameterless shape used to Invoke StringReload and UIReload on the UI thread from the
        /// connect thread.
        /// </summary>
        private delegate void ReloadString();

        /// <summary>
        /// Matches GetAllDataBase's signature so it can be invoked on the UI thread; SetProgress
        /// ignores the returned list.
        /// </summary>
        private delegate ArrayList ShowProgressDelegate();

        /// <summary>
        /// Replaces the designer's placeholder texts, and overrides its border style with a sizable
        /// one. The radio handlers are attached only after rbClass is checked, so that check does
        /// not run RunClass; it disables rbClass by hand to match what RbClass_CheckedChanged would
        /// do.
        /// </summary>
        public FormMain()
        {
            this.InitializeComponent();
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            this.Text = "NetAutoCode（自动生成C#实体类和SQL Server的增删改查的存储过程）";
            this.uiRichTextBox_code.Text = "";
            this.tb_namespace.Text = "";
            base.FormBorderStyle = FormBorderStyle.Sizable;
            this.uiCheckBox_windows.Checked = true;
            base.KeyPreview = true;
            this.uiTextBox_d.Text = "";
            this.uiTextBox_t.Text = "";
            this.tb_adress.Text = ".";
            this.tb_account.Text = "sa";
            this.tb_password.Text = "123456";
            this.checkBoxNotes.Checked = true;
            this.uiTextBox_t.KeyDown += this.UiTextBox_t_KeyDown;
            this.uiTextBox_d.KeyDown += this.UiTextBox_d_KeyDown;
            this.uiListBox_t.TabStop = false;
            this.uiListBox_d.TabStop = false;
            this.rbClass.Checked = true;
            this.rbClass.Enabled = !this.rbClass.Checked;
            this.rbGet.CheckedChanged += this.RbGet_CheckedChanged;
            this.rbUpdate.CheckedChanged += this.RbUpdate_CheckedChanged;
            this.rbDelete.CheckedChanged += this.RbDelete_CheckedChanged;
            this.rbClass.CheckedChanged += this.RbClass_CheckedChanged;
        }

        /// <summary>
        /// Does nothing while no table is selected; otherwise loads the table's column rows through
        /// GetTable and shows the text Builder returns for them, using the trimmed namespace box
        /// and the notes checkbox.
        /// </summary>
        private void RunClass()
        {
            if (this.uiListBox_t.SelectedIndex != -1)
            {
                this.uiRichTextBox_code.Text = "";
                string tableName = this.uiListBox_t.SelectedItem.ToString();
                DataTable table = this.GetTable(tableName, "");
                this.uiRichTextBox_code.Text = Builder.BuilderSource(table, tableName, this.tb_namespace.Text.Trim(), this.checkBoxNotes.Checked);
            }
        }

        /// <summary>
        /// The checked radio button is disabled so clicking it again does nothing. When another one
        /// is checked, this one fires with Checked false and is enabled again.
        /// </summary>
        private void RbClass_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbClass.Checked)
            {
                this.RunClass();
            }
            this.rbClass.Enabled = !this.rbClass.Checked;
        }

        /// <summary>
        /// Same flow as RunClass, but Builder gets no namespace for this script.
        /// </summary>
        private void RunDelete()
        {
            if (this.uiListBox_t.SelectedIndex != -1)
            {
                this.uiRichTextBox_code.Text = "";
                string tableName = this.uiListBox_t.SelectedItem.ToString();
                DataTable table = this.GetTable(tableName, "");
                this.uiRichTextBox_code.Text = Builder.BuilderDelete(table, tableName, this.checkBoxNotes.Checked);
            }
        }

        /// <summary>
        /// Same enable/disable pattern as RbClass_CheckedChanged.
        /// </summary>
        private void RbDelete_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbDelete.Checked)
            {
                this.RunDelete();
            }
            this.rbDelete.Enabled = !this.rbDelete.Checked;
        }

        /// <summary>
        /// Same flow as RunDelete with the update builder.
        /// </summary>
        private void RunUpdate()
        {
            if (this.uiListBox_t.SelectedIndex != -1)
            {
                this.uiRichTextBox_code.Text = "";
                string tableName = this.uiListBox_t.SelectedItem.ToString();
                DataTable table = this.GetTable(tableName, "");
                this.uiRichTextBox_code.Text = Builder.BuilderUpdate(table, tableName, this.checkBoxNotes.Checked);
            }
        }

        /// <summary>
        /// Same enable/disable pattern as RbClass_CheckedChanged.
        /// </summary>
        private void RbUpdate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbUpdate.Checked)
            {
                this.RunUpdate();
            }
            this.rbUpdate.Enabled = !this.rbUpdate.Checked;
        }

        /// <summary>
        /// Same flow as RunDelete with the get builder.
        /// </summary>
        private void RunGet()
        {
            if (this.uiListBox_t.SelectedIndex != -1)
            {
                this.uiRichTextBox_code.Text = "";
                string tableName = this.uiListBox_t.SelectedItem.ToString();
                DataTable table = this.GetTable(tableName, "");
                this.uiRichTextBox_code.Text = Builder.BuilderGet(table, tableName, this.checkBoxNotes.Checked);
            }
        }

        /// <summary>
        /// Same enable/disable pattern as RbClass_CheckedChanged.
        /// </summary>
        private void RbGet_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbGet.Checked)
            {
                this.RunGet();
            }
            this.rbGet.Enabled = !this.rbGet.Checked;
        }

        /// <summary>
        /// Lets the filter box drive the database list, so the user can type and navigate without
        /// leaving the box. Down and Up wrap around: with 3 items, Down from index 2 goes to 0, and
        /// Up from index 0 or from no selection (-1) goes to 2. Each change raises
        /// uiListBox_d_SelectedIndexChanged, which reloads the tables.
        /// </summary>
        private void UiTextBox_d_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiListBox_d.Items.Count > 0)
            {
                if (e.KeyData == Keys.Down)
                {
                    if (this.uiListBox_d.SelectedIndex >= this.uiListBox_d.Items.Count - 1)
                    {
                        this.uiListBox_d.SelectedIndex = 0;
                    }
                    else
                    {
                        this.uiListBox_d.SelectedIndex++;
                    }
                }
                else if (e.KeyData == Keys.Up)
                {
                    if (this.uiListBox_d.SelectedIndex <= 0)
                    {
                        this.uiListBox_d.SelectedIndex = this.uiListBox_d.Items.Count - 1;
                    }
                    else
                    {
                        this.uiListBox_d.SelectedIndex--;
                    }
                }
                else if (e.KeyData == Keys.Home)
                {
                    this.uiListBox_d.SelectedIndex = 0;
                }
                else if (e.KeyData == Keys.End)
                {
                    this.uiListBox_d.SelectedIndex = this.uiListBox_d.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Same navigation for the table list; each selection change regenerates the output for the
        /// checked mode.
        /// </summary>
        private void UiTextBox_t_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.uiListBox_t.Items.Count > 0)
            {
                if (e.KeyData == Keys.Down)
                {
                    if (this.uiListBox_t.SelectedIndex >= this.uiListBox_t.Items.Count - 1)
                    {
                        this.uiListBox_t.SelectedIndex = 0;
                    }
                    else
                    {
                        this.uiListBox_t.SelectedIndex++;
                    }
                }
                else if (e.KeyData == Keys.Up)
                {
                    if (this.uiListBox_t.SelectedIndex <= 0)
                    {
                        this.uiListBox_t.SelectedIndex = this.uiListBox_t.Items.Count - 1;
                    }
                    else
                    {
                        this.uiListBox_t.SelectedIndex--;
                    }
                }
                else if (e.KeyData == Keys.Home)
                {
                    this.uiListBox_t.SelectedIndex = 0;
                }
                else if (e.KeyData == Keys.End)
                {
                    this.uiListBox_t.SelectedIndex = this.uiListBox_t.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Binding null unbinds the list, which callers need before Items.Clear or Items.Add,
        /// because a list box with a DataSource cannot have its Items changed. The label shows the
        /// count followed by its Tag, e.g. 5 names give "5" plus the Tag.
        /// </summary>
        private void ReloadDB(ArrayList list)
        {
            this.uiListBox_d.DataSource = list;
            if (list == null)
            {
                this.label_d.Text = "0" + this.label_d.Tag.ToString();
            }
            else
            {
                this.label_d.Text = list.Count.ToString() + this.label_d.Tag.ToString();
            }
        }

        /// <summary>
        /// Same binding and label rule as ReloadDB, for the table list and label_t.
        /// </summary>
        private void ReloadTA(ArrayList list)
        {
            this.uiListBox_t.DataSource = list;
            if (list == null)
            {
                this.label_t.Text = "0" + this.label_t.Tag.ToString();
            }
            else
            {
                this.label_t.Text = list.Count.ToString() + this.label_t.Tag.ToString();
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from SetProgress, after publicSC has been opened
        /// there. Returns the names it read, or an empty list when the query throws.
        /// </summary>
        private ArrayList GetAllDataBase()
        {
            // Puts focus in the database filter box so the arrow-key navigation works straight
            // away.
            this.uiTextBox_d.Focus();
            ArrayList arrayList = new ArrayList();
            try
            {
                DataTable dataTable = new DataTable();
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("select name from master..sysdatabases", this.publicSC);
                sqlDataAdapter.Fill(dataTable);
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    arrayList.Add(dataRow["name"]);
                }
                // The cache is refilled only after the whole query succeeded, so a failure leaves
                // the previous names in place.
                this.listDatabase.Clear();
                foreach (object current in arrayList)
                {
                    this.listDatabase.Add(current.ToString());
                }
                // This connection serves only this query; table and column queries later open
                // their own from clink.
                this.publicSC.Close();
                this.ReloadDB(arrayList);
            }
            catch (Exception ex)
            {
                this.publicSC.Close();
                MessageBox.Show(ex.Message);
            }
            // This runs even when the query above failed. The button then still switches to
            // disconnectText, and the next click takes the disconnect path, which re-enables the
            // inputs.
            this.SetOnly(true);
            this.uiButton_link.Text = this.disconnectText;
            return arrayList;
        }

        /// <summary>
        /// true makes the connection inputs read-only and drops them from the tab order; false
        /// restores both. The connect click, GetAllDataBase, UIReload and the disconnect path all
        /// switch it.
        /// </summary>
        private void SetOnly(bool only)
        {
            if (only)
            {
                this.tb_adress.ReadOnly = true;
                this.tb_adress.TabStop = false;
                this.tb_account.ReadOnly = true;
                this.tb_account.TabStop = false;
                this.tb_password.ReadOnly = true;
                this.tb_password.TabStop = false;
                this.uiCheckBox_windows.Enabled = false;
            }
            else
            {
                this.tb_adress.ReadOnly = false;
                this.tb_adress.TabStop = true;
                this.tb_account.ReadOnly = false;
                this.tb_account.TabStop = true;
                this.tb_password.ReadOnly = false;
                this.tb_password.TabStop = true;
                this.uiCheckBox_windows.Enabled = true;
            }
        }

        /// <summary>
        /// Built fresh on each read from the address, account, password, the Windows checkbox and
        /// the selected database. For example, address ".", Windows login checked and "master"
        /// selected give "Data Source=.;Integrated Security=SSPI;Initial Catalog=master;Connection
        /// Timeout = 2". With nothing selected, the catalog part is left out.
        /// </summary>
        public string clink
        {
            get
            {
                // A 2-second timeout bounds how long Open blocks the connect thread on an
                // unreachable server.
                string timeout = ";Connection Timeout = 2";
                string result;
                if (this.uiCheckBox_windows.Checked)
                {
                    if (this.uiListBox_d.Items.Count > 0 && this.uiListBox_d.SelectedIndex != -1)
                    {
                        result = "Data Source=" + this.tb_adress.Text + ";Integrated Security=SSPI;Initial Catalog=" + this.uiListBox_d.SelectedItem?.ToString() + timeout;
                    }
                    else
                    {
                        result = "Data Source=" + this.tb_adress.Text + ";Integrated Security=SSPI;" + timeout;
                    }
                }
                else
                {
                    if (this.uiListBox_d.Items.Count > 0 && this.uiListBox_d.SelectedIndex != -1)
                    {
                        result = "server=" + this.tb_adress.Text + ";uid=" + this.tb_account.Text + ";password=" + this.tb_password.Text + ";database=" + this.uiListBox_d.SelectedItem?.ToString() + timeout;
                    }
                    else
                    {
                        result = "server=" + this.tb_adress.Text + ";uid=" + this.tb_account.Text + ";password=" + this.tb_password.Text + timeout;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Body of the connect thread. StringReload must run first, because it fills publicLink,
        /// which the connection below is built from.
        /// </summary>
        private void SetProgress()
        {
            base.Invoke(new ReloadString(this.StringReload));
            this.publicSC = new SqlConnection(this.publicLink);
            try
            {
                // Open blocks here, off the UI thread, for up to the connection timeout.
                this.publicSC.Open();
                base.Invoke(new ShowProgressDelegate(this.GetAllDataBase));
            }
            catch (Exception ex)
            {
                // A disconnect click resets the button text to connectText before the connect thread
                // is aborted. So a failure from an attempt the user already abandoned is not shown;
                // only a failure while still connecting (connectingText) gets a message box.
                if (this.uiButton_link.Text != this.connectText)
                {
                    MessageBox.Show(ex.Message, "失败");
                }
                // Returns the inputs and the caption to the idle state so the user can change
                // settings and try again.
                base.Invoke(new ReloadString(this.UIReload));
            }
        }

        /// <summary>
        /// Runs on the UI thread. The caption change makes a further click of the link button take
        /// the disconnect path while the connection is still opening.
        /// </summary>
        public void StringReload()
        {
            this.uiButton_link.Text = this.connectingText;
            this.publicLink = this.clink;
        }

        /// <summary>
        /// Runs on the helper thread started by the disconnect click. The parameter is typed object
        /// to fit ParameterizedThreadStart.
        /// </summary>
        public void StopLink(object thread)
        {
            ((Thread)thread).Abort();
        }

        /// <summary>
        /// Runs on the UI thread after a failed connect, undoing what the connect click and
        /// StringReload changed.
        /// </summary>
        public void UIReload()
        {
            this.SetOnly(false);
            this.uiButton_link.Text = this.connectText;
        }

        private void uiButton_link_Click(object sender, EventArgs e)
        {
            // The button text is the connection state. connectText means idle, so this click
            // connects. connectingText or disconnectText means this click tears everything down.
            if (this.uiButton_link.Text != this.connectText)
            {
                this.SetOnly(false);
                this.uiButton_link.Text = this.connectText;
                // StopLink runs on its own background thread so the click handler returns without
                // waiting for the connect thread. It is handed this click's connect thread, so a
                // connect click that comes before it runs keeps its own thread.
                new Thread(new ParameterizedThreadStart(this.StopLink))
                {
                    IsBackground = true
                }.Start(this.progressThread);
                this.uiButton_link.Text = this.connectText;
                // Each list is unbound before its Items are cleared, and the count labels drop
                // back to zero.
                this.ReloadDB(null);
                this.uiListBox_d.Items.Clear();
                this.ReloadTA(null);
                this.uiListBox_t.Items.Clear();
                this.uiRichTextBox_code.Text = "";
            }
            else
            {
                // The inputs are read-only from here on, so the values StringReload later reads
                // into publicLink are the ones shown at the click.
                this.SetOnly(true);
                try
                {
                    // A new thread is made for each connect click and overwrites the field, so a
                    // later disconnect aborts the most recent attempt.
                    this.progressThread = new Thread(new ThreadStart(this.SetProgress));
                    this.progressThread.IsBackground = true;
                    this.progressThread.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "失败");
                }
            }
        }

        /// <summary>
        /// Opens its own connection from clink, which by now names the selected database, and reads
        /// table names from the ADO.NET "Tables" schema collection. It refreshes listTable as a
        /// side effect. Exceptions go to the caller, uiListBox_d_SelectedIndexChanged.
        /// </summary>
        private ArrayList GetAllTable()
        {
            ArrayList arrayList = new ArrayList();
            SqlConnection sqlConnection = new SqlConnection(this.clink);
            sqlConnection.Open();
            foreach (DataRow dataRow in sqlConnection.GetSchema("Tables").Rows)
            {
                arrayList.Add(dataRow["TABLE_NAME"]);
            }
            this.listTable.Clear();
            foreach (object current in arrayList)
            {
                this.listTable.Add(current.ToString());
            }
            sqlConnection.Close();
            return arrayList;
        }

        /// <summary>
        /// Returns one row per column of the named user table, in column order: type, name, column
        /// and table descriptions, precision, scale, a 0/1 primary-key flag, byte length, a 0/1
        /// nullable flag, ordinal and default text. The result columns carry the aliases written in
        /// the query. A name that matches no user table (xtype 'U') yields a table with zero rows.
        /// </summary>
        public DataTable GetTable(string tablename, string modifier)
        {
            SqlConnection connection = new SqlConnection(this.clink);
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("SELECT\r\n数据类型 = b.name,\r\n字段名 = a.name,\r\n字段注释 = isnull(g.[value],''),\r\n表注释 = f.value,\r\n长度 = COLUMNPROPERTY(a.id,a.name,'PRECISION'),\r\n小数位数 = isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0),\r\n表名 = d.name,\r\n是否主键 = case when exists(SELECT 1 FROM sysobjects where xtype='PK' and parent_obj=a.id and name in (SELECT name FROM sysindexes WHERE indid in( SELECT indid FROM sysindexkeys WHERE id = a.id AND colid=a.colid))) then 1 else 0 end,\r\n占用字节数 = a.length,\r\n允许空 = case when a.isnullable=1 then 1 else 0 end,\r\n字段序号 = a.colorder,\r\n默认值 = isnull(e.text,'')\r\nFROM \r\n    syscolumns a\r\nleft join \r\n    systypes b \r\non \r\n    a.xusertype=b.xusertype\r\ninner join \r\n    sysobjects d \r\non \r\n    a.id=d.id  and d.xtype='U' and  d.name<>'dtproperties'\r\nleft join \r\n    syscomments e \r\non \r\n    a.cdefault=e.id\r\nleft join \r\nsys.extended_properties   g \r\non \r\n    a.id=G.major_id and a.colid=g.minor_id  \r\nleft join\r\nsys.extended_properties f\r\non\r\n    d.id=f.major_id and f.minor_id=0\r\nwhere \r\n    d.name=@tablename\r\norder by \r\n    a.id,a.colorder", connection);
            // The name is sent as a parameter; a null name becomes DBNull, which matches no row.
            sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@tablename", (object)tablename ?? DBNull.Value);
            DataSet dataSet = new DataSet();
            sqlDataAdapter.Fill(dataSet, "TableName");
            DataTable result = dataSet.Tables[0];
            connection.Close();
            return result;
        }

        /// <summary>
        /// KeyPreview lets the form see Alt shortcuts before the focused control does. Setting a
        /// radio button's Checked raises its CheckedChanged handler, which regenerates the output,
        /// and Alt+X follows the same connect/disconnect path as a click.
        /// </summary>
        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        this.uiCheckBox_windows.Checked = !this.uiCheckBox_windows.Checked;
                        return;

                    case Keys.D:
                        this.rbDelete.Checked = true;
                        return;

                    case Keys.F:
                        this.rbClass.Checked = true;
                        return;

                    case Keys.G:
                        this.checkBoxNotes.Checked = !this.checkBoxNotes.Checked;
                        return;

                    case Keys.Q:
                        this.rbUpdate.Checked = true;
                        return;

                    case Keys.S:
                        this.rbGet.Checked = true;
                        return;

                    case Keys.U:
                        this.buttonUpgrade_Click(this, e);
                        return;

                    case Keys.V:
                        this.uiButton_files_Click(this, e);
                        return;

                    case Keys.X:
                        this.uiButton_link_Click(this, e);
                        return;

                    case Keys.Z:
                        this.buttonMerge_Click(this, e);
                        return;

                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Skips -1, which occurs whenever the list is cleared or unbound. Otherwise it loads the
        /// newly chosen database's tables and shows any failure in a message box instead of
        /// throwing.
        /// </summary>
        private void uiListBox_d_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiListBox_d.SelectedIndex != -1)
            {
                try
                {
                    this.ReloadTA(this.GetAllTable());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "失败");
                }
            }
        }

        /// <summary>
        /// Regenerates the output in whichever mode is checked; each Run method ignores a missing
        /// selection.
        /// </summary>
        private void uiListBox_t_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.rbClass.Checked)
            {
                this.RunClass();
            }
            else if (this.rbGet.Checked)
            {
                this.RunGet();
            }
            else if (this.rbUpdate.Checked)
            {
                this.RunUpdate();
            }
            else if (this.rbDelete.Checked)
            {
                this.RunDelete();
            }
        }

        /// <summary>
        /// Case-insensitive substring filter: both sides are upper-cased, so "ma" keeps "master".
        /// An empty box keeps every cached name, since any string contains "". The list is unbound
        /// first so Items can be rebuilt.
        /// </summary>
        private void uiTextBox_d_TextChanged(object sender, EventArgs e)
        {
            this.ReloadDB(null);
            this.uiListBox_d.Items.Clear();
            foreach (string current in this.listDatabase.FindAll(p => p.ToUpper().Contains(this.uiTextBox_d.Text.ToUpper())))
            {
                this.uiListBox_d.Items.Add(current);
            }
        }

        /// <summary>
        /// Same filter over listTable for the table list.
        /// </summary>
        private void uiTextBox_t_TextChanged(object sender, EventArgs e)
        {
            this.ReloadTA(null);
            this.uiListBox_t.Items.Clear();
            foreach (string current in this.listTable.FindAll(p => p.ToUpper().Contains(this.uiTextBox_t.Text.ToUpper())))
            {
                this.uiListBox_t.Items.Add(current);
            }
        }

        /// <summary>
        /// Writes one UTF-8 .cs file per cached table, overwriting any existing one, into Model
        /// under the startup folder and then a subfolder named after the selected database. With no
        /// database selected, ?. yields null, which concatenates as empty, so files go into Model
        /// itself. A failure stops the loop, and files already written stay.
        /// </summary>
        private void uiButton_files_Click(object sender, EventArgs e)
        {
            string folder = Application.StartupPath + "/Model";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            if (this.uiListBox_t.Items.Count == 0)
            {
                MessageBox.Show("当前没有表的实体类可以生成");
            }
            else
            {
                this.uiButton_files.Text = "正在生成...";
                Thread.Sleep(100);
                folder = folder + "/" + this.uiListBox_d.SelectedItem?.ToString();
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                try
                {
                    foreach (string current in this.listTable)
                    {
                        string source = Builder.BuilderSource(this.GetTable(current, ""), current, this.tb_namespace.Text.Trim(), this.checkBoxNotes.Checked);
                        StreamWriter streamWriter = new StreamWriter(folder + "/" + current + ".cs", false, Encoding.UTF8);
                        streamWriter.Write(source);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "失败");
                }
                // Restores the caption from Tag, which differs from the designer's initial Text,
                // so the caption changes after the first run.
                this.uiButton_files.Text = this.uiButton_files.Tag.ToString();
                if (MessageBox.Show("是否打开文件夹", "文件生成完成", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Passing a folder path to Process.Start opens it through the shell.
                    Process.Start(folder);
                }
            }
        }

        /// <summary>
        /// Returns focus to the filter box so its KeyDown navigation keeps working after a mouse
        /// click.
        /// </summary>
        private void uiListBox_d_Click(object sender, EventArgs e)
        {
            this.uiTextBox_d.Focus();
        }

        /// <summary>
        /// Same focus return for the table list.
        /// </summary>
        private void uiListBox_t_Click(object sender, EventArgs e)
        {
            this.uiTextBox_t.Focus();
        }

        /// <summary>
        /// Builds one text from every cached table. Each Builder call gets an empty namespace, and
        /// a non-empty namespace box wraps the whole output in a single using line and namespace
        /// block. Unlike RunClass, the box text is used untrimmed here.
        /// </summary>
        private void buttonMerge_Click(object sender, EventArgs e)
        {
            if (this.uiListBox_t.Items.Count == 0)
            {
                MessageBox.Show("当前没有表的实体类可以生成");
            }
            else
            {
                this.buttonMerge.Text = "正在生成...";
                this.uiRichTextBox_code.Text = "";
                Thread.Sleep(100);
                StringBuilder stringBuilder = new StringBuilder();
                bool hasNamespace = this.tb_namespace.Text != "";
                string nameSpace = this.tb_namespace.Text;
                if (hasNamespace)
                {
                    if (nameSpace == "")
                    {
                        nameSpace = "Models";
                    }
                    stringBuilder.AppendLine("using System;");
                    stringBuilder.AppendLine();
                    stringBuilder.AppendLine("namespace " + nameSpace);
                    stringBuilder.AppendLine("{");
                }
                foreach (string current in this.listTable)
                {
                    DataTable dataTable = this.GetTable(current, "");
                    stringBuilder.AppendLine(Builder.BuilderSource(dataTable, current, "", this.checkBoxNotes.Checked));
                }
                if (hasNamespace)
                {
                    stringBuilder.AppendLine("}");
                }
                this.uiRichTextBox_code.Text = stringBuilder.ToString();
                this.buttonMerge.Text = this.buttonMerge.Tag.ToString();
            }
        }

        /// <summary>
        /// Hands a fixed web address to the shell, which opens it in the default handler.
        /// </summary>
        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            Process.Start("https://code.example/tools/NetAutoCode");
        }

        /// <summary>
        /// Standard designer disposal; the field components is not assigned anywhere in this class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the connection strip is docked at the top, and below it sit the
        /// database list, the table list and a code pane with an options strip at the bottom. The
        /// constructor overwrites the placeholder Texts set here. The Tags on the two count labels
        /// and the two generate buttons hold the suffixes and captions the code reads later.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiLabel1 = new System.Windows.Forms.Label();
            this.tb_adress = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.uiLabel3 = new System.Windows.Forms.Label();
            this.tb_account = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.uiLabel4 = new System.Windows.Forms.Label();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.checkBoxNotes = new System.Windows.Forms.CheckBox();
            this.uiCheckBox_windows = new System.Windows.Forms.CheckBox();
            this.uiButton_link = new System.Windows.Forms.Button();
            this.uiTextBox_d = new System.Windows.Forms.TextBox();
            this.uiRichTextBox_code = new System.Windows.Forms.RichTextBox();
            this.uiTextBox_t = new System.Windows.Forms.TextBox();
            this.uiPanel_d = new System.Windows.Forms.Panel();
            this.uiListBox_d = new System.Windows.Forms.ListBox();
            this.uiPanel_t = new System.Windows.Forms.Panel();
            this.uiListBox_t = new System.Windows.Forms.ListBox();
            this.uiPanel_base = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label_t = new System.Windows.Forms.Label();
            this.label_d = new System.Windows.Forms.Label();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.uiLabel2 = new System.Windows.Forms.Label();
            this.tb_namespace = new System.Windows.Forms.TextBox();
            this.uiButton_files = new System.Windows.Forms.Button();
            this.rbGet = new System.Windows.Forms.RadioButton();
            this.rbUpdate = new System.Windows.Forms.RadioButton();
            this.rbDelete = new System.Windows.Forms.RadioButton();
            this.rbClass = new System.Windows.Forms.RadioButton();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.uiPanel_d.SuspendLayout();
            this.uiPanel_t.SuspendLayout();
            this.uiPanel_base.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.uiLabel1);
            this.panel1.Controls.Add(this.tb_adress);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 63);
            this.panel1.TabIndex = 2;
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiLabel1.Location = new System.Drawing.Point(3, 1);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(144, 23);
            this.uiLabel1.TabIndex = 3;
            this.uiLabel1.Text = "服务器地址";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tb_adress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tb_adress.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.tb_adress.Location = new System.Drawing.Point(7, 29);
            this.tb_adress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tb_adress.MinimumSize = new System.Drawing.Size(4, 4);
            this.tb_adress.Name = "tb_adress";
            this.tb_adress.Size = new System.Drawing.Size(139, 29);
            this.tb_adress.TabIndex = 1;
            this.tb_adress.Text = "tb_adress";
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(800, 66);
            this.flowLayoutPanel1.TabIndex = 3;
            this.panel3.Controls.Add(this.uiLabel3);
            this.panel3.Controls.Add(this.tb_account);
            this.panel3.Location = new System.Drawing.Point(159, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(150, 63);
            this.panel3.TabIndex = 4;
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiLabel3.Location = new System.Drawing.Point(3, 1);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(100, 23);
            this.uiLabel3.TabIndex = 3;
            this.uiLabel3.Text = "账号";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tb_account.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tb_account.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.tb_account.Location = new System.Drawing.Point(7, 29);
            this.tb_account.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tb_account.MinimumSize = new System.Drawing.Size(4, 4);
            this.tb_account.Name = "tb_account";
            this.tb_account.Size = new System.Drawing.Size(140, 29);
            this.tb_account.TabIndex = 2;
            this.tb_account.Text = "tb_account";
            this.panel4.Controls.Add(this.uiLabel4);
            this.panel4.Controls.Add(this.tb_password);
            this.panel4.Location = new System.Drawing.Point(315, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(150, 63);
            this.panel4.TabIndex = 5;
            this.uiLabel4.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiLabel4.Location = new System.Drawing.Point(3, 1);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(100, 23);
            this.uiLabel4.TabIndex = 3;
            this.uiLabel4.Text = "密码";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tb_password.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tb_password.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.tb_password.Location = new System.Drawing.Point(7, 29);
            this.tb_password.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tb_password.MinimumSize = new System.Drawing.Size(4, 4);
            this.tb_password.Name = "tb_password";
            this.tb_password.Size = new System.Drawing.Size(140, 29);
            this.tb_password.TabIndex = 3;
            this.tb_password.Text = "tb_password";
            this.panel5.Controls.Add(this.uiCheckBox_windows);
            this.panel5.Controls.Add(this.buttonUpgrade);
            this.panel5.Controls.Add(this.uiButton_link);
            this.panel5.Location = new System.Drawing.Point(471, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(326, 63);
            this.panel5.TabIndex = 6;
            this.checkBoxNotes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkBoxNotes.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.checkBoxNotes.Location = new System.Drawing.Point(358, 11);
            this.checkBoxNotes.MinimumSize = new System.Drawing.Size(1, 1);
            this.checkBoxNotes.Name = "checkBoxNotes";
            this.checkBoxNotes.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.checkBoxNotes.Size = new System.Drawing.Size(210, 25);
            this.checkBoxNotes.TabIndex = 2;
            this.checkBoxNotes.TabStop = false;
            this.checkBoxNotes.Text = "显示实体类注释(Alt+G)";
            this.uiCheckBox_windows.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiCheckBox_windows.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiCheckBox_windows.Location = new System.Drawing.Point(3, 0);
            this.uiCheckBox_windows.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiCheckBox_windows.Name = "uiCheckBox_windows";
            this.uiCheckBox_windows.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.uiCheckBox_windows.Size = new System.Drawing.Size(238, 25);
            this.uiCheckBox_windows.TabIndex = 1;
            this.uiCheckBox_windows.TabStop = false;
            this.uiCheckBox_windows.Text = "Windows身份登录(Alt+C)";
            this.uiButton_link.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton_link.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.uiButton_link.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiButton_link.Location = new System.Drawing.Point(3, 29);
            this.uiButton_link.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton_link.Name = "uiButton_link";
            this.uiButton_link.Size = new System.Drawing.Size(159, 29);
            this.uiButton_link.TabIndex = 0;
            this.uiButton_link.TabStop = false;
            this.uiButton_link.Text = "连接数据库(Alt+X)";
            this.uiButton_link.Click += new System.EventHandler(this.uiButton_link_Click);
            this.uiTextBox_d.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox_d.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiTextBox_d.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiTextBox_d.Location = new System.Drawing.Point(0, 0);
            this.uiTextBox_d.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox_d.MinimumSize = new System.Drawing.Size(4, 4);
            this.uiTextBox_d.Name = "uiTextBox_d";
            this.uiTextBox_d.Size = new System.Drawing.Size(106, 29);
            this.uiTextBox_d.TabIndex = 4;
            this.uiTextBox_d.Text = "uiTextBox_d";
            this.uiTextBox_d.TextChanged += new System.EventHandler(this.uiTextBox_d_TextChanged);
            this.uiRichTextBox_code.AutoWordSelection = true;
            this.uiRichTextBox_code.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.uiRichTextBox_code.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiRichTextBox_code.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiRichTextBox_code.Location = new System.Drawing.Point(0, 0);
            this.uiRichTextBox_code.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiRichTextBox_code.MinimumSize = new System.Drawing.Size(4, 4);
            this.uiRichTextBox_code.Name = "uiRichTextBox_code";
            this.uiRichTextBox_code.Size = new System.Drawing.Size(578, 329);
            this.uiRichTextBox_code.TabIndex = 6;
            this.uiRichTextBox_code.Text = "uiRichTextBox1";
            this.uiTextBox_t.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox_t.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiTextBox_t.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiTextBox_t.Location = new System.Drawing.Point(0, 0);
            this.uiTextBox_t.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox_t.MinimumSize = new System.Drawing.Size(4, 4);
            this.uiTextBox_t.Name = "uiTextBox_t";
            this.uiTextBox_t.Size = new System.Drawing.Size(116, 29);
            this.uiTextBox_t.TabIndex = 5;
            this.uiTextBox_t.Text = "uiTextBox_t";
            this.uiTextBox_t.TextChanged += new System.EventHandler(this.uiTextBox_t_TextChanged);
            this.uiPanel_d.Controls.Add(this.uiListBox_d);
            this.uiPanel_d.Controls.Add(this.uiTextBox_d);
            this.uiPanel_d.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiPanel_d.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiPanel_d.Location = new System.Drawing.Point(0, 0);
            this.uiPanel_d.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel_d.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel_d.Name = "uiPanel_d";
            this.uiPanel_d.Size = new System.Drawing.Size(106, 474);
            this.uiPanel_d.TabIndex = 0;
            this.uiPanel_d.Text = "uiPanel2";
            this.uiListBox_d.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiListBox_d.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiListBox_d.ItemHeight = 21;
            this.uiListBox_d.Location = new System.Drawing.Point(0, 29);
            this.uiListBox_d.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiListBox_d.MinimumSize = new System.Drawing.Size(4, 4);
            this.uiListBox_d.Name = "uiListBox_d";
            this.uiListBox_d.Size = new System.Drawing.Size(106, 445);
            this.uiListBox_d.TabIndex = 6;
            this.uiListBox_d.Click += new System.EventHandler(this.uiListBox_d_Click);
            this.uiListBox_d.SelectedIndexChanged += new System.EventHandler(this.uiListBox_d_SelectedIndexChanged);
            this.uiPanel_t.Controls.Add(this.uiListBox_t);
            this.uiPanel_t.Controls.Add(this.uiTextBox_t);
            this.uiPanel_t.Dock = System.Windows.Forms.DockStyle.Left;
            this.uiPanel_t.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiPanel_t.Location = new System.Drawing.Point(106, 0);
            this.uiPanel_t.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel_t.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel_t.Name = "uiPanel_t";
            this.uiPanel_t.Size = new System.Drawing.Size(116, 474);
            this.uiPanel_t.TabIndex = 1;
            this.uiPanel_t.Text = "uiPanel2";
            this.uiListBox_t.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiListBox_t.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiListBox_t.ItemHeight = 21;
            this.uiListBox_t.Location = new System.Drawing.Point(0, 29);
            this.uiListBox_t.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiListBox_t.MinimumSize = new System.Drawing.Size(4, 4);
            this.uiListBox_t.Name = "uiListBox_t";
            this.uiListBox_t.Size = new System.Drawing.Size(116, 445);
            this.uiListBox_t.TabIndex = 7;
            this.uiListBox_t.Click += new System.EventHandler(this.uiListBox_t_Click);
            this.uiListBox_t.SelectedIndexChanged += new System.EventHandler(this.uiListBox_t_SelectedIndexChanged);
            this.uiPanel_base.Controls.Add(this.panel2);
            this.uiPanel_base.Controls.Add(this.uiPanel_t);
            this.uiPanel_base.Controls.Add(this.uiPanel_d);
            this.uiPanel_base.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanel_base.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiPanel_base.Location = new System.Drawing.Point(0, 66);
            this.uiPanel_base.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiPanel_base.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiPanel_base.Name = "uiPanel_base";
            this.uiPanel_base.Size = new System.Drawing.Size(800, 474);
            this.uiPanel_base.TabIndex = 7;
            this.uiPanel_base.Text = "uiPanel1";
            this.panel2.Controls.Add(this.uiRichTextBox_code);
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(222, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(578, 474);
            this.panel2.TabIndex = 7;
            this.panel6.Controls.Add(this.checkBoxNotes);
            this.panel6.Controls.Add(this.rbClass);
            this.panel6.Controls.Add(this.rbDelete);
            this.panel6.Controls.Add(this.rbUpdate);
            this.panel6.Controls.Add(this.rbGet);
            this.panel6.Controls.Add(this.label_t);
            this.panel6.Controls.Add(this.label_d);
            this.panel6.Controls.Add(this.buttonMerge);
            this.panel6.Controls.Add(this.uiLabel2);
            this.panel6.Controls.Add(this.tb_namespace);
            this.panel6.Controls.Add(this.uiButton_files);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 329);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(578, 145);
            this.panel6.TabIndex = 8;
            this.label_t.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.label_t.Location = new System.Drawing.Point(289, 11);
            this.label_t.Name = "label_t";
            this.label_t.Size = new System.Drawing.Size(76, 23);
            this.label_t.TabIndex = 12;
            this.label_t.Tag = "个表";
            this.label_t.Text = "999个表";
            this.label_t.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_d.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.label_d.Location = new System.Drawing.Point(176, 11);
            this.label_d.Name = "label_d";
            this.label_d.Size = new System.Drawing.Size(111, 23);
            this.label_d.TabIndex = 11;
            this.label_d.Tag = "个数据库";
            this.label_d.Text = "999个数据库";
            this.label_d.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMerge.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMerge.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonMerge.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.buttonMerge.Location = new System.Drawing.Point(9, 108);
            this.buttonMerge.MinimumSize = new System.Drawing.Size(1, 1);
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Size = new System.Drawing.Size(293, 29);
            this.buttonMerge.TabIndex = 10;
            this.buttonMerge.TabStop = false;
            this.buttonMerge.Tag = "所有类合并(Alt+Z)";
            this.buttonMerge.Text = "所选数据库表合并一个实体类(Alt+Z)";
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiLabel2.Location = new System.Drawing.Point(7, 11);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(77, 23);
            this.uiLabel2.TabIndex = 9;
            this.uiLabel2.Text = "命名空间";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tb_namespace.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tb_namespace.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.tb_namespace.Location = new System.Drawing.Point(84, 9);
            this.tb_namespace.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tb_namespace.MinimumSize = new System.Drawing.Size(4, 4);
            this.tb_namespace.Name = "tb_namespace";
            this.tb_namespace.Size = new System.Drawing.Size(81, 29);
            this.tb_namespace.TabIndex = 8;
            this.tb_namespace.Text = "uiTextBox1";
            this.uiButton_files.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButton_files.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.uiButton_files.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.uiButton_files.Location = new System.Drawing.Point(312, 108);
            this.uiButton_files.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButton_files.Name = "uiButton_files";
            this.uiButton_files.Size = new System.Drawing.Size(258, 29);
            this.uiButton_files.TabIndex = 7;
            this.uiButton_files.TabStop = false;
            this.uiButton_files.Tag = "生成多个类文件(Alt+V)";
            this.uiButton_files.Text = "所选数据库生成多个类文件(Alt+V)";
            this.uiButton_files.Click += new System.EventHandler(this.uiButton_files_Click);
            this.rbGet.AutoSize = true;
            this.rbGet.Location = new System.Drawing.Point(307, 46);
            this.rbGet.Name = "rbGet";
            this.rbGet.Size = new System.Drawing.Size(256, 25);
            this.rbGet.TabIndex = 19;
            this.rbGet.Text = "生成分页查询的存储过程(Alt+S)";
            this.rbGet.UseVisualStyleBackColor = true;
            this.rbUpdate.AutoSize = true;
            this.rbUpdate.Location = new System.Drawing.Point(11, 75);
            this.rbUpdate.Name = "rbUpdate";
            this.rbUpdate.Size = new System.Drawing.Size(276, 25);
            this.rbUpdate.TabIndex = 20;
            this.rbUpdate.Text = "生成新增或修改的存储过程(Alt+Q)";
            this.rbUpdate.UseVisualStyleBackColor = true;
            this.rbDelete.AutoSize = true;
            this.rbDelete.Location = new System.Drawing.Point(307, 75);
            this.rbDelete.Name = "rbDelete";
            this.rbDelete.Size = new System.Drawing.Size(259, 25);
            this.rbDelete.TabIndex = 21;
            this.rbDelete.Text = "生成批量删除的存储过程(Alt+D)";
            this.rbDelete.UseVisualStyleBackColor = true;
            this.rbClass.AutoSize = true;
            this.rbClass.Location = new System.Drawing.Point(11, 46);
            this.rbClass.Name = "rbClass";
            this.rbClass.Size = new System.Drawing.Size(160, 25);
            this.rbClass.TabIndex = 22;
            this.rbClass.Text = "生成实体类(Alt+F)";
            this.rbClass.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpgrade.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonUpgrade.Font = new System.Drawing.Font("微软雅黑", 12f);
            this.buttonUpgrade.Location = new System.Drawing.Point(180, 29);
            this.buttonUpgrade.MinimumSize = new System.Drawing.Size(1, 1);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(143, 29);
            this.buttonUpgrade.TabIndex = 3;
            this.buttonUpgrade.TabStop = false;
            this.buttonUpgrade.Text = "更新1.1(Alt+U)";
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 17f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 540);
            this.Controls.Add(this.uiPanel_base);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Server";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.uiPanel_d.ResumeLayout(false);
            this.uiPanel_d.PerformLayout();
            this.uiPanel_t.ResumeLayout(false);
            this.uiPanel_t.PerformLayout();
            this.uiPanel_base.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
