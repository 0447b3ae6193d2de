using System;

namespace RaltaLia
{
	public enum OnOffEnum { Off = 0, On = 1 }

	/// <summary>Keeps the values of OnOffEnum.</summary>
	public enum YesNoEnum { No = 0, Yes = 1 }

	public enum EnabledDisabledEnum { Disabled, Enabled }

	/// <summary>How a module reaches its hardware.</summary>
	public enum ModuleConnectionMode { ModnCon_None, StandAlone, Communication, Theory, OFFLINE, READ }

	/// <summary>Thrown during start-up to close the application.</summary>
	public class CloseAppRequest : Exception
	{
		public CloseAppRequest() { }
	}
}
