/*
 * Tests the Restart view's Advanced dialog through the Pendant harness. Each test builds a pendant
 * from its own virtual controller and settings files, opens the dialog from the view's first menu
 * item, and checks which restart modes and whether the factory-reset box are shown, enabled or
 * accepted. Controls are found by their localized text, so the helpers look them up by resource
 * key. Confirming is expected to carry the chosen mode into the main view's warning and action
 * item, and cancelling is expected to leave both as they were.
 */
using System.Windows.Forms;

using DRAVEVIO.Robotics.Tps.Windows.Forms;
using Xunit;

namespace Tests
{
	public class AdvancedTests
	{
		/// <summary>
		/// Find gives null when no radio button has that text, so a missing mode fails the test
		/// with a NullReferenceException rather than with an assertion.
		/// </summary>
		private static RadioButton Mode(GTPUMasterDialog advanced, string modeKey)
		{
			return Pendant.Find<RadioButton>(advanced, Pendant.Text(modeKey));
		}

		private static CheckBox FactoryReset(GTPUMasterDialog advanced)
		{
			return Pendant.Find<CheckBox>(advanced, Pendant.Text("VIEWRST_TXT_FACTORY_RESET"));
		}

		[Fact]
		public void OkAppliesTheChosenModeAndCancelLeavesTheView()
		{
			using (Pendant pendant = new Pendant())
			{
				GTPUMasterDialog advanced = pendant.OpenAdvanced();
				Assert.True(Mode(advanced, "VIEWRST_TXT_MODE1").Checked);
				// X-start and C-start are offered on the pendant's own operating system only.
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE4").Visible);
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE5").Visible);
				Mode(advanced, "VIEWRST_TXT_MODE3").PerformClick();
				// CheckBox has no PerformClick, so the click is raised through Pendant.Click,
				// which also lets the box toggle itself.
				Pendant.Click(FactoryReset(advanced));
				advanced.ActionItem.PerformClick();

				// The expected text is the P-start warning formatted with the system name, then a
				// blank line, then the factory-reset warning.
				string warning = string.Format(Pendant.Text("VIEWRST_TXT_PSTART"), "TestCell") + "\n\n" + Pendant.Text("VIEWRST_TXT_WARNING_FACTORY_RESET");
				Assert.Equal(warning, pendant.Warning);
				Assert.Equal(Pendant.Text("VIEWRST_TXT_MODE3"), pendant.View.ActionItem.Text);
				// Closing a dialog shown modelessly disposes it, so this shows that OK closed the
				// dialog.
				Assert.True(advanced.IsDisposed);

				advanced = pendant.OpenAdvanced();
				// The reopened dialog is expected to start from the mode confirmed last time.
				Assert.True(Mode(advanced, "VIEWRST_TXT_MODE3").Checked);
				Mode(advanced, "VIEWRST_TXT_MODE2").PerformClick();
				advanced.CancelItem.PerformClick();

				// After Cancel, the I-start pick is expected to be dropped and the P-start warning
				// and action text to remain.
				Assert.Equal(warning, pendant.Warning);
				Assert.Equal(Pendant.Text("VIEWRST_TXT_MODE3"), pendant.View.ActionItem.Text);
				Assert.True(advanced.IsDisposed);
			}
		}

		[Fact]
		public void AMissingRightIsHiddenAtTheHideLevel()
		{
			// With no rights, CheckUASRights finds nothing, and at view level HIDE only the warm
			// start is expected to remain visible.
			using (Pendant pendant = new Pendant(rights: "", viewLevel: "HIDE"))
			{
				GTPUMasterDialog advanced = pendant.OpenAdvanced();
				Assert.True(Mode(advanced, "VIEWRST_TXT_MODE1").Visible);
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE2").Visible);
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE3").Visible);
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE6").Visible);
				Assert.False(Mode(advanced, "VIEWRST_TXT_MODE7").Visible);
				Assert.False(FactoryReset(advanced).Visible);
			}
		}

		[Fact]
		public void AMissingRightIsRefusedOnClickAtOtherLevels()
		{
			// At any level other than HIDE, the test expects a mode without its right to stay
			// visible but to refuse the click.
			using (Pendant pendant = new Pendant(rights: "", viewLevel: "SHOW"))
			{
				GTPUMasterDialog advanced = pendant.OpenAdvanced();
				RadioButton iStart = Mode(advanced, "VIEWRST_TXT_MODE2");
				Assert.True(iStart.Visible);
				iStart.PerformClick();
				Assert.False(iStart.Checked);
				Assert.True(Mode(advanced, "VIEWRST_TXT_MODE1").Checked);
				CheckBox factoryReset = FactoryReset(advanced);
				Pendant.Click(factoryReset);
				Assert.False(factoryReset.Checked);
				advanced.ActionItem.PerformClick();

				// Each refusal is expected as a message box whose console line ends with this
				// caption and text.
				string refusal = ": " + Pendant.Text("VIEWRST_TXT_RHWARNING") + ": " + Pendant.Text("VIEWUAS_TXT_ACCDENIEDMSG");
				// Splitting on the refusal text and subtracting one counts its occurrences: one
				// for the I-start click and one for the factory-reset click.
				Assert.Equal(2, pendant.Log.Split(new[] { refusal }, System.StringSplitOptions.None).Length - 1);
				Assert.Equal(string.Format(Pendant.Text("VIEWRST_TXT_WARMSTART"), "TestCell"), pendant.Warning);
				Assert.Equal(Pendant.Text("VIEWRST_TXT_CMDWARMSTART"), pendant.View.ActionItem.Text);
			}
		}

		[Fact]
		public void WithoutTheSafetyModuleThereIsNoFactoryReset()
		{
			// With an empty option list, IsOptionPresent is false for the safety module.
			using (Pendant pendant = new Pendant(options: ""))
			{
				Assert.False(FactoryReset(pendant.OpenAdvanced()).Visible);
			}
		}

		[Fact]
		public void WithTheMotorsOnTheCurrentModeIsDisabled()
		{
			// In the Motoron state, P-start is expected to be listed but disabled.
			using (Pendant pendant = new Pendant(state: "Motoron"))
			{
				RadioButton pStart = Mode(pendant.OpenAdvanced(), "VIEWRST_TXT_MODE3");
				Assert.True(pStart.Visible);
				Assert.False(pStart.Enabled);
			}
		}
	}
}
