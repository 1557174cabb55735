/*
 * Shows a restart dialog for the controller. It displays a warning that matches the chosen restart
 * mode and restarts the controller when the action item is tapped. The advanced menu opens
 * TpsRestartAdvanced, preset to the current mode; on an OK close, the chosen mode and
 * factory-reset flag are stored through SetRestartProperties. When the factory-reset flag is set,
 * ActionItem_Click resets the safety controller first and restarts only if that succeeded. Outside
 * the Init state, both the reset and the restart hold Motion and Configuration mastership, and
 * each finally block releases only what was obtained.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.Controls;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Windows;





using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;

using System.Text;
using System.Drawing;

//TAC
using DRAVEVIO.Robotics.Taf.OVSys;

using MenuItem = DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem;
using MainMenu = DRAVEVIO.Robotics.Tps.Windows.Forms.MainMenu;

namespace DRAVEVIO.Robotics.Tps.Views
{
	/// <summary>
	/// Registers the view on the start panel and taskbar; EnabledInSysFail = true keeps the start
	/// panel entry available in system-failure state, and RestartController has a branch for the
	/// DENIED_IN_SYSFAIL_STATE rejection.
	/// </summary>
	[TacStartPanelInfo("VIEWRST_TXT_ABBMENU", "TpsViewRestart.dll", "DRAVEVIO.Robotics.Tps.Views.TpsViewRestart", ImagePath = "tpu-restart32.png", ItemTag = TacStartPanelItemTag.StartPanelItem, EnabledInSysFail = true)]
	[TacAttribute(TacContainerType.Taskbar, "VIEWRST_TXT_TASKBAR", "tpu-restart16.png")]
	public class TpsViewRestart : GTPUMasterDialog, ITacSetup
	{
		#region Member variables
		private ITafSite _itafSite;
		/// <summary>
		/// Set only through SetRestartProperties; when true, ActionItem_Click runs FactoryResetSC
		/// before restarting.
		/// </summary>
		private bool _factoryReset = false;
		/// <summary>
		/// Mode passed to Controller.Restart and used to preselect the mode in the advanced dialog.
		/// </summary>
		private Controller.RestartModeType _restartMode;
		private Label _warning;
		private Label _description;
		private MenuItem _menuItemAdvanced;
		private TpsResourceManager _tpsRM;
		/// <summary>
		/// Created in the constructor and shared with TpsRestartAdvanced; disposed in Dispose.
		/// </summary>
		private Controller _controller;
		#endregion

		#region Private member functions

		/// <summary>
		/// Stores both values first, so the restart uses them even if building the texts below
		/// throws. Each known mode selects a localized warning and a matching action button label.
		/// </summary>
		private void SetRestartProperties(Controller.RestartModeType restartMode, bool factoryReset)
		{
			this._factoryReset = factoryReset;
			this._restartMode = restartMode;

			try
			{
				string warningText;
				switch (this._restartMode)
				{
					case Controller.RestartModeType.WarmStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_WARMSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_CMDWARMSTART");
						break;
					case Controller.RestartModeType.IStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_ISTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE2");
						break;
					case Controller.RestartModeType.PStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_PSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE3");
						break;
					case Controller.RestartModeType.XStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_XSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE4");
						break;
					case Controller.RestartModeType.CStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_CSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE5");
						break;
					case Controller.RestartModeType.BStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_BSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE6");
						break;
					case Controller.RestartModeType.SStart:
						warningText = _tpsRM.GetString("VIEWRST_TXT_SSTART");
						ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_MODE7");
						break;
					// An unlisted mode gets the warm start warning but keeps whatever action
					// button label was already shown.
					default:
						warningText = _tpsRM.GetString("VIEWRST_TXT_WARMSTART");
						break;
				}

				// The warning resource is used as a format string whose {0} is filled with the
				// controller's system name.
				_warning.Text = String.Format(warningText, this._controller.SystemName);
				if (factoryReset)
				{
					// With factory reset selected, an extra warning follows after a blank line;
					// without it, the text is rebuilt from scratch, so an earlier reset warning
					// disappears.
					_warning.Text = _warning.Text + "\n\n" + _tpsRM.GetString("VIEWRST_TXT_WARNING_FACTORY_RESET");
				}
			}
			catch(GeneralException gex)
			{
				ExceptionHelp.ReThrowException(this, "SetRestartProperties", gex);
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "SetRestartProperties", ex);
			}
		}
		#endregion

		#region Public member functions

		/// <summary>
		/// The resource manager must exist before InitializeComponent, which reads the icon and the
		/// action item text from it.
		/// </summary>
		public TpsViewRestart()
		{
			try
			{
				this._controller = new Controller();
				this._tpsRM = new TpsResourceManager();

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				//
				// Initialize attributes
				//
				this._description.Text = _tpsRM.GetString("VIEWRST_TXT_UNDONE");

				this.Text = _tpsRM.GetString("VIEWRST_TXT_TITLE");
				this._menuItemAdvanced.Text = _tpsRM.GetString("VIEWRST_TXT_ADVCMD");
				// Starts in warm start mode without factory reset, replacing the placeholder
				// English warning set during component setup.
				SetRestartProperties(Controller.RestartModeType.WarmStart, false);
				Name = "Restart";
			}
			catch(GeneralException gex)
			{
				ExceptionHelp.ReThrowException(this, "TpsViewRestart", gex);
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "TpsViewRestart", ex);
			}
		}


		/// <summary>
		/// The IsDisposed check makes a second call do nothing; the fields are nulled after
		/// disposal so later code sees null rather than a disposed object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!IsDisposed)
				{
					if (disposing)
					{
						if (_warning != null) _warning.Dispose();
						_warning = null;
						if (_description != null) _description.Dispose();
						_description = null;
						if (this._controller != null) this._controller.Dispose();
						this._controller = null;
					}
					base.Dispose(disposing);
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "Dispose", ex);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		//
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor
		//
		private void InitializeComponent()
		{
			try
			{
				MainMenu mainMenu = new MainMenu();
				Menu = mainMenu;
				this._warning = new Label();
				this._description = new Label();
				this._menuItemAdvanced = new MenuItem();
				this.Icon = _tpsRM.GetImage("tpu-restart32.png");

				//
				// _menuItemAdvanced
				// 
				this._menuItemAdvanced.Click += new System.EventHandler(this.menuItemAdvanced_CmdBarItemPressed);
				mainMenu.MenuItems.Add(this._menuItemAdvanced);

				CancelItemEnabled = true;
				CancelItem.Text = String.Empty;
				this.CancelItem.Enabled = false;

				ActionItemEnabled = true;
				ActionItem.Text = _tpsRM.GetString("VIEWRST_TXT_CMDWARMSTART");

				// _warning
				// 
				_warning.Location = new System.Drawing.Point(100, 30);
				this._warning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
				this._warning.Size = new System.Drawing.Size(460, 206);
				this._warning.Text = "Tap Restart to restart the controller using the current system.";
				this._warning.Font = TpsFont.Font14;

				//
				// _description
				//
				this._description.Location = new System.Drawing.Point(70, 259);
				this._description.TextAlign = System.Drawing.ContentAlignment.TopCenter;
				this._description.Size = new System.Drawing.Size(500, 48);
				this._description.Text = "This operation cannot be undone.";
				this._description.Font = TpsFont.Font14;

				//
				// TpsViewRestart
				//
				MainPanel.Controls.Add(this._warning);
				MainPanel.Controls.Add(this._description);
                
			}
			catch(GeneralException gex)
			{
				ExceptionHelp.ReThrowException(this, "InitializeComponent", gex);
			}
			catch (Exception ex)
			{
				ExceptionHelp.GenerateException(this, "InitializeComponent", ex);
			}
		}
		#endregion

		#region Implementation of ITacSetup

		/// <summary>
		/// Method is invoked by tpsDTE when uninstalling a component
		/// </summary>
		public void Uninstall()
		{
		}

		/// <summary>
		/// Called by tpsDTE when component is installed
		/// </summary>
		/// <param name="tafSite"></param>
		/// <param name="initData"></param>
		/// <returns>true, if component is installable</returns>
		public bool Install(object tafSite, object initData)
		{
			// Keeps the site reference and always reports the component as installable.
			_itafSite = (ITafSite)tafSite;
			return true;
		}

		#endregion

		#region Main menu event handlers

		/// <summary>
		/// Opens the advanced dialog on the shared resource manager and controller, preset to the
		/// current mode; the choice is picked up in Advanced_Closed.
		/// </summary>
		private void menuItemAdvanced_CmdBarItemPressed(object sender, EventArgs e)
		{
			try
			{
				TpsRestartAdvanced advanced = new DRAVEVIO.Robotics.Tps.Controls.TpsRestartAdvanced(_tpsRM, this._controller);
				advanced.RestartMode = this._restartMode;
				// Subscribed before ShowMe so the close is not missed.
				advanced.Closed += new System.EventHandler(this.Advanced_Closed);
				advanced.ShowMe(this);
			}
			catch(GeneralException gex)
			{
				ExceptionHelp.ReThrowException(this, "menuItemAdvanced_CmdBarItemPressed", gex);
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "menuItemAdvanced_CmdBarItemPressed", ex);
			}
		}

		/// <summary>
		/// Only an OK result changes the mode and factory-reset flag; any other result leaves them
		/// as they were. The dialog is disposed in both cases.
		/// </summary>
		private void Advanced_Closed(object sender, System.EventArgs e)
		{
			try
			{
				TpsRestartAdvanced advanced = (TpsRestartAdvanced)sender;
				if (advanced.DialogResult == DialogResult.OK)
				{
					SetRestartProperties(advanced.RestartMode, advanced.FactoryResetSC);
				}
				advanced.Dispose();
			}
			catch(GeneralException gex)
			{
				ExceptionHelp.ReThrowException(this, "Advanced_Closed", gex);
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "Advanced_Closed", ex);
			}
		}

		/// <summary>
		/// Appends the code as eight uppercase hex digits in two's complement, so -1 gives
		/// "0xFFFFFFFF" and 255 gives "0x000000FF".
		/// </summary>
		private string GetRestartErrorMessage(int hResult)
		{
			return String.Format(
				"{0}\n\n0x{1:X8}",
				_tpsRM.GetString("VIEWRST_TXT_RESTARTFAILED"),
				hResult);
		}

		/// <summary>
		/// Factory reset runs first when selected; if FactoryResetSC returns false, the restart is
		/// skipped.
		/// </summary>
		protected override void ActionItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				string message = _tpsRM.GetString("VIEWRST_TXT_CONFIRMWARMSTART");
				string caption = _tpsRM.GetString("VIEWRST_TXT_CONFIRMWSTARTCAPTION");
				Image image = _tpsRM.GetImage("tpu-restart32.png");

				bool doRestart = true;
				if (_factoryReset)
				{
					// Reset to factory default
					doRestart = FactoryResetSC();
				}
				if (doRestart)
				{
					// Do restart
					RestartController();
				}
			}
			catch (Exception ex)
			{
				ExceptionHelp.HandleException(this, "ActionItem_Click", ex);
			}
		}

		/// <summary>
		/// Restarts the controller
		/// </summary>
		private void RestartController()
		{
			// These flags record which mastership was actually granted, so finally releases only
			// that.
			bool requestMotion = false;
			bool requestConfiguration = false;

			try
			{
				// Outside the Init state, Motion and Configuration mastership are requested before
				// restarting; in Init, the restart is attempted directly.
				if (this._controller.State != DRAVEVIO.Robotics.Dcl.Controller.StateType.Init)
				{
					try
					{
						// If Motion is granted but Configuration is refused, requestMotion is
						// already true, so finally still releases Motion after the early return.
						this._controller.RequestMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Motion);
						requestMotion = true;

						this._controller.RequestMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Configuration);
						requestConfiguration = true;
					}
					catch (GeneralException)
					{
						GTPUMessageBox.Show(this,
							null,
							_tpsRM.GetString("VIEWRST_TXT_RESTARTREJECTMASTERHEADING"),
							_tpsRM.GetString("VIEWRST_TXT_RHWARNING"),
							MessageBoxIcon.Exclamation,
							MessageBoxButtons.OK);
						// Returning here still runs the finally block.
						return;
					}

					try
					{
						//
						// Do restart
						//
						this._controller.Restart(_restartMode);

						// Wait for a second to return "Restarting" demand on FlexPendant
						System.Threading.Thread.Sleep(1000);

						// In this branch TPU.Reset runs only when DclBase.WarmStart is false; the
						// Init branch calls it unconditionally.
						if (!DclBase.WarmStart)
						{
							TPU.Reset();
						}
					}
					catch (GeneralException gex)
					{
						string message = String.Empty;
						string caption = String.Empty;
 
						// Only ACCESS_DENIED gets its own text; every other code shows the generic
						// failure with the hex value.
						ReturnCodeRobAPI exceptionCode = (ReturnCodeRobAPI) gex.HResult;

						switch (exceptionCode)
						{
							case ReturnCodeRobAPI.ACCESS_DENIED:
								message = _tpsRM.GetString("VIEWUAS_TXT_ACCDENIEDMSG");
								caption = _tpsRM.GetString("VIEWUAS_TXT_ACCDENIED");
								break;
							default:
								message = GetRestartErrorMessage(gex.HResult);
								caption = _tpsRM.GetString("VIEWRST_TXT_RHWARNING");
								break;
						}
						GTPUMessageBox.Show(this, null, message, caption, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
						return;
					}
				}
				else
				{

					try
					{
						this._controller.Restart(_restartMode);
						TPU.Reset();

					}
					catch (GeneralException gex)
					{
						string message = String.Empty;
						MessageBoxIcon messageIcon = MessageBoxIcon.None;
						string caption = String.Empty;
				
						ReturnCodeRobAPI exceptionCode = (ReturnCodeRobAPI)gex.HResult;

						switch (exceptionCode)
						{
							case ReturnCodeRobAPI.ACCESS_DENIED:
								message = _tpsRM.GetString("VIEWUAS_TXT_ACCDENIEDMSG");
								caption = _tpsRM.GetString("VIEWUAS_TXT_ACCDENIED");
								messageIcon = MessageBoxIcon.Asterisk;
								break;
							// The message names the rejected mode when RestartModeText returns a
							// non-empty string; otherwise it falls back to the generic failure
							// with the hex code.
							case ReturnCodeRobAPI.DENIED_IN_SYSFAIL_STATE:
								{
									string restartModeTxt = TpsRestartAdvanced.RestartModeText(
										_tpsRM, this._restartMode);
									if (restartModeTxt != string.Empty)
									{
										message = String.Format(
											_tpsRM.GetString("VIEWRST_TXT_SYSFAIL_REJECT"),
											restartModeTxt);
									}
									else
									{
										message = GetRestartErrorMessage(gex.HResult);
									}
									caption = _tpsRM.GetString("VIEWRST_TXT_SYSFAIL_REJECT_CAPT");
									messageIcon = MessageBoxIcon.Hand;
								}
								break;
							default:
								message = GetRestartErrorMessage(gex.HResult);
								caption = _tpsRM.GetString("VIEWRST_TXT_RHWARNING");
								messageIcon = MessageBoxIcon.Exclamation;
								break;
						}

							// Unlike the non-Init branch, the icon differs per case: Asterisk for
							// access denied, Hand for system failure, Exclamation otherwise.
							GTPUMessageBox.Show(this,
							null,
							message,
							caption,
							messageIcon,
							MessageBoxButtons.OK);
					}
				}

			}
			catch (Exception ex)
			{
				// Exceptions other than the ones handled above end here, and finally still
				// releases any mastership held.
				ExceptionHelp.HandleException(this, "RestartController", ex);
			}
			finally
			{
				// Released in reverse order of request: Configuration, then Motion.
				if (requestConfiguration)
				{
					this._controller.ReleaseMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Configuration);
				}
				if (requestMotion)
				{
					this._controller.ReleaseMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Motion);
				}
			}
		}

		/// <summary>
		/// Returns true only when ResetSafetyControllerToFactoryDefault returns zero or more. A
		/// mastership refusal, a negative result or an exception each shows a message and returns
		/// false, and mastership handling matches RestartController.
		/// </summary>
		private bool FactoryResetSC()
		{
			bool requestMotion = false;
			bool requestConfiguration = false;
			bool didReset = false;

			try
			{
				if (this._controller.State != DRAVEVIO.Robotics.Dcl.Controller.StateType.Init)
				{
					try
					{
						this._controller.RequestMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Motion);
						requestMotion = true;

						this._controller.RequestMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Configuration);
						requestConfiguration = true;
					}
					catch (GeneralException)
					{
						GTPUMessageBox.Show(this,
							null,
							_tpsRM.GetString("VIEWRST_TXT_REQUESTMASTERREJECT"),
							_tpsRM.GetString("VIEWRST_TXT_RHWARNING"),
							MessageBoxIcon.Exclamation,
							MessageBoxButtons.OK);
						// didReset is still false here; the finally block releases Motion if it
						// was granted before Configuration was refused.
						return didReset;
					}

					// A negative return counts as failure, so -1 shows the message and returns
					// false, while 0 counts as success.
					int result = this._controller.ResetSafetyControllerToFactoryDefault();
					if (result < 0)
					{
						GTPUMessageBox.Show(this,
						null,
						_tpsRM.GetString("VIEWRST_TXT_FAILED_FACTORY_RESET_SC"),
						_tpsRM.GetString("VIEWRST_TXT_RHWARNING"),
						MessageBoxIcon.Exclamation,
						MessageBoxButtons.OK);
						didReset = false;
					}
					else
					{
						didReset = true;
					}
				}
				else
				{
					// In the Init state, the reset is attempted without requesting mastership.
					int result = this._controller.ResetSafetyControllerToFactoryDefault();
					if (result < 0)
					{
						GTPUMessageBox.Show(this,
						null,
						_tpsRM.GetString("VIEWRST_TXT_FAILED_FACTORY_RESET_SC"),
						_tpsRM.GetString("VIEWRST_TXT_RHWARNING"),
						MessageBoxIcon.Exclamation,
						MessageBoxButtons.OK);
						didReset = false;
					}
					else
					{
						didReset = true;
					}
				}
			}
			catch (Exception ex)
			{
				// The failure message is shown before HandleException, so the user sees the reset
				// failure text whatever the exception was.
				GTPUMessageBox.Show(this,
					null,
					_tpsRM.GetString("VIEWRST_TXT_FAILED_FACTORY_RESET_SC"),
					_tpsRM.GetString("VIEWRST_TXT_RHWARNING"),
					MessageBoxIcon.Exclamation,
					MessageBoxButtons.OK);
				didReset = false;
				ExceptionHelp.HandleException(this, "FactoryResetSC", ex);
			}

			finally
			{
				if (requestConfiguration)
				{
					this._controller.ReleaseMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Configuration);
				}
				if (requestMotion)
				{
					this._controller.ReleaseMaster(DRAVEVIO.Robotics.Dcl.MastershipResource.Motion);
				}
			}
			// Reached after finally has released mastership; ActionItem_Click uses this value to
			// decide whether to restart.
			return didReset;
		}
		#endregion
	}
}
