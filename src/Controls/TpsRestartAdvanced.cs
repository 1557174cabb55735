/*
 * Shows a dialog where the user picks one of seven restart modes and, optionally, a factory reset
 * of the safety configuration, then exposes the choice through RestartMode and FactoryResetSC. The
 * constructor builds the controls in InitializeComponent and lays them out again in
 * RedoUIControls. It then hides or locks options based on platform, the SAFETYMODULE option, the
 * controller's UAS grants and the motor state. Each permitted radio button's CheckedChanged
 * handler writes _restartMode. For options the user lacks rights to, those handlers are detached,
 * and a Click handler restores the earlier selection and shows an access-denied warning.
 */
using DRAVEVIO.Robotics.Dcl;
using static DRAVEVIO.Robotics.Dcl.Controller;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Settings;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GroupBox = DRAVEVIO.Robotics.Tps.Windows.Forms.GroupBox;
using MainMenu = DRAVEVIO.Robotics.Tps.Windows.Forms.MainMenu;
using RadioButton = System.Windows.Forms.RadioButton;
using Label = System.Windows.Forms.Label;
using CheckBox = System.Windows.Forms.CheckBox;

namespace DRAVEVIO.Robotics.Tps.Controls 
{
	internal class TpsRestartAdvanced : GTPUMasterDialog
	{
		/// <summary>
		/// Follows the checkbox only through checkBox1_CheckStateChanged, so it stays false while
		/// that handler is detached or the checkbox is hidden.
		/// </summary>
		public bool FactoryResetSC
		{
			get { return _factoryResetSC; }
		}
		private bool _factoryResetSC;
		private RestartModeType _restartMode;
		/// <summary>
		/// The setter stores the value and then checks the matching radio button. That check
		/// re-fires the button's CheckedChanged handler, which writes the same value again.
		/// </summary>
		public RestartModeType RestartMode
		{
			get
			{ 
				return _restartMode;
			}
			set
			{
				_restartMode = value;
				try
				{
					SetRestartModeRadioButtons(value);
				}
				catch (Exception ex)
				{
					ExceptionHelp.GenerateException(this, "set RestartMode", ex);
				}
			}
		}

		/// <summary>
		/// ArrayList of radioButtons, used when removing options not present
		/// </summary>
		private ArrayList _radioButtonArr = new ArrayList();
		/// <summary>
		/// Filled at the end of the constructor in the same 1 to 7 order as _radioButtonArr, so
		/// equal indexes pair a button with its label.
		/// </summary>
		private ArrayList _labelArr = new ArrayList();

		
		private RadioButton _radioButton7;
		private RadioButton _radioButton6;
		private RadioButton _radioButton5;
		private RadioButton _radioButton4;
		private RadioButton _radioButton3;
		private RadioButton _radioButton2;
		private RadioButton _radioButton1;
		private Label _label7;
		private Label _label6;
		private Label _label5;
		private Label _label4;
		private Label _label3;
		private Label _label2;
		private Label _label1;
		private CheckBox _checkBox1;
		private GroupBox _groupBox1;
		private TpsResourceManager _tpsRM;
		private Grant _grantRestart;
		private Grant _grantRestore;
		private Grant _grantFactoryReset;
		/// <summary>
		/// Compared against UASViewLevelTypes.HIDE to choose between hiding unpermitted options and
		/// leaving them visible but locked.
		/// </summary>
		private string _UASViewLevel = string.Empty;

