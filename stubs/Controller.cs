// Stand-in for the controller connection: a virtual controller whose state is read from
// VirtualController.xml in the program's folder, and the framework's return codes. Each request,
// release, restart and reset is written to the console, as the controller's event log.
using System;
using System.IO;
using System.Xml.Linq;

using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;

namespace DRAVEVIO.Robotics.Dcl
{
	public enum MastershipResource
	{
		Motion,
		Configuration
	}

	public class Grant
	{
	}

	public class GeneralException : Exception
	{
		public GeneralException(string message, int returnCode) : base(message)
		{
			this.HResult = returnCode;
		}

		public GeneralException(string message, Exception inner) : base(message, inner)
		{
			this.HResult = inner.HResult;
		}
	}

	public class DclBase
	{
		public static bool WarmStart;
	}

	public class Controller : DclBase, IDisposable
	{
		public enum RestartModeType
		{
			WarmStart,
			IStart,
			PStart,
			XStart,
			CStart,
			BStart,
			SStart
		}

		public enum StateType
		{
			Init,
			Motoron,
			Motoroff
		}

		private string[] _options;
		private string[] _rights;
		private string[] _mastershipHeldElsewhere;
		private string _restartRefusal;
		private int _factoryResetResult;

		public Controller()
		{
			XElement settings = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VirtualController.xml"));
			this.SystemName = (string)settings.Attribute("SystemName");
			this.State = (StateType)Enum.Parse(typeof(StateType), (string)settings.Attribute("State"));
			this._options = List(settings, "Options");
			this._rights = List(settings, "Rights");
			this._mastershipHeldElsewhere = List(settings, "MastershipHeldElsewhere");
			this._restartRefusal = ((string)settings.Attribute("RestartRefusal") ?? string.Empty).Trim();
			this._factoryResetResult = (int)settings.Attribute("FactoryResetResult");
		}

		private static string[] List(XElement settings, string name)
		{
			return ((string)settings.Attribute(name) ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public string SystemName { get; private set; }

		public StateType State { get; private set; }

		public void RequestMaster(MastershipResource resource)
		{
			if (Array.IndexOf(this._mastershipHeldElsewhere, resource.ToString()) >= 0)
			{
				Console.WriteLine("Controller: {0} mastership refused, another client holds it", resource);
				throw new GeneralException(resource + " mastership is held by another client", (int)ReturnCodeRobAPI.ACCESS_DENIED);
			}
			Console.WriteLine("Controller: {0} mastership granted", resource);
		}

		public void ReleaseMaster(MastershipResource resource)
		{
			Console.WriteLine("Controller: {0} mastership released", resource);
		}

		public void Restart(RestartModeType mode)
		{
			if (this._restartRefusal.Length > 0)
			{
				int code = (int)Enum.Parse(typeof(ReturnCodeRobAPI), this._restartRefusal);
				Console.WriteLine("Controller: restart in mode {0} refused with code {1}", mode, code);
				throw new GeneralException("The controller refused the restart", code);
			}
			WarmStart = mode == RestartModeType.WarmStart;
			Console.WriteLine("Controller: restart in mode {0}", mode);
		}

		public int ResetSafetyControllerToFactoryDefault()
		{
			Console.WriteLine("Controller: safety controller reset to factory defaults, result {0}", this._factoryResetResult);
			return this._factoryResetResult;
		}

		public Grant CheckUASRights(string right)
		{
			return Array.IndexOf(this._rights, right) >= 0 ? new Grant() : null;
		}

		public bool IsOptionPresent(string option)
		{
			return Array.IndexOf(this._options, option) >= 0;
		}

		public void Dispose()
		{
		}
	}
}

namespace DRAVEVIO.Robotics.WinCore.TPAppFwk.Base
{
	public enum ReturnCodeRobAPI
	{
		ACCESS_DENIED = -1,
		DENIED_IN_SYSFAIL_STATE = -2
	}
}
