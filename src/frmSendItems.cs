/*
 * Shows a dialog that lists items and users taken from an ISendHandler, lets the user pick any
 * number of each, and hands the picks back to that handler's Send. The constructor builds the
 * controls, fills both lists from the handler's arrays, then wires events. List positions match
 * array indices, which is how Send maps selections back. A failed send shows a message and keeps
 * the dialog open, while success closes it with OK.
 */
using System;
using System.Linq;
using PELDEBEX.Client.Framework.Business;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Library.SendItems
{
	public class frmSendItems : DevExpress.XtraEditors.XtraForm
	{
		private static readonly Microsoft.Extensions.Logging.ILogger _logger = PELDEBEX.Utils.Common.AppLogger.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
		private readonly ISendHandler m_sendHandler;
		private DevExpress.XtraEditors.SimpleButton m_btnCancel;
		private DevExpress.XtraEditors.SimpleButton m_btnSend;
		private System.Windows.Forms.GroupBox groupBox1;
		private readonly System.ComponentModel.IContainer components;
		/// <summary>
		/// Parallel to m_lstFrom, so a selected row index is also an index into this array.
		/// </summary>
		private object[] m_items;
		private System.Windows.Forms.Label m_lblMessage;
		private System.Windows.Forms.Label m_lblSend;
		private System.Windows.Forms.Label m_lblTo;
		private DevExpress.XtraEditors.ListBoxControl m_lstFrom;
		private DevExpress.XtraEditors.ListBoxControl m_lstTo;
		private System.Windows.Forms.PictureBox m_picTitle;
		private DevExpress.XtraEditors.PanelControl m_pnlMain;
		private DevExpress.XtraEditors.PanelControl m_pnlTitle;


		/// <summary>
		/// Parallel to m_lstTo, which shows only each user's Name.
		/// </summary>
		private UserItem[] m_users;

		public frmSendItems(ISendHandler sendHandler)
		{
			InitializeComponent();

			m_sendHandler = sendHandler;

			// Must run after InitializeComponent, which creates the list controls filled here.
			LoadSendData();
			SetupHandlers();

		}

		private void LoadSendData()
		{
			SuspendLayout();
			this.m_items = m_sendHandler.Items;
			this.m_users = m_sendHandler.Users;

			foreach (object item in this.m_items)
			{
				this.m_lstFrom.Items.Add(item);
			}
			foreach (UserItem user in this.m_users)
			{
				this.m_lstTo.Items.Add(user.Name);
			}

			// Stays Cancel unless a successful send sets OK.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			ResumeLayout(false);

			// Replaces the designer's fixed text with localized strings.
			UpdateLanguageText();
		}



		private void SetupHandlers()
		{
			m_btnSend.Click += new System.EventHandler(m_btnSend_Click);
			m_btnCancel.Click += new System.EventHandler(m_btnCancel_Click);
			PELDEBEX.Client.Language.LanguageService.LanguageChanged += new PELDEBEX.Client.Language.LanguageChangedDlg(LanguageChanged);
		}

		private bool Send()
		{
			// Selected rows become array elements. Picking item rows 0 and 2 sends m_items[0] and
			// m_items[2]. An empty selection still sends an empty array.
			SendArgs sendArgs = new SendArgs(this.m_lstFrom.SelectedIndices.Cast<int>().Select(i => this.m_items[i]).ToArray(), this.m_lstTo.SelectedIndices.Cast<int>().Select(i => this.m_users[i]).ToArray());
			try
			{
				this.m_sendHandler.Send(sendArgs, this);
				return true;
			}
			catch (Exception ex)
			{
				// Any exception is logged and shown. Returning false keeps the dialog open for
				// another try.
				_logger.LogError(ex, "160.86");
				PELDEBEX.Library.FormLibrary.PELDEBEXMessageBox.Show(this, PELDEBEX.Client.Language.LanguageService.GetString(46), PELDEBEX.Client.Language.LanguageService.GetString(126), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The event is static, so without this the LanguageService would keep the form
				// reachable and call it after disposal.
				PELDEBEX.Client.Language.LanguageService.LanguageChanged -= new PELDEBEX.Client.Language.LanguageChangedDlg(LanguageChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSendItems));
			m_picTitle = new System.Windows.Forms.PictureBox();
			m_lblMessage = new System.Windows.Forms.Label();
			m_lblSend = new System.Windows.Forms.Label();
			m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
			groupBox1 = new System.Windows.Forms.GroupBox();
			m_btnSend = new DevExpress.XtraEditors.SimpleButton();
			m_pnlTitle = new DevExpress.XtraEditors.PanelControl();
			m_pnlMain = new DevExpress.XtraEditors.PanelControl();
			m_lblTo = new System.Windows.Forms.Label();
			m_lstTo = new DevExpress.XtraEditors.ListBoxControl();
			m_lstFrom = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)m_pnlTitle).BeginInit();
			m_pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pnlMain).BeginInit();
			m_pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_lstTo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_lstFrom).BeginInit();
			base.SuspendLayout();
			m_picTitle.Image = (System.Drawing.Image)resources.GetObject("m_picTitle.Image");
			m_picTitle.Location = new System.Drawing.Point(400, 12);
			m_picTitle.Name = "m_picTitle";
			m_picTitle.Size = new System.Drawing.Size(32, 32);
			m_picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			m_picTitle.TabIndex = 38;
			m_picTitle.TabStop = false;
			m_lblMessage.BackColor = System.Drawing.Color.Transparent;
			m_lblMessage.Location = new System.Drawing.Point(44, 40);
			m_lblMessage.Name = "m_lblMessage";
			m_lblMessage.Size = new System.Drawing.Size(316, 40);
			m_lblMessage.TabIndex = 1;
			m_lblMessage.Text = "Select the item(s) to send and the recipient(s) to send the item to.";
			m_lblSend.AutoSize = true;
			m_lblSend.BackColor = System.Drawing.Color.Transparent;
			m_lblSend.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
			m_lblSend.Location = new System.Drawing.Point(20, 16);
			m_lblSend.Name = "m_lblSend";
			m_lblSend.Size = new System.Drawing.Size(144, 17);
			m_lblSend.TabIndex = 0;
			m_lblSend.Text = "Send Information";
			m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			((System.Windows.Forms.Control)m_btnCancel).Location = new System.Drawing.Point(224, 280);
			((System.Windows.Forms.Control)m_btnCancel).Name = "m_btnCancel";
			((System.Windows.Forms.Control)m_btnCancel).Size = new System.Drawing.Size(110, 28);
			((System.Windows.Forms.Control)m_btnCancel).TabIndex = 4;
			((System.Windows.Forms.Control)m_btnCancel).Text = "&Cancel";
			groupBox1.Location = new System.Drawing.Point(-36, 268);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(502, 3);
			groupBox1.TabIndex = 5;
			groupBox1.TabStop = false;
			((System.Windows.Forms.Control)m_btnSend).Location = new System.Drawing.Point(108, 280);
			((System.Windows.Forms.Control)m_btnSend).Name = "m_btnSend";
			((System.Windows.Forms.Control)m_btnSend).Size = new System.Drawing.Size(110, 28);
			((System.Windows.Forms.Control)m_btnSend).TabIndex = 3;
			((System.Windows.Forms.Control)m_btnSend).Text = "&Send";
			m_pnlTitle.Appearance.BackColor = System.Drawing.SystemColors.Window;
			m_pnlTitle.Appearance.Options.UseBackColor = true;
			m_pnlTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			m_pnlTitle.Controls.Add(m_lblMessage);
			m_pnlTitle.Controls.Add(m_lblSend);
			m_pnlTitle.Controls.Add(m_picTitle);
			((System.Windows.Forms.Control)m_pnlTitle).Dock = System.Windows.Forms.DockStyle.Top;
			((System.Windows.Forms.Control)m_pnlTitle).Location = new System.Drawing.Point(0, 0);
			((System.Windows.Forms.Control)m_pnlTitle).Name = "m_pnlTitle";
			((System.Windows.Forms.Control)m_pnlTitle).Size = new System.Drawing.Size(446, 92);
			((System.Windows.Forms.Control)m_pnlTitle).TabIndex = 0;
			m_pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			m_pnlMain.Controls.Add(m_lblTo);
			m_pnlMain.Controls.Add(m_lstTo);
			m_pnlMain.Controls.Add(m_lstFrom);
			m_pnlMain.Controls.Add(m_btnCancel);
			m_pnlMain.Controls.Add(groupBox1);
			m_pnlMain.Controls.Add(m_btnSend);
			((System.Windows.Forms.Control)m_pnlMain).Dock = System.Windows.Forms.DockStyle.Fill;
			((System.Windows.Forms.Control)m_pnlMain).Location = new System.Drawing.Point(0, 92);
			((System.Windows.Forms.Control)m_pnlMain).Name = "m_pnlMain";
			((System.Windows.Forms.Control)m_pnlMain).Size = new System.Drawing.Size(446, 320);
			((System.Windows.Forms.Control)m_pnlMain).TabIndex = 1;
			m_lblTo.AutoSize = true;
			m_lblTo.Location = new System.Drawing.Point(232, 100);
			m_lblTo.Name = "m_lblTo";
			m_lblTo.Size = new System.Drawing.Size(21, 16);
			m_lblTo.TabIndex = 1;
			m_lblTo.Text = "&To";
			((System.Windows.Forms.Control)m_lstTo).Location = new System.Drawing.Point(260, 20);
			((System.Windows.Forms.Control)m_lstTo).Name = "m_lstTo";
			((System.Windows.Forms.Control)m_lstTo).Size = new System.Drawing.Size(168, 232);
			((System.Windows.Forms.Control)m_lstTo).TabIndex = 2;
			((System.Windows.Forms.Control)m_lstFrom).Location = new System.Drawing.Point(20, 20);
			((System.Windows.Forms.Control)m_lstFrom).Name = "m_lstFrom";
			((System.Windows.Forms.Control)m_lstFrom).Size = new System.Drawing.Size(204, 232);
			((System.Windows.Forms.Control)m_lstFrom).TabIndex = 0;
			base.AcceptButton = m_btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			base.CancelButton = m_btnCancel;
			base.ClientSize = new System.Drawing.Size(446, 412);
			base.ControlBox = false;
			base.Controls.Add(m_pnlMain);
			base.Controls.Add(m_pnlTitle);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSendItems";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Send Items";
            ((System.ComponentModel.ISupportInitialize)m_pnlTitle).EndInit();
			m_pnlTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_pnlMain).EndInit();
			m_pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_lstTo).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_lstFrom).EndInit();
			base.ResumeLayout(false);
		}

		

		private void m_btnSend_Click(object sender, System.EventArgs e)
		{
			// Closes only when the handler did not throw.
			if (Send())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

        private void LanguageChanged(object sender, string cultureCode)
        {
            // The event may be raised off the UI thread. BeginInvoke queues the update on the
            // form's thread without blocking the caller.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Action(this.UpdateLanguageText));
                return;
            }
            this.UpdateLanguageText();
        }

        private void UpdateLanguageText()
        {
            m_btnCancel.Text = PELDEBEX.Client.Language.LanguageService.GetString(76);
            m_btnSend.Text = PELDEBEX.Client.Language.LanguageService.GetString(170);
            m_lblSend.Text = PELDEBEX.Client.Language.LanguageService.GetString(204);
            m_lblMessage.Text = PELDEBEX.Client.Language.LanguageService.GetString(265);
            this.Text = PELDEBEX.Client.Language.LanguageService.GetString(420);
        }
	}
}