		/// <summary>
		/// _tpsRM must be assigned before InitializeComponent, because that method loads the dialog
		/// icon through it.
		/// </summary>
		public TpsRestartAdvanced(TpsResourceManager tpsRM,Controller rc)
		{
			try
			{
				_tpsRM = tpsRM;
				InitializeComponent();
				RedoUIControls();

				TpsFPSystemSettings systemSettings = new TpsFPSystemSettings(string.Empty);
				_UASViewLevel = systemSettings.GetProperty("UASViewLevel", "level");

				// A null grant is treated below as the user lacking that right.
				_grantRestore = rc.CheckUASRights("UAS_RESTORE");
				_grantRestart = rc.CheckUASRights("UAS_SYSTEM_ADMINISTRATION");
				_grantFactoryReset = rc.CheckUASRights("UAS_LOCK_SAFETY_CONFIG");

				// safety Option enabled ?
				bool safeOption = rc.IsOptionPresent("SAFETYMODULE");
				if(!safeOption)
				{
					_checkBox1.Visible = false;
				}		
		
				// operating system is not Windows CE
				if(System.Environment.OSVersion.Platform != PlatformID.WinCE)
				{
					_radioButton6.Visible = false;
					_radioButton7.Visible = false;

					_label6.Visible = false;
					_label7.Visible = false;
				}
			
				// Without the administration right, the modes on buttons 2, 4, 5, 6 and 7 are
				// either hidden or locked. Locking swaps the CheckedChanged handler for
				// uas_radioButton_Click, so a click still shows the button as checked but never
				// changes _restartMode. The -= works because a new delegate to the same method and
				// target compares equal to the one added in InitializeComponent.
				if(_grantRestart == null)
				{
					if (UASViewLevelTypes.HIDE.ToString().Equals(_UASViewLevel))
					{
						_radioButton2.Visible = false;
						_label2.Visible = false;

						_radioButton4.Visible = false;
						_label4.Visible = false;

						_radioButton5.Visible = false;
						_label5.Visible = false;

						_radioButton6.Visible = false;
						_label6.Visible = false;

						_radioButton7.Visible = false;
						_label7.Visible = false;
					}
					else
					{
						_radioButton2.CheckedChanged -= new EventHandler(this.radioButton2_CheckedChanged);
						_radioButton2.Click += new EventHandler(uas_radioButton_Click);

						_radioButton4.CheckedChanged -= new EventHandler(this.radioButton4_CheckedChanged);
						_radioButton4.Click += new EventHandler(uas_radioButton_Click);

						_radioButton5.CheckedChanged -= new EventHandler(this.radioButton5_CheckedChanged);
						_radioButton5.Click += new EventHandler(uas_radioButton_Click);

                        _radioButton6.CheckedChanged -= new EventHandler(this.radioButton6_CheckedChanged);
                        _radioButton6.Click += new EventHandler(uas_radioButton_Click);

                        _radioButton7.CheckedChanged -= new EventHandler(this.radioButton7_CheckedChanged);
                        _radioButton7.Click += new EventHandler(uas_radioButton_Click);
					}
				}

				// The restore right governs only button 3 (BStart).
				if(_grantRestore == null)
				{
					if (UASViewLevelTypes.HIDE.ToString().Equals(_UASViewLevel))
					{
						_radioButton3.Visible = false;
						_label3.Visible = false;
					}
					else
					{
						_radioButton3.CheckedChanged -= new EventHandler(this.radioButton3_CheckedChanged);
						_radioButton3.Click += new EventHandler(uas_radioButton_Click);
					}
				}
				// The safety-config right governs only the factory-reset checkbox. If the safety
				// option hid it earlier, it stays hidden either way.
				if(_grantFactoryReset == null)
				{
					if (UASViewLevelTypes.HIDE.ToString().Equals(_UASViewLevel))
					{
						_checkBox1.Visible = false;
					}
					else
					{
						_checkBox1.CheckStateChanged -= new EventHandler(this.checkBox1_CheckStateChanged);
						_checkBox1.Click += new EventHandler(uas_checkBox_Click);
					}
				}
				_radioButtonArr.Add(_radioButton1);
				_radioButtonArr.Add(_radioButton2);
				_radioButtonArr.Add(_radioButton3);
				_radioButtonArr.Add(_radioButton4);
				_radioButtonArr.Add(_radioButton5);
				_radioButtonArr.Add(_radioButton6);
				_radioButtonArr.Add(_radioButton7);
				_labelArr.Add(_label1);
				_labelArr.Add(_label2);
				_labelArr.Add(_label3);
				_labelArr.Add(_label4);
				_labelArr.Add(_label5);
				_labelArr.Add(_label6);
				_labelArr.Add(_label7);
				this.Text = _tpsRM.GetString("VIEWRST_TXT_TITLE");

				// Label keys SYSTEM1 to SYSTEM7 follow the same numbering as the MODE keys in
				// RestartModeText. Note that RedoUIControls has already taken every label out of
				// the group box.
				_label1.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM1");
				_label4.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM2");
				_label5.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM3");
				_label6.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM4");
				_label7.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM5");
				_label3.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM6");
				_label2.Text = _tpsRM.GetString("VIEWRST_TXT_SYSTEM7");

				// Button numbers do not follow mode order: 1 Warm, 2 S, 3 B, 4 I, 5 P, 6 X, 7 C.
				// SetRestartModeRadioButtons and the CheckedChanged handlers use this same
				// mapping.
				_radioButton1.Text = RestartModeText(tpsRM, RestartModeType.WarmStart);
				_radioButton4.Text = RestartModeText(tpsRM, RestartModeType.IStart);
				_radioButton5.Text = RestartModeText(tpsRM, RestartModeType.PStart);
				_radioButton6.Text = RestartModeText(tpsRM, RestartModeType.XStart);
				_radioButton7.Text = RestartModeText(tpsRM, RestartModeType.CStart);
				_radioButton3.Text = RestartModeText(tpsRM, RestartModeType.BStart);
				_radioButton2.Text = RestartModeText(tpsRM, RestartModeType.SStart);
				_checkBox1.Text = _tpsRM.GetString("VIEWRST_TXT_FACTORY_RESET");
				_groupBox1.Title = _tpsRM.GetString("VIEWRST_TXT_MODEHEADING");
				ActionItem.Text = _tpsRM.GetString("STBEVT_TXT_NEXT");
				CancelItem.Text = _tpsRM.GetString("COMMON_TXT_CANCEL");
				this.Name = "RestartAdv";

				// The P-start mode cannot be chosen while the motors are on. It stays visible but
				// disabled.
				if (rc.State == StateType.Motoron)
				{
					_radioButton5.Enabled = false;
					_label5.Enabled = false;
				}

			}
			catch (GeneralException ex)
			{
				// GeneralException goes to ReThrowException and anything else to
				// GenerateException, the same split used in InitializeComponent and
				// RestartModeText.
				ExceptionHelp.ReThrowException(this, "TpsRestartAdvanced", ex);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "TpsRestartAdvanced", e);
			}
		}

