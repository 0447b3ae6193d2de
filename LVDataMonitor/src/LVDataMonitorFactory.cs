using System;
using System.Diagnostics;
using System.Collections;
using RaltaLia;
using RaltaLia.AcqInterfaces;



namespace RaltaLia.SyriLio.LVDataMonitor
{
	/// <summary>
	/// Classe logique du gestionnaire d'instances. Cette classe est appelée au niveau
	/// acquisition ou à la couche de présentation
	/// </summary>
	
	public sealed class LVDataMonitorFactory : MarshalByRefObject, IFactory
	{
		// Liste des objets distants instanciés par le service
		// Clé : le type de l'interface de l'objet
		// Ces objets sont propres à chaque sandbox
		private Hashtable mRemoteObjects = new Hashtable();

		#region Constructeur
		public LVDataMonitorFactory()
		{
			Trace.WriteLine("Création d'une instance de " +
				this.GetType().FullName);
		}
		#endregion

		#region Interface IFactory
		/// <summary>
		/// Instancie une classe qui implante une certaine interface
		/// </summary>
		/// <param name="interfaceType">Type de l'interface demandée</param>
		/// <param name="args">Paramètres du constructeur</param>
		/// <returns>Une instance de l'objet distant</returns>
		public object CreateInstance(Type interfaceType, object[] args)
		{
			// Récupère le nom de l'interface
			string InterfaceName = interfaceType.Name;

			// Variable de retour
			object WorkingObject = null;

			// Dispatch is by the interface's short name only, so two interfaces with the same name
			// in other namespaces are treated alike.
			switch (InterfaceName)
			{
				case "IInstrument"
					:
					// Necessaire dans le cadre d'une utilisation "Staddaloneapli"
					//Dépendance sur le Facade
					WorkingObject = (LVDataMonitor)LVApp.GetApp(typeof(LVDataMonitor));
					break;

				case "IWindowsFormProxy"
					:
					System.Windows.Forms.Form mainForm = LVDataMonitor.GetApp().MainForm;
					// When the main form is absent, null is returned instead of a proxy.
					if (mainForm != null)
					{
						// Crée l'objet proxy
						WorkingObject = new LVDataMonitorFormProxy(mainForm);
					}
					break;

				// Any other interface name throws, so callers must ask only for the two names
				// above.
				default
					: throw new Exception("Le type " + interfaceType.FullName +
						" n'est pas connu de " + this.GetType().FullName);
			}
			// Retourne l'objet demandé
			return WorkingObject;
		}

		public object GetInstanceOf(Type type)
		{
			throw new NotImplementedException();
		}

		public object CreateMultiInstance(Type interfaceType, int index, object[] args)
		{
			throw new NotImplementedException();
		}

		public object GetMultiInstanceOf(Type type, int index)
		{
			throw new NotImplementedException();
		}

		public int GetNbInstance(Type type)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// A null lease keeps this remoted factory alive for the life of its AppDomain.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Retourne null pour que le service de gestion
			// du cycle de vie soit infini
			return null;
		}

		public void RemoveInstance(Type type, int index)
		{

			throw new NotImplementedException();
		}
		#endregion
	}
}
