using RaltaLia.Util;

namespace RaltaLia
{
	/// <summary>Application made of modules; the start code loads one and sets it as CurrentModule.</summary>
	public class LVModularApp : LVApp
	{
		public LVModularApp() { }

		/// <summary>The loaded module.</summary>
		public LVModule CurrentModule { get; set; }

		/// <summary>The administrator settings of the application; none by default.</summary>
		public virtual LVXmlFileSettings GetXMLAdminSettings()
		{
			return null;
		}
	}

	/// <summary>Something to initialize after construction; 0 means success.</summary>
	public interface IInitializable
	{
		int Initialize();
	}
}