		/// <summary>
		/// Removes all seven labels from the group box, then re-stacks the buttons 36 pixels apart
		/// from y 28. For example, button 5 is the third row: 28 + 2 × 36 = 100. Must run after
		/// InitializeComponent, since every control field is null until then.
		/// </summary>
		private void RedoUIControls()
		{
			if(_groupBox1.Controls.Contains(_label7))
				_groupBox1.Controls.Remove(_label7);

			if(_groupBox1.Controls.Contains(_label6))
				_groupBox1.Controls.Remove(_label6);

			if(_groupBox1.Controls.Contains(_label5))
				_groupBox1.Controls.Remove(_label5);

			if(_groupBox1.Controls.Contains(_label4))
				_groupBox1.Controls.Remove(_label4);

			if(_groupBox1.Controls.Contains(_label3))
				_groupBox1.Controls.Remove(_label3);

			if(_groupBox1.Controls.Contains(_label2))
				_groupBox1.Controls.Remove(_label2);

			if(_groupBox1.Controls.Contains(_label1))
				_groupBox1.Controls.Remove(_label1);
	
			// Off CE, buttons 6 and 7 end up hidden, so the visible order is 1, 4, 5, 3, 2 at y 28
			// to 172. On CE, button 6 takes y 136 and pushes 3, 2 and 7 down one row.
			if(System.Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				_radioButton7.Location = new System.Drawing.Point(32, 208);
				_radioButton2.Location = new System.Drawing.Point(32, 172);
				_radioButton3.Location = new System.Drawing.Point(32, 136);
			}
			else
			{
				_radioButton7.Location = new System.Drawing.Point(32, 244);
				_radioButton2.Location = new System.Drawing.Point(32, 208);
				_radioButton3.Location = new System.Drawing.Point(32, 172);
                _radioButton6.Location = new System.Drawing.Point(32, 136);
			}
            _radioButton5.Location = new System.Drawing.Point(32, 100);
			_radioButton4.Location = new System.Drawing.Point(32, 64);
            _radioButton1.Location = new System.Drawing.Point(32, 28);

			// Repeats the position and size set in InitializeComponent, leaving the checkbox below
			// the last button row.
			_checkBox1.Location = new System.Drawing.Point(32, 250);

			_radioButton7.Size = new System.Drawing.Size(400, 22);
			_radioButton6.Size = new System.Drawing.Size(400, 22);
			_radioButton5.Size = new System.Drawing.Size(400, 22);
			_radioButton4.Size = new System.Drawing.Size(400, 22);
			_radioButton3.Size = new System.Drawing.Size(400, 22);
			_radioButton2.Size = new System.Drawing.Size(400, 22);
			_radioButton1.Size = new System.Drawing.Size(400, 22);

			_checkBox1.Size = new System.Drawing.Size(600, 22);
		}
		/// <summary>
		/// Overridden dispose() method
		/// </summary>
		/// <param name="disposing">bool</param>
		protected override void Dispose(bool disposing)
		{ 
			// Calls the base dispose only while the dialog is not yet disposed.
			try
			{
				if (!IsDisposed)
				{
					base.Dispose(disposing);
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "Dispose", ex);
			}
		}
		/// <summary>
		/// Creates every control, attaches all CheckedChanged and CheckStateChanged handlers, and
		/// adds the buttons, labels and checkbox to the group box under SuspendLayout. The
		/// constructor later detaches some of those handlers and overrides the positions in
		/// RedoUIControls.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.Menu = new MainMenu();

