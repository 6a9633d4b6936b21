/*
 * Confirms an exit. OK runs CommonFunc.checkLogin; only if it returns true does it clear Cancel on
 * the caller's FormClosingEventArgs and invoke the exit callback. Cancel just closes this dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace APP31
{
    /// <summary>
    /// 退出前的登录确认：确定且登录通过后执行退出回调，取消则继续运行
    /// </summary>
    public class Login : BaseForm
    {
        private Button btnOK;
        private Button btnCancel;
        private exitCallBack callBack;
        private FormClosingEventArgs closingArgs;

        public Login(exitCallBack callBack, FormClosingEventArgs e)
        {
            this.callBack = callBack;
            this.closingArgs = e;
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (CommonFunc.checkLogin())
            {
                // Cancel is cleared before the callback runs. On a failed check nothing is changed
                // and the dialog stays open.
                closingArgs.Cancel = false;
                callBack();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.btnOK.Location = new Point(40, 30);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(140, 30);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(260, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.Text = "登录";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
