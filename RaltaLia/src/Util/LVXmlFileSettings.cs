using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace RaltaLia.Util
{
	/// <summary>
	/// Settings kept in an xml file as nodes with attributes, e.g. &lt;Settings&gt;&lt;Language Value="en"/&gt;&lt;/Settings&gt;.
	/// Every change is saved at once.
	/// </summary>
	public class LVXmlFileSettings
	{
		private string mPath;
		private XmlDocument mDocument = new XmlDocument();

		/// <summary>Reads the file if it exists; otherwise the document stays empty until a node is created.</summary>
		public LVXmlFileSettings(string path)
		{
			mPath = path;
			if (FileExists()) mDocument.Load(path);
		}

		public bool FileExists()
		{
			return File.Exists(mPath);
		}

		/// <summary>True if a node of that name is anywhere in the document.</summary>
		public bool NodeExist(string node)
		{
			return mDocument.SelectSingleNode("//" + node) != null;
		}

		/// <summary>Adds a node with empty attributes under parent; parent "" adds the root, unless there is one already.</summary>
		public void CreateNode(string parent, string name, string[] attributes)
		{
			if (parent == "" && mDocument.DocumentElement != null) return;
			XmlNode parentNode = parent == "" ? (XmlNode)mDocument : mDocument.SelectSingleNode("//" + parent);
			XmlElement element = mDocument.CreateElement(name);
			foreach (string attribute in attributes ?? new string[0]) element.SetAttribute(attribute, "");
			parentNode.AppendChild(element);
			mDocument.Save(mPath);
		}

		/// <summary>Sets the attribute of the node parent/node and saves the file.</summary>
		public void ChangeAttribute(string parent, string node, string attribute, string value)
		{
			((XmlElement)mDocument.SelectSingleNode("//" + parent + "/" + node)).SetAttribute(attribute, value);
			mDocument.Save(mPath);
		}

		/// <summary>The Value attribute of the node of that name, null if absent.</summary>
		public string GetSetting(string name)
		{
			return (mDocument.SelectSingleNode("//" + name) as XmlElement)?.GetAttributeNode("Value")?.Value;
		}

		/// <summary>The attribute of parent/node in the file, null if the file, the node or the attribute is absent.</summary>
		public static string GetAttribute(string path, string parent, string node, string attribute)
		{
			LVXmlFileSettings settings = new LVXmlFileSettings(path);
			return (settings.mDocument.SelectSingleNode("//" + parent + "/" + node) as XmlElement)?.GetAttributeNode(attribute)?.Value;
		}

		public static void ChangeAttribute(string path, string parent, string node, string attribute, string value)
		{
			new LVXmlFileSettings(path).ChangeAttribute(parent, node, attribute, value);
		}

		/// <summary>One-way form of a password (SHA-256, Base64), the form in which it is stored and compared.</summary>
		public static string EncryptValue(string value)
		{
			using (SHA256 sha = SHA256.Create())
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
		}
	}
}

namespace RaltaLia.LVRtmAdmin
{
	/// <summary>AdminSettings.xml, written by LVRtmAdmin.exe: RTM address, encrypted password, default RTM model.</summary>
	public class XmlAdminSettings : RaltaLia.Util.LVXmlFileSettings
	{
		public XmlAdminSettings()
			: base(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Zallevia Didactic\\LVRts\\AdminSettings.xml")
		{
		}

		/// <summary>The model of RTM chosen by the administrator, e.g. "9431-30"; null if not set.</summary>
		public string GetDefaultRtmModel()
		{
			return GetSetting("DefaultRtmModel");
		}
	}
}
