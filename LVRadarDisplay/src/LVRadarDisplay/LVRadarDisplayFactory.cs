/*
 * Remotable factory that hands out the running radar display and a proxy for its main window,
 * chosen by interface name. CreateInstance matches only the short name of the requested type and
 * ignores args; the other IFactory members throw NotSupportedException.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.LVRadarDisplay;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Summary description for LVRadarDisplayFactory.
	/// </summary>
	public sealed class LVRadarDisplayFactory : MarshalByRefObject, IFactory
	{
		
		private System.Collections.Hashtable mRemoteObjects = new System.Collections.Hashtable();

		public LVRadarDisplayFactory()
		{
			Trace.WriteLine("Création d'une instance de " + this.GetType().FullName);
		}

		#region IFactory Members

		public object CreateInstance(Type interfaceType, object[] args)
		{
			string interfaceName = interfaceType.Name;
			object remoteObject = null;
			switch (interfaceName)
			{
				case "IInstrument":
					remoteObject = LVRadarDisplay.GetApp();
						break;
				// Yields null instead of a proxy when the application has no main form yet.
				case "IWindowsFormProxy":
					Form form = LVRadarDisplay.GetApp().MainForm;
					if (form != null)
					{
						remoteObject = new LVRdWindowsFormProxy(form);
					}
						break;

				// Any unknown interface name is treated as an error, not as a null result.
				default:
					throw new Exception("Le type " + interfaceType.FullName + " n'est pas connu de " + this.GetType().FullName);	
		}
			return remoteObject;
		}

		public object GetInstanceOf(Type type)
		{
			throw new NotSupportedException();
		}

		public object CreateMultiInstance(Type interfaceType, int index, object[] args)
		{
			throw new NotSupportedException();
		}

		public object GetMultiInstanceOf(Type type, int index)
		{
			throw new NotSupportedException();
		}

		public int GetNbInstance(Type type)
		{
			throw new NotSupportedException();
		}


		#endregion

		/// <summary>
		/// A null lease makes the remoting infrastructure keep this object alive indefinitely
		/// instead of letting it expire.
		/// </summary>
		public override object InitializeLifetimeService()
		{ 
			return null;
		}

		public void RemoveInstance(Type type, int index)
		{
			throw new NotSupportedException();
		}
	}
}