				this.ActionItemEnabled = true;
				this.CancelItemEnabled = true;

				this._radioButton7 = new System.Windows.Forms.RadioButton();
				this._radioButton6 = new System.Windows.Forms.RadioButton();
				this._radioButton5 = new System.Windows.Forms.RadioButton();
				this._radioButton4 = new System.Windows.Forms.RadioButton();
				this._radioButton3 = new System.Windows.Forms.RadioButton();
				this._radioButton2 = new System.Windows.Forms.RadioButton();
				this._radioButton1 = new System.Windows.Forms.RadioButton();
				this._groupBox1 = new GroupBox();
				this._label7 = new System.Windows.Forms.Label();
				this._label6 = new System.Windows.Forms.Label();
				this._label5 = new System.Windows.Forms.Label();
				this._label4 = new System.Windows.Forms.Label();
				this._label3 = new System.Windows.Forms.Label();
				this._label2 = new System.Windows.Forms.Label();
				this._label1 = new System.Windows.Forms.Label();
				this._checkBox1 = new System.Windows.Forms.CheckBox();
				this._groupBox1.SuspendLayout();

				this.Icon = _tpsRM.GetImage("tpu-restart32.png");
				// groupBox1
				this._groupBox1.Controls.Add(this._radioButton7);
				this._groupBox1.Controls.Add(this._radioButton6);
				this._groupBox1.Controls.Add(this._radioButton5);
				this._groupBox1.Controls.Add(this._radioButton4);
				this._groupBox1.Controls.Add(this._radioButton3);
				this._groupBox1.Controls.Add(this._radioButton2);
				this._groupBox1.Controls.Add(this._radioButton1);

				this._groupBox1.Controls.Add(this._label7);
				this._groupBox1.Controls.Add(this._label6);
				this._groupBox1.Controls.Add(this._label5);
				this._groupBox1.Controls.Add(this._label4);
				this._groupBox1.Controls.Add(this._label3);
				this._groupBox1.Controls.Add(this._label2);
				this._groupBox1.Controls.Add(this._label1);

				this._groupBox1.Controls.Add(this._checkBox1);
				this._groupBox1.Location = new System.Drawing.Point(8, 30);
				this._groupBox1.Name = "groupBox1";
				this._groupBox1.Size = new System.Drawing.Size(624, 280);

				// checkBox1
				this._checkBox1.Location = new System.Drawing.Point(32, 250);
				this._checkBox1.Size = new System.Drawing.Size(600, 22);
				this._checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
				this._checkBox1.Font = TpsFont.Font11b;

				// radioButton7
				this._radioButton7.Location = new System.Drawing.Point(32, 208);
				this._radioButton7.Size = new System.Drawing.Size(400, 22);
				this._radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
				this._radioButton7.Font = TpsFont.Font11b;

				// radioButton6
				this._radioButton6.Location = new System.Drawing.Point(32, 172);
				this._radioButton6.Size = new System.Drawing.Size(400, 22);
				this._radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
				this._radioButton6.Font = TpsFont.Font11b;

