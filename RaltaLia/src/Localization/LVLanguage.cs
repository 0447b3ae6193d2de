using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace RaltaLia.Localization
{
	/// <summary>
	/// Language of the process and the translation tables: each assembly embeds one table,
	/// &lt;namespace&gt;.Resources.Translation.Strings, with satellite assemblies per culture.
	/// </summary>
	public static class LVLanguage
	{
		private const string TableSuffix = ".Resources.Translation.Strings.resources";
		private static readonly Hashtable sManagers = new Hashtable();
		private static CultureInfo sCulture = Thread.CurrentThread.CurrentUICulture;

		/// <summary>Raised after the language changed; the args are an LVTranslateEventArgs.</summary>
		public static event EventHandler Translate;

		/// <summary>Translatable container → its LVLanguagePropertyProvider.</summary>
		public static Hashtable LanguagePropertyProviderHashtable { get; } = new Hashtable();

		/// <summary>Translation table of the program (entry assembly), null if none.</summary>
		public static ResourceManager ResourceManager
		{
			get { return Assembly.GetEntryAssembly() == null ? null : GetTranslateResManager(Assembly.GetEntryAssembly()); }
		}

		/// <summary>Translation table of the assembly, null if it has none.</summary>
		public static ResourceManager GetTranslateResManager(Assembly asm)
		{
			lock (sManagers)
			{
				if (!sManagers.ContainsKey(asm))
				{
					ResourceManager manager = null;
					foreach (string name in asm.GetManifestResourceNames())
						if (name.EndsWith(TableSuffix))
							manager = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), asm);
					sManagers[asm] = manager;
				}
				return (ResourceManager)sManagers[asm];
			}
		}

		/// <summary>Text of the key in the current language, null if the key is missing.</summary>
		public static string GetText(string key, Assembly asm)
		{
			return GetText(key, asm, sCulture);
		}

		/// <summary>Text of the key in the culture, null if the key is missing.</summary>
		public static string GetText(string key, Assembly asm, CultureInfo culture)
		{
			return GetString(GetTranslateResManager(asm), key, culture);
		}

		/// <summary>Text of the key in the current language, null if the table or key is missing.</summary>
		internal static string GetString(ResourceManager manager, string key)
		{
			return GetString(manager, key, sCulture);
		}

		private static string GetString(ResourceManager manager, string key, CultureInfo culture)
		{
			try
			{
				return manager == null ? null : manager.GetString(key, culture);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		/// <summary>Switches the UI culture of the process and raises Translate.</summary>
		public static void SetLanguage(string cultureName)
		{
			sCulture = new CultureInfo(cultureName);
			Thread.CurrentThread.CurrentUICulture = sCulture;
			CultureInfo.DefaultThreadCurrentUICulture = sCulture;
			Translate?.Invoke(null, new LVTranslateEventArgs(ResourceManager, LanguagePropertyProviderHashtable));
		}

		/// <summary>Name of the current culture, e.g. "fr".</summary>
		public static string GetLanguage()
		{
			return sCulture.Name;
		}
	}

	/// <summary>A form or panel whose texts are translated from its assembly's table.</summary>
	public interface ITranslatableContainer
	{
		ResourceManager GetRessMgr();
	}

	public class LVTranslateEventArgs : EventArgs
	{
		public LVTranslateEventArgs(ResourceManager resourceManager, Hashtable languagePropertyProviders)
		{
			ResourceManager = resourceManager;
			LanguagePropertyProviders = languagePropertyProviders;
		}

		public ResourceManager ResourceManager { get; }
		/// <summary>Translatable container → its LVLanguagePropertyProvider.</summary>
		public Hashtable LanguagePropertyProviders { get; }
	}

	/// <summary>A culture as listed in a language choice; shown by its name.</summary>
	public class LVCultureInfo
	{
		public LVCultureInfo(CultureInfo cultureInfo)
		{
			CultureInfo = cultureInfo;
		}

		public CultureInfo CultureInfo { get; }

		public override string ToString()
		{
			return CultureInfo.Name;
		}
	}
}
