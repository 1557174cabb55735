/*
 * Checks that a freshly installed view reports success, takes its title from the resources and
 * offers a warm start of the virtual system TestCell.
 */
using Xunit;

namespace Tests
{
	public class ViewTests
	{
		[Fact]
		public void ViewInstallsAndOffersAWarmStartOfTheNamedSystem()
		{
			using (Pendant pendant = new Pendant())
			{
				Assert.True(pendant.Installed);
				Assert.Equal(Pendant.Text("VIEWRST_TXT_TITLE"), pendant.View.Text);
				Assert.Contains("TestCell", pendant.Warning);
				Assert.Equal(string.Format(Pendant.Text("VIEWRST_TXT_WARMSTART"), "TestCell"), pendant.Warning);
				Assert.Equal(Pendant.Text("VIEWRST_TXT_CMDWARMSTART"), pendant.View.ActionItem.Text);
			}
		}
	}
}
