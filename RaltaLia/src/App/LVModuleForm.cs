using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia
{
	/// <summary>
	/// Main form of a module: the items of its LVModuleMenu reach OnMenuItemClick and OnMenuPopUp with an
	/// LVModuleMenuEventArgs; ids the derived forms leave to it are handled here.
	/// </summary>
	public class LVModuleForm : LVForm
	{
		private bool mMenuHooked;

		public LVModuleForm() { }

		/// <summary>Generic initialization: hooks the menu items; derived forms that override it do their own.</summary>
		protected virtual void Initialize()
		{
			HookMenu();
		}

		protected override void OnLoad(EventArgs e)
		{
			HookMenu();
			base.OnLoad(e);
		}

		/// <summary>Once per form, sends the clicks and pop-ups of the menu items to OnMenuItemClick and OnMenuPopUp.</summary>
		private void HookMenu()
		{
			if (mMenuHooked || !(Menu is LVModuleMenu menu)) return;
			mMenuHooked = true;
			LVMenuEvents.Enable(menu.MenuItems, () => menu.IdProvider, e => OnMenuItemClick(menu, e), e => OnMenuPopUp(menu, e));
		}

		/// <summary>File.Exit closes the form; Help.ContentAndIndex and Help.Contents open the help file; other ids do nothing.</summary>
		protected virtual void OnMenuItemClick(object sender, EventArgs e)
		{
			switch (((LVModuleMenuEventArgs)e).Id)
			{
				case "File.Exit": Close(); break;
				case "Help.ContentAndIndex":
				case "Help.Contents": Help.ShowHelp(this, mHelpProvider.HelpNamespace, HelpNavigator.Topic); break;
			}
		}

		protected virtual void OnMenuPopUp(object sender, EventArgs e) { }
	}

	/// <summary>Module form of a file module: recent files menu and the filter of its file dialogs.</summary>
	public class LVFileModuleForm : LVModuleForm
	{
		/// <summary>Menu item under which the recent files are listed.</summary>
		public MenuItem MRUMenuItem { get; set; }
		/// <summary>Filter of the open and save dialogs, e.g. "Data files|*.sar".</summary>
		public string BrowserFilter { get; set; }
		/// <summary>Extension the dialogs add to a name without one.</summary>
		public string BrowserDefaultExt { get; set; }

		/// <summary>Opens a file of the recent files list; returns 0 when done. The base form opens nothing.</summary>
		protected virtual int OpenRecentFile(LVFileManager fileManager, string fileName)
		{
			return 0;
		}
	}
}
