/*
 * Shows a modal dialog in which a password is typed twice. When OK is clicked, its handler
 * compares the two boxes and either stores the text or records a mismatch in currentErrorList.
 * Because the OK button carries DialogResult.OK, the form then tries to close, and FormClosing
 * reads that list to either cancel the close or let it go. Callers can prefill both boxes with
 * SetPassword and read the result through Password.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    public class IPEFormPassword : IPEForm
    {
        #region Error enum
        /// <summary>
        /// Kinds of input problem that the OK handler can record and FormClosing turns into error
        /// text on the boxes.
        /// </summary>
        private enum Error
        {
            PASSWORD_NOT_SAME
        };
        #endregion
        /// <summary>
        /// Filled by the OK click and emptied at the end of every FormClosing, so an error blocks
        /// only the close attempt that follows it.
        /// </summary>
        private List<Error> currentErrorList;
        /// <summary>
        /// Stays null until Load runs, after which it is the empty string.
        /// </summary>
        private string password;
        
        #region Constructors
        public IPEFormPassword()
        {
            InitializeComponent();
            // Created here rather than in Load, so the OK handler can never add to a null list.
            currentErrorList = new List<Error>();
        }
        #endregion
        /// <summary>
        /// Gets or sets the icon of the form.
        /// </summary>
        /// <value>The icon of the form.</value>
        public new Icon Icon
        {
            get
            {
                return base.Icon;
            }

            set
            {
                base.Icon = value;

            }
        }

        /// <summary>
        /// Gets or sets the text of the form.
        /// </summary>
        /// <value>The text of the form.</value>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        
        /// <summary>
        /// Handles the Load event of the FormAddUser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormAddUser_Load(object sender, EventArgs e)
        {
            ipeTextEditRepeatPassword.Properties.PasswordChar = '*';
            ipeTextEditPassword.Properties.PasswordChar = '*';
            // Resetting on each Load means a dialog closed with Cancel reports an empty Password,
            // not a value from an earlier showing.
            password = "";
        }

        /// <summary>
        /// Handles the Click event of the ipeButtonOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ipeButtonOk_Click(object sender, EventArgs e)
        {

            // Plain string comparison is case-sensitive, so "Abc" and "abc" count as a mismatch.
            if (ipeTextEditPassword.Text != ipeTextEditRepeatPassword.Text)
            {
                currentErrorList.Add(Error.PASSWORD_NOT_SAME);
                // Returning leaves password untouched, so after a failed attempt Password still
                // holds its previous value.
                return;
            }
            password = ipeTextEditPassword.Text;
               
       }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return password; }
        }

        /// <summary>
        /// Handles the FormClosing event of the FormAddUser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void FormAddUser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A list holding PASSWORD_NOT_SAME cancels the close, so the dialog stays open with
            // both boxes flagged. An empty list, as after Cancel or a matching OK, lets the close
            // proceed.
            foreach (Error error in currentErrorList) 
            { 
                switch (error)
                { 
                    case Error.PASSWORD_NOT_SAME:
                        ipeTextEditPassword.ErrorText = Properties.Resources.PASSWORD_NOT_SAME;
                        ipeTextEditRepeatPassword.ErrorText =  Properties.Resources.PASSWORD_NOT_SAME;
                        e.Cancel = true;
                        break;

                    default:
                        e.Cancel = false;
                        break;


                }
            }
            // Clearing here lets a later Cancel or a corrected OK close the form, instead of being
            // blocked by an old mismatch.
            currentErrorList.Clear();
         }
        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="password">The password.</param>
        public void SetPassword(string password)
        {
            // A null argument leaves both boxes unchanged instead of clearing them.
            if (password == null)
            {
                return;
            }
            // Both boxes get the same text so that an immediate OK passes the match check. The
            // password field itself changes only when OK is clicked.
            ipeTextEditPassword.Text = password;
            ipeTextEditRepeatPassword.Text = password;
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private IPEButton ipeButtonOk;
        private IPEButton ipeButtonCancel;
        private IPETextEdit ipeTextEditPassword;
        private IPELabel ipeLabelPassword;
        private IPETextEdit ipeTextEditRepeatPassword;
        private IPELabel ipeLabel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel set DialogResult, which makes each click close the dialog and so raise
        /// FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEFormPassword));
            this.ipeButtonOk = new IPEButton();
            this.ipeButtonCancel = new IPEButton();
            this.ipeTextEditPassword = new IPETextEdit();
            this.ipeLabelPassword = new IPELabel();
            this.ipeTextEditRepeatPassword = new IPETextEdit();
            this.ipeLabel1 = new IPELabel();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditRepeatPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.Click += new System.EventHandler(this.ipeButtonOk_Click);
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            // 
            // ipeTextEditPassword
            // 
            resources.ApplyResources(this.ipeTextEditPassword, "ipeTextEditPassword");
            this.ipeTextEditPassword.Name = "ipeTextEditPassword";
            this.ipeTextEditPassword.Properties.ValidateOnEnterKey = true;
            // 
            // ipeLabelPassword
            // 
            this.ipeLabelPassword.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabelPassword, "ipeLabelPassword");
            this.ipeLabelPassword.Name = "ipeLabelPassword";
            // 
            // ipeTextEditRepeatPassword
            // 
            resources.ApplyResources(this.ipeTextEditRepeatPassword, "ipeTextEditRepeatPassword");
            this.ipeTextEditRepeatPassword.Name = "ipeTextEditRepeatPassword";
            this.ipeTextEditRepeatPassword.Properties.ValidateOnEnterKey = true;
            // 
            // ipeLabel1
            // 
            this.ipeLabel1.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabel1, "ipeLabel1");
            this.ipeLabel1.Name = "ipeLabel1";
            // 
            // IPEFormPassword
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeTextEditRepeatPassword);
            this.Controls.Add(this.ipeLabel1);
            this.Controls.Add(this.ipeTextEditPassword);
            this.Controls.Add(this.ipeLabelPassword);
            this.Controls.Add(this.ipeButtonCancel);
            this.Controls.Add(this.ipeButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPEFormPassword";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAddUser_FormClosing);
            this.Load += new System.EventHandler(this.FormAddUser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditRepeatPassword.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
