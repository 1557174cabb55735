// Stand-in for the pendant framework's services: resources, settings, and the interfaces and
// attributes by which it finds, installs and places a view.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace DRAVEVIO.Robotics.Tps.Resources
{
	/// <summary>
	/// Reads the texts and images that the calling assembly embeds.
	/// </summary>
	public class TpsResourceManager
	{
		private Assembly _assembly;
		private ResourceManager _strings;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TpsResourceManager()
		{
			this._assembly = Assembly.GetCallingAssembly();
			string strings = this._assembly.GetManifestResourceNames().First(name => name.EndsWith(".resources"));
			this._strings = new ResourceManager(Path.GetFileNameWithoutExtension(strings), this._assembly);
		}

		public string GetString(string key)
		{
			return this._strings.GetString(key);
		}

		public Image GetImage(string name)
		{
			string image = this._assembly.GetManifestResourceNames().FirstOrDefault(resource => resource.EndsWith("." + name));
			return image == null ? null : Image.FromStream(this._assembly.GetManifestResourceStream(image));
		}
	}
}

namespace DRAVEVIO.Robotics.Tps.Settings
{
	public enum UASViewLevelTypes
	{
		HIDE
	}

	/// <summary>
	/// The pendant's settings file: FPSystemSettings.xml in the program's folder when no file is named.
	/// </summary>
	public class TpsFPSystemSettings
	{
		private XDocument _settings;

		public TpsFPSystemSettings(string file)
		{
			this._settings = XDocument.Load(string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FPSystemSettings.xml") : file);
		}

		public string GetProperty(string element, string attribute)
		{
			XAttribute value = this._settings.Descendants(element).Select(found => found.Attribute(attribute)).FirstOrDefault(found => found != null);
			return value == null ? string.Empty : value.Value;
		}
	}
}

namespace DRAVEVIO.Robotics.Taf.Base
{
	public interface ITafSite
	{
	}
}

namespace DRAVEVIO.Robotics.Taf.OVSys
{
	public interface ITacSetup
	{
		bool Install(object tafSite, object initData);
		void Uninstall();
	}

	public enum TacStartPanelItemTag
	{
		StartPanelItem
	}

	public enum TacContainerType
	{
		Taskbar
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TacStartPanelInfoAttribute : Attribute
	{
		public TacStartPanelInfoAttribute(string textId, string assemblyFile, string typeName)
		{
			this.TextId = textId;
			this.AssemblyFile = assemblyFile;
			this.TypeName = typeName;
		}

		public string TextId { get; private set; }
		public string AssemblyFile { get; private set; }
		public string TypeName { get; private set; }
		public string ImagePath { get; set; }
		public TacStartPanelItemTag ItemTag { get; set; }
		public bool EnabledInSysFail { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TacAttribute : Attribute
	{
		public TacAttribute(TacContainerType containerType, string textId, string image)
		{
			this.ContainerType = containerType;
			this.TextId = textId;
			this.Image = image;
		}

		public TacContainerType ContainerType { get; private set; }
		public string TextId { get; private set; }
		public string Image { get; private set; }
	}
}
