namespace RaltaLia
{
	/// <summary>A module whose work is kept in files, through its LVFileManager.</summary>
	public abstract class LVFileModule : LVModule
	{
		private LVFileManager mFileManager = new LVFileManager();

		public LVFileManager FileManager { get { return mFileManager; } }
	}

	/// <summary>How a file module's documents are written to files.</summary>
	public class LVFileManager
	{
		/// <summary>True when the module serializes its documents itself.</summary>
		public bool ExternSerialize { get; set; }

		/// <summary>Extension given to a new file, without the dot.</summary>
		public string NewFileDefaultExt { get; set; }
	}
}
