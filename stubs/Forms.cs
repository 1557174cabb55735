// Stand-in for the pendant framework's windows: the pendant dialog with its command bar, menus,
// fonts, message box and exception help, plain Windows Forms underneath. Message boxes are also
// written to the console, and TPU.Reset writes that the pendant resets.
using System;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Windows
{
	public static class TPU
	{
		public static void Reset()
		{
			Console.WriteLine("TPU: the pendant resets");
		}
	}
}

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
	/// <summary>
	/// A 640x480 pendant dialog: MainPanel above a command bar holding the action and cancel items.
	/// </summary>
	public class GTPUMasterDialog : Form
	{
		private Panel _mainPanel = new Panel();
		private Button _actionItem = new Button();
		private Button _cancelItem = new Button();

		public GTPUMasterDialog()
		{
			this.ClientSize = new Size(640, 480);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.StartPosition = FormStartPosition.Manual;
			FlowLayoutPanel commandBar = new FlowLayoutPanel();
			commandBar.Dock = DockStyle.Bottom;
			commandBar.Height = 50;
			commandBar.FlowDirection = FlowDirection.RightToLeft;
			this._actionItem.Size = new Size(150, 40);
			this._cancelItem.Size = new Size(150, 40);
			this._actionItem.Visible = false;
			this._cancelItem.Visible = false;
			this._actionItem.Click += new EventHandler(this.ActionItem_Click);
			this._cancelItem.Click += new EventHandler(this.CancelItem_Click);
			commandBar.Controls.Add(this._cancelItem);
			commandBar.Controls.Add(this._actionItem);
			this._mainPanel.Dock = DockStyle.Fill;
			this.Controls.Add(this._mainPanel);
			this.Controls.Add(commandBar);
		}

		public Panel MainPanel
		{
			get { return this._mainPanel; }
		}

		public Button ActionItem
		{
			get { return this._actionItem; }
		}

		public Button CancelItem
		{
			get { return this._cancelItem; }
		}

		public bool ActionItemEnabled
		{
			set { this._actionItem.Visible = value; }
		}

		public bool CancelItemEnabled
		{
			set { this._cancelItem.Visible = value; }
		}

		public new Image Icon { get; set; }

		protected virtual void ActionItem_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CancelItem_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Shows the dialog modelessly over the parent's form and returns at once.
		/// </summary>
		public void ShowMe(Control parent)
		{
			Form owner = parent.FindForm();
			this.Location = owner.Location;
			this.Show(owner);
		}
	}

	public class MainMenu : System.Windows.Forms.MainMenu
	{
	}

	public class MenuItem : System.Windows.Forms.MenuItem
	{
	}

	public class GroupBox : System.Windows.Forms.GroupBox
	{
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
	}

	public static class TpsFont
	{
		public static readonly Font Font14 = new Font(FontFamily.GenericSansSerif, 14F);
		public static readonly Font Font11b = new Font(FontFamily.GenericSansSerif, 11F, FontStyle.Bold);
	}

	public static class GTPUMessageBox
	{
		/// <summary>
		/// Shows a modeless message box and returns at once; callback, where given, is called
		/// when the box closes.
		/// </summary>
		public static void Show(Control owner, EventHandler callback, string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons)
		{
			Console.WriteLine("GTPUMessageBox {0}: {1}: {2}", icon, caption, text);
			Form box = new Form();
			box.Text = caption;
			box.ClientSize = new Size(480, 240);
			box.FormBorderStyle = FormBorderStyle.FixedDialog;
			box.StartPosition = FormStartPosition.CenterScreen;
			Label label = new Label();
			label.Text = text;
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Font = TpsFont.Font11b;
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Height = 40;
			ok.Click += delegate { box.DialogResult = DialogResult.OK; box.Close(); };
			box.Controls.Add(label);
			box.Controls.Add(ok);
			if (callback != null)
			{
				box.Closed += callback;
			}
			box.Show(owner == null ? null : owner.FindForm());
		}
	}

	/// <summary>
	/// The owner is a control or a name.
	/// </summary>
	public static class ExceptionHelp
	{
		public static void ReThrowException(object owner, string method, GeneralException ex)
		{
			throw ex;
		}

		public static void GenerateException(object owner, string method, Exception ex)
		{
			throw new GeneralException(OwnerName(owner) + "." + method + ": " + ex.Message, ex);
		}

		public static void HandleException(object owner, string method, Exception ex)
		{
			GTPUMessageBox.Show(owner as Control, null, ex.Message, OwnerName(owner) + "." + method, MessageBoxIcon.Hand, MessageBoxButtons.OK);
		}

		private static string OwnerName(object owner)
		{
			Control control = owner as Control;
			return control != null ? control.Name : Convert.ToString(owner);
		}
	}
}