				// radioButton5
				this._radioButton5.Location = new System.Drawing.Point(32, 136);
				this._radioButton5.Size = new System.Drawing.Size(400, 22);
				this._radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
				this._radioButton5.Font = TpsFont.Font11b;
				// radioButton4
				this._radioButton4.Location = new System.Drawing.Point(32, 100);
				this._radioButton4.Size = new System.Drawing.Size(400, 22);
				this._radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
				this._radioButton4.Font = TpsFont.Font11b;

				// radioButton3
				this._radioButton3.Location = new System.Drawing.Point(32, 64);
				this._radioButton3.Size = new System.Drawing.Size(400, 22);
				this._radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
				this._radioButton3.Font = TpsFont.Font11b;
				
				// radioButton2
				this._radioButton2.Location = new System.Drawing.Point(32, 64);
				this._radioButton2.Size = new System.Drawing.Size(400, 22);
				this._radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
				this._radioButton2.Font = TpsFont.Font11b;

				// radioButton1
				this._radioButton1.Location = new System.Drawing.Point(32, 28);
				this._radioButton1.Size = new System.Drawing.Size(400, 22);
				this._radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
				this._radioButton1.Font = TpsFont.Font11b;

				// label7
				this._label7.Location = new System.Drawing.Point(170, 208);
				this._label7.Size = new System.Drawing.Size(440, 22);
				this._label7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label7.Font = TpsFont.Font11b;

				// label6
				this._label6.Location = new System.Drawing.Point(170, 172);
				this._label6.Size = new System.Drawing.Size(440, 22);
				this._label6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label6.Font = TpsFont.Font11b;

				// label5
				this._label5.Location = new System.Drawing.Point(170, 136);
				this._label5.Size = new System.Drawing.Size(440, 22);
				this._label5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label5.Font = TpsFont.Font11b;

				// label4
				this._label4.Location = new System.Drawing.Point(170, 100);
				this._label4.Size = new System.Drawing.Size(440, 22);
				this._label4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label4.Font = TpsFont.Font11b;
				// label3
				this._label3.Location = new System.Drawing.Point(170, 64);
				this._label3.Size = new System.Drawing.Size(440, 22);
				this._label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label3.Font = TpsFont.Font11b;

				// label2
				this._label2.Location = new System.Drawing.Point(170, 64);
				this._label2.Size = new System.Drawing.Size(440, 22);
				this._label2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label2.Font = TpsFont.Font11b;

				// label1
				this._label1.Location = new System.Drawing.Point(170, 28);
				this._label1.Size = new System.Drawing.Size(440, 22);
				this._label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
				this._label1.Font = TpsFont.Font11b;
                
