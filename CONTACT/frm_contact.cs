/*
 * Lets a user edit a list of user records that arrive packed in contactStr as
 * "name,password,flag;" records. frm_contact_Load splits the string into the Contacts list and
 * binds that list to the grid. New, Delete, Reset Pass and grid edits change the list directly and
 * set isChanged. PopulateDataGridView rebinds the grid after each change. Save packs the list back
 * into contactStr with Contact.GetLine and closes with DialogResult.OK, so the caller must set
 * contactStr before the form loads and read it back only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UTILITY;

namespace CONTACT
{
    /// <summary>
    /// One user record. GetLine writes it as "name,password,flag" and frm_contact_Load reads the
    /// same order back, so Name and Password must not contain ',' or ';', which separate fields and
    /// records.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// Bound by the grid's Name column, which is read-only, so names change only through New
        /// and Delete.
        /// </summary>
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Shown as a check box whose TrueValue is "1" and FalseValue is "0", so it holds 0 or 1
        /// when edited in the grid.
        /// </summary>
        public int IsReadOnly { get; set; }

        /// <summary>
        /// Leaves Name and Password null and IsReadOnly 0.
        /// </summary>
        public Contact()
        {
        }

        public Contact(string name, string password = "", int isReadOnly = 0)
        {
            this.Name = name;
            this.Password = password;
            this.IsReadOnly = isReadOnly;
        }

        public string GetLine()
        {
            // Example: new Contact("bob").GetLine() gives "bob,,0", because Password defaults to
            // "" and IsReadOnly to 0.
            return Name + "," + Password + "," + IsReadOnly.ToString();
        }
    }

    public partial class frm_contact : Form
    {
        public frm_contact()
        {
            InitializeComponent();
        }

        #region Variable

        /// <summary>
        /// Input and output of the dialog, as in "admin,pw,1;bob,,0;". frm_contact_Load calls Split
        /// on it, so it must not be null when the form loads.
        /// </summary>
        public string contactStr { get; set; }
        /// <summary>
        /// Add, delete, password reset and grid edits set this; Save writes contactStr only when it
        /// is true.
        /// </summary>
        bool isChanged = false;

        /// <summary>
        /// Shared message texts. Each handler sets the ones it uses before showing them, but only
        /// for language 0 or 1.
        /// </summary>
        private String s1;
        private String s2;
        private String s3;
        private String s4;
        private String s5;

        #endregion Variable

        private void frm_contact_Load(object sender, EventArgs e)
        {
            // Other language values keep the texts set in the designer.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    this.btn_save.Text = "Save";
                    this.btn_cancel.Text = "Cancel";
                    this.Text = "Contact";
                    break;
                case 1:
                    this.btn_save.Text = "保存";
                    this.btn_delete.Text = "删除联系人";
                    this.btn_cancel.Text = "取消";
                    this.btn_new.Text = "增加联系人";
                    this.button1.Text = "重设密码";
                    this.Text = "联系人";
                    this.contactsDataGridView.Columns[0].HeaderText = "名字";
                    this.contactsDataGridView.Columns[1].HeaderText = "密码";
                    break;
            }

            this.contactsDataGridView.AutoGenerateColumns = false;
            this.contactsDataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.Navy;
            this.contactsDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            this.contactsDataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(this.contactsDataGridView.Font, FontStyle.Bold);
            this.contactsDataGridView.GridColor = Color.Black;
            this.contactsDataGridView.MultiSelect = false;

            // A trailing ';' leaves an empty last element, which the check below skips. For
            // example, "a,,0;" splits into "a,,0" and "".
            string[] contactArr = contactStr.Split(';');//将传入的信息串拆分成数组
            foreach (var item in contactArr)
            {
                if (item == "")
                    continue;
                // Each record needs at least three fields and an integer third field. Otherwise
                // items[2] throws IndexOutOfRangeException or Convert.ToInt32 throws
                // FormatException. Duplicate names are not checked here.
                var items = item.Split(',');//将数组的每一个元素拆分再次创建数组items
                Contacts.Add(new Contact(items[0], items[1], Convert.ToInt32(items[2])));//将items中的Name和Password数据分别创建对象并添加到List中
            }

            PopulateDataGridView();//添加用户显示到项目中
        }

        /// <summary>
        /// Working copy of the records. Every button edits this list, and Save serializes it.
        /// </summary>
        private List<Contact> Contacts = new List<Contact>();
        private BindingSource source = new BindingSource();

        /// <summary>
        /// A List raises no change events, so a new BindingSource over the same list is bound after
        /// each add or remove to make the grid show the current contents. Columns keep their
        /// designer order because AutoGenerateColumns is false.
        /// </summary>
        private void PopulateDataGridView()
        {
            source = null;
            source = new BindingSource();
            source.DataSource = this.Contacts;
            this.contactsDataGridView.DataSource = source;
            this.contactsDataGridView.Columns[0].DisplayIndex = 0;
            this.contactsDataGridView.Columns[1].DisplayIndex = 1;

        }

        /// <summary>
        /// With no change, the form closes as Cancel even though the button's DialogResult is OK,
        /// and contactStr keeps the value it came in with.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            if (!isChanged)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (contactsDataGridView.Rows.Count == 0)
            {
                // An empty grid means every record was deleted, so the result is an empty string
                // rather than a stale list.
                contactStr = "";
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // Records with blank names are skipped, and every record, including the last, ends
                // in ';'. For example, two records give "admin,x,1;bob,,0;".
                StringBuilder sb = new StringBuilder();
                foreach (var item in Contacts)
                {
                    if (item.Name == null || item.Name.Trim() == "")
                        continue;

                    sb.Append(item.GetLine());
                    sb.Append(";");
                }
                contactStr = sb.ToString();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

        }

        /// <summary>
        /// Asks for a name, then trims it and lowercases it. Empty names, names containing a
        /// separator and names already in the list are rejected. Otherwise the name is added with
        /// an empty password and flag 0.
        /// </summary>
        private void btn_new_Click(object sender, EventArgs e)
        {
            string userName = "";
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    s1 = " Name is existed.";
                    s2 = " Name is not empty.";
                    s3 = "New User";
                    s4 = "User Name";
                    s5 = " Name can not hold ',' or ';'.";
                    break;
                case 1:
                    s1 = " 名字已经存在。";
                    s2 = " 名字不能空";
                    s3 = "新用户";
                    s4 = "用户名";
                    s5 = " 名字不能含有 ',' 或 ';'。";
                    break;
            }


            // userName receives the typed text through the ref argument. The name is checked only
            // when the box returns OK.
            if (ELRORENInput.inputbox.InputBox(s3, s4, ref userName) == DialogResult.OK)
            {
                userName = userName.Trim().ToLower();
                if (userName == "")
                {
                    MessageBox.Show(s2);
                    return;
                }
                // ',' and ';' separate the fields and records of contactStr and the users file.
                if (userName.IndexOfAny(new char[] { ',', ';' }) >= 0)
                {
                    MessageBox.Show(s5);
                    return;
                }

                // The comparison is exact and case-sensitive. Loaded names are stored as read, so
                // a loaded "Bob" does not block a new "bob".
                Contact item = Contacts.FirstOrDefault(o => o.Name == userName);//在list中遍历所有元素，每个元素当量为 o,查找object中name等于用户添加的name的item
                if (item == null)
                {
                    Contacts.Add(new Contact(userName.ToLower(), "", 0));
                    isChanged = true;
                    PopulateDataGridView();
                }
                else
                {
                    MessageBox.Show(s1);
                }
            }
        }

        /// <summary>
        /// Clears the password of the current row. The record named exactly "admin" is refused.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (contactsDataGridView.SelectedRows.Count > 0)
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        s3 = "Can not reset admin's password.";
                        s4 = "Reset password success.";
                        break;
                    case 1:
                        s3 = "不能改变管理员密码。";
                        s4 = "重设密码成功。";
                        break;
                }

                // CurrentRow is used rather than SelectedRows, which only gates the action.
                // MultiSelect is false, so the two normally point to the same row.
                Contact item = (contactsDataGridView.CurrentRow.DataBoundItem as Contact);
                if (item.Name == "admin")
                {
                    switch (GlobalVar.lanGuage)
                    {
                        case 0:
                            s3 = "Can not reset admin's password.";
                            s4 = "Reset password success.";
                            break;
                        case 1:
                            s3 = "不能改变管理员密码。";
                            s4 = "重置密码成功。";
                            break;
                    }
                    MessageBox.Show(s3);
                    return;
                }

                // The password is cleared on the bound object itself, so the change is already in
                // Contacts before the grid is rebound.
                item.Password = "";
                isChanged = true;

                this.contactsDataGridView.DataSource = null;
                PopulateDataGridView();
            }
        }

        /// <summary>
        /// If anything changed, the user is asked whether to save, with No as the default. Yes
        /// returns and leaves the form open so Save can be pressed. No, or no change at all, closes
        /// without touching contactStr.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            if (isChanged)
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        s1 = "Something changed, do you want save it?";
                        s2 = "Exit";
                        break;
                    case 1:
                        s1 = "客户信息改变了。你要保存吗？";
                        s2 = "推出";
                        break;
                }
                if (MessageBox.Show(s1, s2, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    return;
            }
            this.Close();
        }

        /// <summary>
        /// Removes the current record after a confirmation whose default is No. The record named
        /// exactly "admin" can never be removed.
        /// </summary>
        private void btn_delete_Click(object sender, EventArgs e)
        {

            if (contactsDataGridView.SelectedRows.Count > 0)
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        s1 = "Do you want Delete Contact ";
                        s2 = "Delete Contact.";
                        s3 = "Can not delete admin";
                        s4 = "Can not change admin name.";
                        break;
                    case 1:
                        s1 = "您要删除此 ";
                        s2 = "删除客户。";
                        s3 = "不能删除管理员";
                        s4 = "不能管理员名字";
                        break;
                }

                Contact item = (contactsDataGridView.CurrentRow.DataBoundItem as Contact);
                if (item.Name == "admin")
                {
                    MessageBox.Show(s3);
                    return;
                }
                if (MessageBox.Show(s1 + item.Name + " ?", s2, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                // Removing the object from Contacts and then rebinding is how the row leaves the
                // grid, because the grid does not allow deleting rows itself.
                Contacts.Remove(item);
                isChanged = true;
                PopulateDataGridView();
            }
        }

        /// <summary>
        /// Empty handler attached by the designer.
        /// </summary>
        private void contactsDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// An edit in the grid, such as the read-only check box, is a change as well.
        /// </summary>
        private void contactsDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            isChanged = true;
        }

    }
}
