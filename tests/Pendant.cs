/*
 * Test harness that starts the Restart view as the example does, but drives it by direct calls. It
 * writes VirtualController.xml and FPSystemSettings.xml into the test folder from its constructor
 * arguments, then redirects the console into a StringWriter and loads and installs the view
 * through Program.Load. Because those files and Console.Out are shared by the whole process, test
 * parallelization is disabled for the assembly. Log, Events and Warning expose the results, and
 * Dispose restores the console and disposes all open forms.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Linq;

using DRAVEVIO.Robotics.Taf.OVSys;
using DRAVEVIO.Robotics.Tps.Views;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the Restart view as the example does, on the virtual controller and pendant settings
	/// that a test gives, and keeps the console: the controller's event log and the message boxes.
	/// </summary>
	public sealed class Pendant : IDisposable
	{
		/// <summary>
		/// These are the rights granted by default. They are separated by spaces because the
		/// controller splits its lists on spaces.
		/// </summary>
		public const string AllRights = "UAS_SYSTEM_ADMINISTRATION UAS_RESTORE UAS_LOCK_SAFETY_CONFIG";
		/// <summary>
		/// Expected texts are read from the view's own string table, so assertions follow the
		/// resources rather than literal strings.
		/// </summary>
		private static ResourceManager _texts = new ResourceManager("TpsViewRestart.Resources.Strings", typeof(TpsViewRestart).Assembly);
		private StringWriter _log = new StringWriter();
		/// <summary>
		/// The console writer is captured here so that Dispose can put it back.
		/// </summary>
		private TextWriter _console = Console.Out;

		/// <summary>
		/// The defaults are: motors off, all rights, the safety module option, no mastership held
		/// elsewhere, no restart refusal, factory-reset result 0 and view level HIDE.
		/// </summary>
		public Pendant(string state = "Motoroff", string rights = AllRights, string options = "SAFETYMODULE", string heldElsewhere = "", string restartRefusal = "", int factoryResetResult = 0, string viewLevel = "HIDE")
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			// Both files are written before the view loads, so that they carry this test's values.
			new XElement("VirtualController",
				new XAttribute("SystemName", "TestCell"),
				new XAttribute("State", state),
				new XAttribute("Options", options),
				new XAttribute("Rights", rights),
				new XAttribute("MastershipHeldElsewhere", heldElsewhere),
				new XAttribute("RestartRefusal", restartRefusal),
				new XAttribute("FactoryResetResult", factoryResetResult)).Save(Path.Combine(folder, "VirtualController.xml"));
			new XElement("FPSystemSettings", new XElement("UASViewLevel", new XAttribute("level", viewLevel))).Save(Path.Combine(folder, "FPSystemSettings.xml"));
			// The console is redirected before Load, so that the log also holds any lines written
			// during install.
			Console.SetOut(this._log);
			ITacSetup setup = Program.Load(folder);
			this.Installed = setup.Install(new Site(), null);
			// The object that Install was called on is itself the view's dialog.
			this.View = (GTPUMasterDialog)setup;
			// Show is used instead of Application.Run, which returns control to the test; no
			// message loop runs, so everything happens through direct calls.
			this.View.Show();
		}

		public GTPUMasterDialog View { get; private set; }

		public bool Installed { get; private set; }

		public string Log
		{
			get { return this._log.ToString(); }
		}

		/// <summary>The controller's and the pendant's lines of the log, in order.</summary>
		public string[] Events
		{
			// This keeps only the controller and pendant lines and drops the message-box lines.
			get { return this.Log.Split('\n').Where(line => line.StartsWith("Controller:") || line.StartsWith("TPU:")).ToArray(); }
		}

		public string Warning
		{
			// The warning is taken as the first control of the main panel.
			get { return this.View.MainPanel.Controls[0].Text; }
		}

		public static string Text(string key)
		{
			return _texts.GetString(key);
		}

		public GTPUMasterDialog OpenAdvanced()
		{
			// The Advanced dialog opens modelessly over the view, so it is the last form that the
			// view owns.
			this.View.Menu.MenuItems[0].PerformClick();
			return (GTPUMasterDialog)this.View.OwnedForms.Last();
		}

		/// <summary>Picks a mode in the Advanced dialog, ticks the factory reset if asked, and confirms.</summary>
		public void Choose(string modeKey, bool factoryReset)
		{
			GTPUMasterDialog advanced = OpenAdvanced();
			Find<RadioButton>(advanced, Text(modeKey)).PerformClick();
			if (factoryReset)
			{
				Click(Find<CheckBox>(advanced, Text("VIEWRST_TXT_FACTORY_RESET")));
			}
			advanced.ActionItem.PerformClick();
		}

		/// <summary>
		/// This is a depth-first search in Controls order that matches the exact text; it returns
		/// the first match, or null when there is none.
		/// </summary>
		public static T Find<T>(Control parent, string text) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control is T && control.Text == text ? (T)control : Find<T>(control, text);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>A click as the user's tap makes it.</summary>
		public static void Click(Control control)
		{
			// This invokes the protected OnClick virtually through reflection, so a CheckBox
			// override runs and toggles the box as a tap would.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		public void Dispose()
		{
			Console.SetOut(this._console);
			// The forms are copied to a list first, because disposing a form removes it from
			// OpenForms during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				form.Dispose();
			}
			this.View.Dispose();
		}
	}
}
