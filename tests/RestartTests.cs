/*
 * Checks the order of controller and pendant events that confirming the view produces, by
 * comparing the filtered console lines with expected sequences. A plain warm start takes Motion
 * and then Configuration mastership, restarts, and releases them in reverse order. Other tests
 * cover an I-start, mastership held by another client, restarts refused with various codes, and a
 * factory reset that runs, or fails, before the restart. Failures are checked through the
 * message-box lines in the full log.
 */
using System.Linq;

using Xunit;

namespace Tests
{
	public class RestartTests
	{
		/// <summary>
		/// This is the expected event sequence for a confirmed warm start with default settings.
		/// </summary>
		private static readonly string[] Restart =
		{
			"Controller: Motion mastership granted",
			"Controller: Configuration mastership granted",
			"Controller: restart in mode WarmStart",
			"Controller: Configuration mastership released",
			"Controller: Motion mastership released"
		};

		[Fact]
		public void RestartTakesMastershipRestartsAndReleasesIt()
		{
			using (Pendant pendant = new Pendant())
			{
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(Restart, pendant.Events);
			}
			// An I-start is expected to add a pendant reset after the restart and before the
			// mastership releases.
			using (Pendant pendant = new Pendant())
			{
				pendant.Choose("VIEWRST_TXT_MODE2", false);
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(new[]
				{
					"Controller: Motion mastership granted",
					"Controller: Configuration mastership granted",
					"Controller: restart in mode IStart",
					"TPU: the pendant resets",
					"Controller: Configuration mastership released",
					"Controller: Motion mastership released"
				}, pendant.Events);
			}
		}

		[Fact]
		public void MastershipHeldElsewhereStopsTheRestart()
		{
			// Configuration mastership is refused, so Motion is expected to be released again and
			// no restart to take place.
			using (Pendant pendant = new Pendant(heldElsewhere: "Configuration"))
			{
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(new[]
				{
					"Controller: Motion mastership granted",
					"Controller: Configuration mastership refused, another client holds it",
					"Controller: Motion mastership released"
				}, pendant.Events);
				Assert.Contains(": " + Pendant.Text("VIEWRST_TXT_RHWARNING") + ": " + Pendant.Text("VIEWRST_TXT_RESTARTREJECTMASTERHEADING"), pendant.Log);
			}
		}

		[Fact]
		public void MastershipHeldElsewhereStopsTheFactoryReset()
		{
			// With Motion refused first, nothing is granted, so no release is expected; the
			// message differs from the Configuration case.
			using (Pendant pendant = new Pendant(heldElsewhere: "Motion"))
			{
				pendant.Choose("VIEWRST_TXT_MODE1", true);
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(new[] { "Controller: Motion mastership refused, another client holds it" }, pendant.Events);
				Assert.Contains(": " + Pendant.Text("VIEWRST_TXT_RHWARNING") + ": " + Pendant.Text("VIEWRST_TXT_REQUESTMASTERREJECT"), pendant.Log);
			}
		}

		/// <summary>
		/// Enum.Parse accepts a numeric string, so "-5" becomes code -5, which is not a named
		/// value. Written as 32-bit hex it is 0xFFFFFFFB, and only such an unnamed code is expected
		/// to be appended to the message.
		/// </summary>
		[Theory]
		[InlineData("Init", "ACCESS_DENIED", "VIEWUAS_TXT_ACCDENIED", "VIEWUAS_TXT_ACCDENIEDMSG", "")]
		[InlineData("Init", "DENIED_IN_SYSFAIL_STATE", "VIEWRST_TXT_SYSFAIL_REJECT_CAPT", "VIEWRST_TXT_SYSFAIL_REJECT", "")]
		[InlineData("Init", "-5", "VIEWRST_TXT_RHWARNING", "VIEWRST_TXT_RESTARTFAILED", "\n\n0xFFFFFFFB")]
		[InlineData("Motoroff", "-5", "VIEWRST_TXT_RHWARNING", "VIEWRST_TXT_RESTARTFAILED", "\n\n0xFFFFFFFB")]
		public void ARefusedRestartReachesTheUser(string state, string refusal, string captionKey, string messageKey, string code)
		{
			using (Pendant pendant = new Pendant(state: state, restartRefusal: refusal))
			{
				pendant.View.ActionItem.PerformClick();
				string message = string.Format(Pendant.Text(messageKey), Pendant.Text("VIEWRST_TXT_MODE1")) + code;
				// The trailing newline makes sure that nothing, such as a code, follows the
				// message for the named codes.
				Assert.Contains(": " + Pendant.Text(captionKey) + ": " + message + "\n", pendant.Log);
				Assert.DoesNotContain("TPU: the pendant resets", pendant.Events);
			}
		}

		[Fact]
		public void TheFactoryResetRunsBeforeTheRestart()
		{
			using (Pendant pendant = new Pendant())
			{
				// Choose with true ticks the factory reset before confirming the warm start.
				pendant.Choose("VIEWRST_TXT_MODE1", true);
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(new[]
				{
					"Controller: Motion mastership granted",
					"Controller: Configuration mastership granted",
					"Controller: safety controller reset to factory defaults, result 0",
					"Controller: Configuration mastership released",
					"Controller: Motion mastership released"
				}, pendant.Events.Take(5));
				// After its own mastership cycle, the factory reset is expected to be followed by
				// the full warm-start sequence.
				Assert.Equal(Restart, pendant.Events.Skip(5));
			}
		}

		[Fact]
		public void AFailedFactoryResetStopsTheRestart()
		{
			// In the Init state, with reset result -1, the test expects only the reset line: no
			// mastership and no restart.
			using (Pendant pendant = new Pendant(state: "Init", factoryResetResult: -1))
			{
				pendant.Choose("VIEWRST_TXT_MODE1", true);
				pendant.View.ActionItem.PerformClick();
				Assert.Equal(new[] { "Controller: safety controller reset to factory defaults, result -1" }, pendant.Events);
				Assert.Contains(": " + Pendant.Text("VIEWRST_TXT_RHWARNING") + ": " + Pendant.Text("VIEWRST_TXT_FAILED_FACTORY_RESET_SC"), pendant.Log);
			}
		}
	}
}