                this.MainPanel.Controls.Add(this._groupBox1);
                this._groupBox1.ResumeLayout(false);
			}
			catch (GeneralException ex)
			{
				ExceptionHelp.ReThrowException(this, "InitializeComponent", ex);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "InitializeComponent", e);
			}
		}

		
		/// <summary>
		/// Writes _restartMode first and then checks the matching button, which clears its siblings
		/// in the same group box. A value not listed in the switch leaves the buttons as they were.
		/// Errors are passed to GenerateException.
		/// </summary>
		private void SetRestartModeRadioButtons(RestartModeType restartMode)
		{ 
			try
			{
				_restartMode = restartMode;

				switch (restartMode)
				{
					case RestartModeType.WarmStart:
						_radioButton1.Checked = true;
						break;
					case RestartModeType.IStart:
						_radioButton4.Checked = true;
						break;
					case RestartModeType.PStart:
						_radioButton5.Checked = true;
						break;
					case RestartModeType.XStart:
						_radioButton6.Checked = true;
						break;
					case RestartModeType.CStart:
						_radioButton7.Checked = true;
						break;
					case RestartModeType.BStart:
						_radioButton3.Checked = true;
						break;
					case RestartModeType.SStart:
						_radioButton2.Checked = true;
						break;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "SetRestartModeRadioButtons", ex);
			}
		}

		/// <summary>
		/// Acts only when this button becomes checked. The unchecked event raised on the previously
		/// selected button is ignored, so _restartMode always follows the newly checked button.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton1.Checked)
				{
					_restartMode = RestartModeType.WarmStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton1_CheckedChanged", ex);
			}
		}

		private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton4.Checked)
				{
					_restartMode = RestartModeType.IStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton4_CheckedChanged", ex);
			}
		}

		private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton5.Checked)
				{
					_restartMode = RestartModeType.PStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton5_CheckedChanged", ex);
			}
		} 

		private void radioButton6_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton6.Checked)
				{
					_restartMode = RestartModeType.XStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton6_CheckedChanged", ex);
			}
		} 

		/// <summary>
		/// Copies Checked directly, so unchecking also resets the flag to false.
		/// </summary>
		private void checkBox1_CheckStateChanged(object sender, System.EventArgs e)
		{
			try
			{
				_factoryResetSC = _checkBox1.Checked;
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "checkBox1_CheckStateChanged", ex);
			}
		}

		private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton7.Checked)
				{
					_restartMode = RestartModeType.CStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton7_CheckedChanged", ex);
			}
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton3.Checked)
				{
					_restartMode = RestartModeType.BStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton3_CheckedChanged", ex);
			}
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (_radioButton2.Checked)
				{
					_restartMode = RestartModeType.SStart;
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "radioButton2_CheckedChanged", ex);
			}
		}

		/// <summary>
		/// By the time this runs, the click has already toggled the checkbox. Forcing it back to
		/// false keeps it unchecked, and because the state handler is detached, _factoryResetSC
		/// stays false.
		/// </summary>
		private void uas_checkBox_Click(object sender, EventArgs e)
		{
			try
			{
				_checkBox1.Checked = false;
				GTPUMessageBox.Show(this, null, _tpsRM.GetString("VIEWUAS_TXT_ACCDENIEDMSG"), _tpsRM.GetString("VIEWRST_TXT_RHWARNING"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "uas_checkBox_Click", ex);
			}
		}
		/// <summary>
		/// By the time this runs, the click has already checked the locked button and unchecked the
		/// earlier one without touching _restartMode. Re-applying _restartMode re-checks the
		/// earlier button. Example: the mode is WarmStart and the user clicks button 4; button 1 is
		/// unchecked (its handler ignores that), then SetRestartModeRadioButtons(WarmStart) checks
		/// button 1 again.
		/// </summary>
		private void uas_radioButton_Click(object sender, EventArgs e)
		{
			try
			{
				SetRestartModeRadioButtons(_restartMode);
				GTPUMessageBox.Show(this, null, _tpsRM.GetString("VIEWUAS_TXT_ACCDENIEDMSG"), _tpsRM.GetString("VIEWRST_TXT_RHWARNING"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "uas_radioButton_Click", ex);
			}
		}

		/// <summary>Return the descriptive text for a restart mode type </summary>
		/// <param name="tpsRM">Resource class</param> 
		/// <param name="restartType">RestartModeType</param>
		/// <returns>string</returns> 
		internal static string RestartModeText(TpsResourceManager tpsRM, RestartModeType restartType)
		{
			// Starts as the empty string, which is also what any mode outside the switch returns.
			string restartMode = string.Empty;
			try
			{
				if (tpsRM != null)
				{
					switch (restartType)
					{
						case RestartModeType.BStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE6");
							break;

						case RestartModeType.CStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE5");
							break;

						case RestartModeType.IStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE2");
							break;

						case RestartModeType.PStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE3");
							break;

						case RestartModeType.SStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE7");
							break;

						case RestartModeType.WarmStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE1");
							break;

						case RestartModeType.XStart:
							restartMode = tpsRM.GetString("VIEWRST_TXT_MODE4");
							break;

						default:
							restartMode = string.Empty;
							break;
					}
				}
				else
				{
					// This throw is caught by the generic catch below and passed to
					// GenerateException.
					throw new ArgumentNullException(" Parameter tpsRM is null! ");
				} 
			}
			catch (GeneralException ex)
			{
				// The method is static, so the caller is identified by a string instead of this.
				ExceptionHelp.ReThrowException("TpsViewRestart.TpsRestartAdvanced", "RestartModeText", ex); 
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("TpsViewRestart.TpsRestartAdvanced", "RestartModeText", e);
			}
			return restartMode;
		}
	}
}
