// Does the pendant framework's part for the Restart view: loads TpsViewRestart.dll, finds the view
// through its [TacStartPanelInfo], installs it with a site, shows it and uninstalls it when it closes.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Taf.OVSys;

namespace Example
{
	public class Site : ITafSite
	{
	}

	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			ITacSetup view = Load(AppDomain.CurrentDomain.BaseDirectory);
			view.Install(new Site(), null);
			Application.Run((Form)view);
			view.Uninstall();
		}

		/// <summary>
		/// Creates the view that the start-panel entry of TpsViewRestart.dll in the folder names.
		/// </summary>
		public static ITacSetup Load(string folder)
		{
			foreach (Type type in Assembly.LoadFrom(Path.Combine(folder, "TpsViewRestart.dll")).GetTypes())
			{
				foreach (TacStartPanelInfoAttribute info in type.GetCustomAttributes(typeof(TacStartPanelInfoAttribute), false))
				{
					return (ITacSetup)Assembly.LoadFrom(Path.Combine(folder, info.AssemblyFile)).CreateInstance(info.TypeName);
				}
			}
			throw new InvalidOperationException("TpsViewRestart.dll has no start-panel entry");
		}
	}
}
