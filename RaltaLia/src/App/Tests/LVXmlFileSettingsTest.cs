/*
 * Round-trips settings through a temporary XML file: an instance creates a root and a Language
 * node, then new instances and static path-based calls read back what reached the file.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Util;

namespace RaltaLia.Tests
{
	[TestClass]
	public class LVXmlFileSettingsTest
	{
		[TestMethod]
		public void AttributesAreWrittenAndReadBackFromTheFile()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
			try
			{
				LVXmlFileSettings settings = new LVXmlFileSettings(path);
				Assert.IsFalse(settings.FileExists());
				settings.CreateNode("", "Settings", null);
				settings.CreateNode("", "Settings", null); // a second root is not added
				settings.CreateNode("Settings", "Language", new string[] { "Value" });
				settings.ChangeAttribute("Settings", "Language", "Value", "en");
				// This static write replaces "en", so each later "fr" check proves the change
				// reached the file.
				LVXmlFileSettings.ChangeAttribute(path, "Settings", "Language", "Value", "fr");

				Assert.IsTrue(new LVXmlFileSettings(path).NodeExist("Language"));
				Assert.AreEqual("fr", LVXmlFileSettings.GetAttribute(path, "Settings", "Language", "Value"));
				Assert.AreEqual("fr", new LVXmlFileSettings(path).GetSetting("Language"));
				// An absent node and an absent file both yield null, not an exception.
				Assert.IsNull(LVXmlFileSettings.GetAttribute(path, "Settings", "Password", "Value"));
				Assert.IsNull(LVXmlFileSettings.GetAttribute(path + ".none", "Settings", "Language", "Value"));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
