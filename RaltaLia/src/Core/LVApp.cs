using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

namespace RaltaLia
{
	/// <summary>
	/// Application object of a process. Every instance is registered while it lives, so
	/// GetApp finds it by type; it is remoted to other processes, hence MarshalByRefObject.
	/// </summary>
	public class LVApp : MarshalByRefObject, IDisposable
	{
		private static readonly ArrayList sApps = new ArrayList();

		/// <summary>Main window of the process.</summary>
		protected Form mMainForm;
		/// <summary>Settings of the application, set by derived classes.</summary>
		protected LVCommonSettings mSettings;
		/// <summary>Handle of the window the application belongs to, zero if none.</summary>
		protected IntPtr mWndParent = IntPtr.Zero;

		/// <summary>Registers the new instance.</summary>
		public LVApp()
		{
			lock (sApps) sApps.Add(this);
		}

		/// <summary>Returns the newest live instance of type t (or derived from it), null if none.</summary>
		public static LVApp GetApp(Type t)
		{
			lock (sApps)
				for (int i = sApps.Count - 1; i >= 0; i--)
					if (t != null && t.IsInstanceOfType(sApps[i])) return (LVApp)sApps[i];
			return null;
		}

		/// <summary>Number of live instances of type t (or derived from it).</summary>
		public static int InstanceCount(Type t)
		{
			int count = 0;
			lock (sApps)
				foreach (LVApp app in sApps)
					if (t != null && t.IsInstanceOfType(app)) count++;
			return count;
		}

		public Form MainForm
		{
			get { return mMainForm; }
			set { mMainForm = value; }
		}

		public LVCommonSettings Settings
		{
			get { return mSettings; }
		}

		public IntPtr GetWndParent()
		{
			return mWndParent;
		}

		/// <summary>Opens the url in the default browser.</summary>
		public void OpenBrowser(string url)
		{
			Process.Start(url);
		}

		/// <summary>Opens the default mail client on a new message; cc and bcc may be null.</summary>
		public void OpenEmailClient(string to, string cc, string bcc, string subject, string body)
		{
			string mail = "mailto:" + to + "?subject=" + Uri.EscapeDataString(subject ?? "") + "&body=" + Uri.EscapeDataString(body ?? "");
			if (cc != null) mail += "&cc=" + cc;
			if (bcc != null) mail += "&bcc=" + bcc;
			Process.Start(mail);
		}

		/// <summary>Takes the instance out of the registry at once.</summary>
		public virtual void Dispose()
		{
			lock (sApps) sApps.Remove(this);
		}

		/// <summary>Remoted for the life of the process.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
