/*
 * Provides an oscilloscope-style display module: the abstract module class, once Initialize is
 * called, builds its settings collection and a docking form and adds the form to its Controls. The
 * form shows a graphic panel as the document and a settings panel docked on the right. It routes
 * menu commands by their string id. It prints or previews a snapshot bitmap of the graphic panel
 * under a logo. When the azimuth or range gate distance setting changes, it refreshes an optional
 * magnified-values window. The snapshot bitmap is shared state: the menu handler must fill
 * mBitmapToPrint before printing starts, because the PrintPage handler reads it.
 */
namespace RaltaLia.Instruments.LVOScope
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Resources;
	using System.Security.Permissions;

	using RaltaLia;
	using RaltaLia.Acq;
	using RaltaLia.Acq.Rtm;
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;
	using RaltaLia.Windows.GuiComponents;

	using System.Reflection;


	/// <summary>
	/// Class that implements the main module.
	/// </summary>
	public abstract class LVOScopeModule : LVModule, IInitializable
	{
		/// <summary>
		/// Handle given to the constructor and kept until Initialize, which passes it on to the
		/// form it creates.
		/// </summary>
		private IntPtr mParentWindow;


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Class constructor.
		/// </summary>
		///
		/// <param name="hParent">The handle to the referenced parent.</param>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		public LVOScopeModule( IntPtr hParent ) : base()
		{
			//
			// Store parent window handle.
			//
			mParentWindow = hParent;
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Called when the module must be disposed.
		/// </summary>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		public override void Dispose()
		{
			// The form is disposed before the base module so that the form's windows are released
			// first.
			ModuleForm.Dispose();
			base.Dispose();
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Gets a reference to the module icon.
		/// </summary>
		///
		/// <remarks>
		/// This property can be set by the client.
		/// The module is responsible for storing and using the icon when required.
		/// </remarks>
		/// -----------------------------------------------------------------------
		public Icon Icon
		{
			get
			{
				// The form may not exist yet, since Initialize creates it; until then the getter
				// yields null and the setter does nothing.
				if ( ModuleForm != null )
				{
					return ModuleForm.Icon;
				}
				return null;
			}
			set
			{
				// Setting the icon goes through the form's SetIcon so that the About box gets the
				// same icon as the main form.
				if ( ModuleForm != null )
				{
					((LVOScopeModuleForm)ModuleForm).SetIcon( value );
				}
			}
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Called when a setting has changed.
		/// The Module should parse its setting collection and use the appropriate
		/// values.
		/// </summary>
		///
		/// <param name="sender">Object changed.</param>
		/// <param name="e">Event arguments.</param>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		public virtual void OnSettingsChanged( object sender, EventArgs e )
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Initializes the Module and related controls.
		/// </summary>
		///
		/// <returns>
		/// An integer indicating error level.
		/// 0 = initialization is successful.
		/// </returns>
		/// -----------------------------------------------------------------------
		public int Initialize()
		{
			//
			// Create settings collection.
			//
			mSettings = new LVOScopeModuleSettings();

			//
			// Create the main module form
			//
			LVOScopeModuleForm moduleForm = new LVOScopeModuleForm( mParentWindow );

			//
			// Add main form as a module control
			//
			Controls.Add( moduleForm );

			//
			// Init Remoting
			//
			InitializeAcq();

			// Every step above runs without a checked result, so the method returns 0 whenever it
			// completes without throwing.
			return 0;
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Handles instrument links to the module.
		/// </summary>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		public override void StartInstrument( Type instrument )
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Override to build the grid with all points.
		/// </summary>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		protected virtual void BuildGrid()
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Initializes comm with Acq.
		///
		/// During this method, you must specificy which plugin data you're
		/// interested in. Once this is done, call InitRemotingRelationship to
		/// notify Acq on which data we should push.
		///
		/// This method should set TypesToSend and KnownInstrumentName.
		/// </summary>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		protected override void InitializeAcq()
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Initialize Communication with the specified instruments.
		/// </summary>
		///
		/// <param name="types">Plugin types</param>
		/// <param name="knownInstrumentName">Instruments name</param>
		/// <param name="channelUri">The desired channelUri.</param>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		protected override void InitRemotingRelationship( Type[] types, string knownInstrumentName, string channelUri )
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Called when an instrument notifies us its closing.
		/// </summary>
		///
		/// <param name="e">The signaling instrument's EventArgs interface.</param>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		protected override void OnInstrumentClosing( LVInstrumentEventArgs e )
		{
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Called when an instrument notifies us it's done loading.
		/// Override this method if you need to.
		/// </summary>
		///
		/// <param name="e">The signaling instrument's EventArgs interface.</param>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		protected override void OnInstrumentLoaded( LVInstrumentEventArgs e )
		{
		}
	}


	/// <summary>
	///	LVOScopeModuleForm.
	/// </summary>
	public partial class LVOScopeModuleForm : LVModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Builds the form with its graphic panel, print document and About box, owned by the parent window.
		/// </summary>
		/// <param name="hParent">Handle of the parent window; zero for none.</param>
		public LVOScopeModuleForm( IntPtr hParent )
		{
			// The designer setup must run first, because the lines after it use mLanguageProvider
			// and the designer-built menus.
			InitializeComponent();
			// Registers this form's language provider in the shared table under the form's key, so
			// later language changes can reach its translation IDs.
			LVLanguage.LanguagePropertyProviderHashtable.Add( this, mLanguageProvider );
			// The help file path is built from the 32-bit Program Files directory; it replaces the
			// empty HelpNamespace that InitializeComponent sets.
			HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mGraphicPanel = new LVOScopeGraphicPanel();
			mPrintDocument = new System.Drawing.Printing.PrintDocument();
			// Each page of both Print and Preview is drawn by PrintDocument_PrintPage, which reads
			// the bitmap stored in mBitmapToPrint.
			mPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler( PrintDocument_PrintPage );
			mAboutForm = new Windows.Forms.LVAboutForm();
			// Reading Handle here creates the window handle early, so the parent can be written
			// into the window before the form is shown.
			if ( hParent != IntPtr.Zero )
				Win32.SetWindowLong( Handle, Win32.GWW_HWNDPARENT, hParent );
		}

		#region Public methods and properties

		/// <summary>
		/// Write-only property: the samples go straight to the graphic panel, and the form keeps no
		/// copy of them.
		/// </summary>
		public float[] Points
		{
			set
			{
				mGraphicPanel.Points = value;
			}
		}


		/// <summary>
		/// Returns the translation resource manager for the assembly that holds this form.
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			return ( LVLanguage.GetTranslateResManager( System.Reflection.Assembly.GetExecutingAssembly() ) );

		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Gets a reference to the equipment's About Box.
		/// </summary>
		/// -----------------------------------------------------------------------
		public Windows.Forms.LVAboutForm AboutForm
		{
			get
			{
				return mAboutForm;
			}
		}


		/// <summary>
		/// Empty placeholder; nothing in this class calls it.
		/// </summary>
		public void initEventPropertyGrid()
		{
		}


		/// <summary>
		/// Only sets the global language. The controls are updated later, when OnTranslate runs.
		/// </summary>
		public void Translate(string language)
		{
			LVLanguage.SetLanguage( language );
		}


		/// <summary>
		/// After the base class translates the registered controls, the About box texts are
		/// rebuilt, because they are set by code and not through translation IDs.
		/// </summary>
		public override void OnTranslate(object sender, EventArgs e)
		{

			base.OnTranslate(sender, e);

			TranslateAboutDialog();

	}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Called when the module must flag itself as a non child window.
		/// </summary>
		///
		/// <returns>Nothing.</returns>
		/// -----------------------------------------------------------------------
		public void releaseParent()
		{
			// Writes zero into the parent slot, undoing what the constructor set when it was given
			// a non-zero handle.
			Win32.SetWindowLong( Handle, Win32.GWW_HWNDPARENT, ( IntPtr )0 );
		}


		/// ---------------------------------------------------------------------------
		/// <summary>
		/// Sets the module icon.
		/// </summary>
		///
		/// <param name="paramIcon">The desired icon.</param>
		///
		/// <returns>Nothing.</returns>
		/// ---------------------------------------------------------------------------
		public void SetIcon( Icon paramIcon )
		{
			//
			// Main form icon
			//
			Icon = paramIcon;
			// The About box keeps its own Icon property, so it has to be updated separately from
			// the form's.
			mAboutForm.Icon = paramIcon;
		}


		/// -----------------------------------------------------------------------
		/// <summary>
		/// Returns a reference to the graphic panel so that external functions
		/// can paint on it if needed while in debug.
		/// </summary>
		/// -----------------------------------------------------------------------
		public LVOScopeGraphicPanel GraphicPanel
		{
			// Gives direct access to the panel that also serves as the source of the print
			// snapshot.
			get
			{
				return mGraphicPanel;
			}
		}
		#endregion Public methods and properties


		#region Protected methods

		/// -----------------------------------------------------------------------
		/// <summary>
		/// Load method.
		/// </summary>
		///
		/// <param name="e">Event fired on load.</param>
		/// -----------------------------------------------------------------------
		protected override void OnLoad( EventArgs e )
		{
			// The base class loads first; the docking layout below needs the dock panel that
			// InitializeComponent created.
			base.OnLoad( e );

			// A new settings form is created on each load and replaces any earlier reference.
			mSettingsForm = new LVOScopeSettingsForm();

			// Registering the translation ID lets the settings panel's caption follow language
			// changes.
			mLanguageProvider.SetTranslationID( mSettingsForm, "LKEY_26" );
			
			// The panel may float or dock on any side, but it starts docked on the right, which
			// matches the designer's checked Settings menu item.
			mSettingsForm.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
				WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft |
				WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight |
				WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop |
				WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;

			mSettingsForm.Show( mDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight );

			
			// The graphic panel fills the document area. DocPanelResize is hooked to resizes of
			// that area, but the handler does nothing.
			mGraphicPanel.Show( mDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document );
			// Only two settings are watched: a change to either one calls the private
			// OnSettingsChanged, which updates the magnified-values window.
			mDockPanel.DockWindows[ WeifenLuo.WinFormsUI.Docking.DockState.Document ].Resize += 
				new EventHandler( DocPanelResize );


			((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth ].SettingChanged+= 
				new EventHandler(this.OnSettingsChanged);

			((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance ].SettingChanged+= 
				new EventHandler(this.OnSettingsChanged);

			// Fills in the About box once at load time; OnTranslate refreshes it after a language
			// change.
			TranslateAboutDialog();
		}


		/// ---------------------------------------------------------------------------
		/// <summary>
		/// Called when a MenuItem is clicked.
		/// </summary>
		///
		/// <param name="sender">Object raising event.</param>
		/// <param name="e">Event arguments.</param>
		///
		/// <returns>Nothing.</returns>
		/// ---------------------------------------------------------------------------
		protected override void OnMenuItemClick( object sender, EventArgs e )
		{
			// The id comes from the IDs that InitializeComponent assigned through
			// mIdPropertyProvider, so those strings must match the case labels below.
			string id = ( ( LVModuleMenuEventArgs )e ).Id;

			switch ( id )
			{
				case "File.Exit":
					Close();
					break;

				case "File.Print":
					// Any exception from the dialog, the snapshot or printing is caught and
					// dropped, so the menu handler always returns normally.
					try
					{	Application.DoEvents();

						PrintDialog printDlg = new PrintDialog();
						printDlg.Document = mPrintDocument;
						mPrintDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document

						// The snapshot is taken only after the user confirms, so cancelling the
						// dialog creates no bitmap.
						if ( printDlg.ShowDialog() == DialogResult.OK )
						{

							mBitmapToPrint = mGraphicPanel.PrintOScopeGraphicPanel();
							// Print raises PrintPage synchronously, so the bitmap is still valid
							// while it is drawn and can be disposed right after.
							mPrintDocument.Print();
							
							//	Cleanup code.
							mBitmapToPrint.Dispose();

						}	
					}
					catch
					{
					
					}
					break;

				// Margins are fixed at zero minimum and cannot be edited. The chosen paper
				// settings stay on mPrintDocument and are used by later Print and Preview.
				case "File.PageSetup":	
					Application.DoEvents();
					PageSetupDialog pageSetupDlg = new PageSetupDialog();
					pageSetupDlg.MinMargins = new System.Drawing.Printing.Margins(0,0,0,0);
					pageSetupDlg.AllowMargins = false;
					pageSetupDlg.Document = mPrintDocument;
					pageSetupDlg.ShowDialog();
					break;

				case "File.Preview":
					try
					{	Application.DoEvents();

						// Here the snapshot must exist before the preview opens, because the
						// preview builds its pages through PrintPage as soon as it is shown.
						mBitmapToPrint = mGraphicPanel.PrintOScopeGraphicPanel();

						PrintPreviewDialog preView = new PrintPreviewDialog();
						preView.Document = mPrintDocument;
						mPrintDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
						// Shows two pages side by side; since PrintPage always sets HasMorePages
						// to false, the document has a single page.
						preView.PrintPreviewControl.Columns = 2;
						preView.PrintPreviewControl.Rows = 1;

						preView.FormBorderStyle = FormBorderStyle.Fixed3D;


						// The preview copies the maximized state; otherwise it opens at offset
						// 20,20 with this form's width and height.
						if ( WindowState == FormWindowState.Maximized )
						{	preView.WindowState = FormWindowState.Maximized;
						}
						else
						{	preView.SetBounds( 20, 20, Width, Height );
						}

						// ShowDialog blocks until the preview closes, so the bitmap is disposed
						// only when the preview no longer needs it.
						preView.ShowDialog();

						//	Cleanup code.
						mBitmapToPrint.Dispose();	

					}	
					catch
					{
					}

					break;


				// The View items toggle their panels; OnMenuPopUp updates their check marks
				// whenever the View menu opens.
				case "View.SettingsPanel":
					ShowSettingsPanel( sender, e );
					break;


				case "View.MNV":
					ShowMNVPanel( sender, e );
					break;

				case "Help.Contents":
					// Opens the Overview page from the help provider's namespace, not from the
					// HelpNamespace set in the constructor.
					Help.ShowHelp( this, mHelpProvider.HelpNamespace, "Html\\Overview.htm" );
					break;

				case "Help.About":
					mAboutForm.ShowDialog();
					break;

				case "Help.HomePage":
					// Opens a fixed home page address through the application helper.
					LVApp.GetApp( typeof( LVOScope ) ).OpenBrowser( "http://www.vendor.example" );
					break;

				case "Help.ContactTechSupport":
					// Opens a new e-mail to a fixed support address, with no CC or BCC. The
					// subject and body text come from keys LKEY_46 and LKEY_47 in this assembly.
					LVApp.GetApp( typeof( LVOScope ) ).OpenEmailClient(
						"support@vendor.example", // email
						null,	// CC addresses
						null,	// BCC addresses
						LVLanguage.GetText("LKEY_46",System.Reflection.Assembly.GetExecutingAssembly()), // titre email
						LVLanguage.GetText("LKEY_47",System.Reflection.Assembly.GetExecutingAssembly()) // text du corp de l`email
						);
					break;

				default:
					// Ids with no matching case are only traced, so a menu item given an unknown
					// id does nothing visible.
					Trace.WriteLine( "OnMenuItemClick - Id de menu invalide : " + id );
					break;
			}
		}

		protected override void OnMenuPopUp( object sender, EventArgs e )
		{
			// Only the View menu is handled: each time it opens, its check marks are set again
			// from the panels' current visibility.
			if ( ( ( LVModuleMenuEventArgs )e ).Id == "View" )
			{
				for ( int i = 0 ;
					i < ( ( LVModuleMenuEventArgs )e ).Item.MenuItems.Count ;
					i++ )
				{
					// Items are found by their assigned id rather than by position, so reordering
					// the menu does not affect this.
					if ( mIdPropertyProvider.GetId( ( ( LVModuleMenuEventArgs )e ).Item.MenuItems[ i ] ) == "View.SettingsPanel" )
					{
						if ( mSettingsForm.IsHidden )
						{
							( ( LVModuleMenuEventArgs )e ).Item.MenuItems[i].Checked = false;
						}
						else
						{
							( ( LVModuleMenuEventArgs )e ).Item.MenuItems[i].Checked = true;

						}

					}	//	End if 
					else if ( mIdPropertyProvider.GetId( ( ( LVModuleMenuEventArgs )e ).Item.MenuItems[ i ] ) == "View.MNV" )
					{
						// The magnified-values window is created only when first shown, so while
						// it is null its item stays unchecked.
						if ( mOScopeInfoCloseUp != null )
						{
							if ( mOScopeInfoCloseUp.Visible == false )
							{
								( ( LVModuleMenuEventArgs )e ).Item.MenuItems[i].Checked = false;
							}
							else
							{
								( ( LVModuleMenuEventArgs )e ).Item.MenuItems[i].Checked = true;
							}

						}
						else
						{
							( ( LVModuleMenuEventArgs )e ).Item.MenuItems[i].Checked = false;
						}

					}	//	End else if 

				}	//	End for loop

			}	//	End if 

		}	//	End method


		protected void TranslateAboutDialog()
		{
			// Returns early if the About box or the application is not there, because both are
			// needed below.
			if ( ( mAboutForm == null ) || ( LVOScope.GetApp() == null ) )
				return;

			mAboutForm.Title = LVLanguage.GetText("LKEY_11",System.Reflection.Assembly.GetExecutingAssembly());
			mAboutForm.SoftName = LVLanguage.GetText("LKEY_12",System.Reflection.Assembly.GetExecutingAssembly());
			
			LVOScopeSettings lSettings = ( ( LVOScopeSettings )LVOScope.GetApp().Settings );

			// The version setting is unboxed as a float and shown with two decimals, so 1.5 is
			// shown as "1.50".
			mAboutForm.Version = ( ( float )lSettings[ LVOScopeSettings.Setting.Version ].Value ).ToString("0.00");
			int lFromYear		= ( int )lSettings[ LVOScopeSettings.Setting.FromYear ].Value;
			int lToYear		= ( int )lSettings[ LVOScopeSettings.Setting.ToYear ].Value;
			
			// A negative FromYear means a single year: -1 shows only ToYear; otherwise both are
			// joined with a comma.
			if ( lFromYear < 0 )
				mAboutForm.Year	= lToYear.ToString();
			else
				mAboutForm.Year	= lFromYear.ToString() + ", " + lToYear.ToString();
		}
		#endregion Protected methods

		#region Private Methods and handlers

		private void OnSettingsChanged(object sender, EventArgs e)
		{
			// The sender must be an LVSetting; its Id tells which of the two watched settings
			// changed.
			int settingId=((LVSetting)sender).Id;
			switch(settingId)
			{
				case (int)LVOScopeModuleSettings.Setting.RangeGateDistance:
					//
					// raffraichit le valerus textuelle de l'artible des distances
					//
					if ( mOScopeInfoCloseUp != null )
					{
						// Rounds to two decimals and formats as "0.00", then adds a space and the
						// LKEY_36 text: 3.14159 becomes "3.14" followed by that text.
						mOScopeInfoCloseUp.RGDText= (Math.Round((float)((LVOScopeModuleSettings) LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value,2)).ToString("0.00")+" "+LVLanguage.GetText("LKEY_36",System.Reflection.Assembly.GetExecutingAssembly());
						return;
					}
					break;
				// Both cases do nothing until the magnified-values window exists; it is created on
				// its first show.
				case (int)LVOScopeModuleSettings.Setting.Azimuth:
					if ( mOScopeInfoCloseUp != null )
					{
						// The value is cast to int and a degree sign is added, so 45 is shown as
						// "45 °".
						mOScopeInfoCloseUp.AzimuthText=((int) ((LVOScopeModuleSettings) LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].Value).ToString()+" °";
					}
					break;
			}

		}


		/// ---------------------------------------------------------------------------
		/// <summary>
		/// Show Settings Panel.
		/// </summary>
		///
		/// <param name="sender">Object raising event.</param>
		/// <param name="e">Event arguments.</param>
		///
		/// <returns>Nothing.</returns>
		/// ---------------------------------------------------------------------------
		private void ShowSettingsPanel( object sender, EventArgs e )
		{
			// The menu check mark serves as the panel's shown or hidden state, and each call flips
			// it.
			if ( mMenuItemViewSettings.Checked == false )
			{
				if ( mSettingsForm == null )
				{
					mSettingsForm = new LVOScopeSettingsForm();
				}
				else
				{
					// An existing settings form is shown again as a floating window over
					// mDockPanel.
					mSettingsForm.Show(mDockPanel);
				}

				mMenuItemViewSettings.Checked = true;

			}
			else
			{
				mSettingsForm.Hide();

				mMenuItemViewSettings.Checked = false;
			}
		}


		/// ---------------------------------------------------------------------------
		/// <summary>
		/// Show MNV Panel.
		/// </summary>
		///
		/// <param name="sender">Object raising event.</param>
		/// <param name="e">Event arguments.</param>
		///
		/// <returns>Nothing.</returns>
		/// ---------------------------------------------------------------------------
		private void ShowMNVPanel( object sender, EventArgs e )
		{
			// Same toggle as for the settings panel: the check mark tracks visibility, and the
			// window is created on its first show.
			if ( mMenuItemViewMNV.Checked == false )
			{
				if ( mOScopeInfoCloseUp == null )
				{
					mOScopeInfoCloseUp = new LVOScopeInfoCloseUp();
						
					// Registering the translation ID lets the window's caption follow language
					// changes.
					mLanguageProvider.SetTranslationID( mOScopeInfoCloseUp, "LKEY_48" );
				}
				mOScopeInfoCloseUp.Show();

				mMenuItemViewMNV.Checked = true;

			}
			else
			{
				mOScopeInfoCloseUp.Hide();

				mMenuItemViewMNV.Checked = false;
			}
		}

			
		/// <summary>
		/// Hooked in OnLoad to the document area's Resize event; the body is empty.
		/// </summary>
		private void DocPanelResize( object sender, EventArgs e)
		{
		}



		/// <summary>
		/// Draws the logo and then the snapshot in mBitmapToPrint on one page. The snapshot is
		/// scaled to the free width and shrunk further if it is too tall.
		/// </summary>
		private void PrintDocument_PrintPage( object sender, System.Drawing.Printing.PrintPageEventArgs e )
		{
			//	Get printing bounds.
			RectangleF	printBounds;

			float PageHeight;
			float PageWidth;

			// A total margin of 50 on each axis; 50/2 is integer division, which gives 25 on each
			// side.
			int margin = 50;

			float LogoHeight;
			float scale=1;

			SolidBrush brush = new SolidBrush(Color.Black);

			// If the visible clip is larger than the page, only the margin bounds are used;
			// otherwise the area runs from the margin origin to the clip's right and bottom edges.
			if (	( e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width )
				||	( e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height ) )
			{
				printBounds = new RectangleF(	e.MarginBounds.Left,
												e.MarginBounds.Top,
												e.MarginBounds.Width,
												e.MarginBounds.Height );
			}
			else
			{
				printBounds = new RectangleF(	e.MarginBounds.Left,
												e.MarginBounds.Top,
												e.Graphics.VisibleClipBounds.Width - e.MarginBounds.Left,
												e.Graphics.VisibleClipBounds.Height - e.MarginBounds.Top );
			}

			// The logo keeps its aspect ratio at a width of 150: a 300 by 100 logo gives a ratio
			// of 3 and a height of 50.
			Image zalleviaLogo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;

			//	Compute the ratio of the picture for resizing it without distorting it.
			float ratio = (float)zalleviaLogo.Width / zalleviaLogo.Height;
			//	Compute the new dimension of the logo. Also, shift it on the left to leave the space
			//	for the printing area on top.

			LogoHeight=150.0f/ratio;

			// The x position uses the logo's own pixel width, while the drawn width is 150; the
			// logo's top is 25 from the page top.
			e.Graphics.DrawImage(zalleviaLogo, printBounds.Width-zalleviaLogo.Width-20, 25, 150, LogoHeight);

			float w=0,h=0;

			w=mBitmapToPrint.Width;
			h=mBitmapToPrint.Height;

			// The space left for the graph is the print area minus the logo band and a total
			// margin on each axis, half above and half below.
			PageHeight=printBounds.Height-LogoHeight-margin;
			// With bounds of 700 by 1000 and a logo height of 50, PageHeight is 1000-50-50=900 and
			// PageWidth is 700-50=650.
			PageWidth=printBounds.Width-margin;

			// First fit to width: an 800 by 600 snapshot scales by 650/800=0.8125 to 650 by 487.5,
			// which fits under a height of 900.
			scale=PageWidth/w;
			w=w*scale;
			h=h*scale;

			// A 400 by 1000 snapshot scaled to a width of 650 is 1625 high, which is too tall, so
			// it scales again by 900/1625 to about 360 by 900.
			if (h>PageHeight)
			{
				scale=PageHeight/h;
				w=w*scale;
				h=h*scale;
			}
	
			// Centers the image in the free area. In the 360 by 900 case, x = 25 + (650-360)/2 =
			// 170 and y = 50 + 25 + 0 = 75.
			e.Graphics.DrawImage(mBitmapToPrint,
				(int)((float)(margin/2 + ((PageWidth-w)/2.0))),
				LogoHeight + margin/2 + ((PageHeight-h)/2.0f),
				(int)w,
				(int)h);
		
			// Each print job is a single page.
			e.HasMorePages = false;

			return;
		}


		private void LVOScopeModuleForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//
			// Trick to give back focus to Acq
			//
			Win32.SetActiveWindow(LVOScope.GetApp().GetWndParent().ToInt32());
			// The application's parent window is made active and then given focus before this form
			// closes.
			Win32.SetFocus(LVOScope.GetApp().GetWndParent().ToInt32());
		}
		#endregion Private Methods and handlers

		#region Required Designer code


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Menu fields built by InitializeComponent. Their ids, set through mIdPropertyProvider,
		/// are the strings that OnMenuItemClick and OnMenuPopUp compare.
		/// </summary>
		private System.Windows.Forms.MenuItem mMenuItemFile;
		private System.Windows.Forms.MenuItem mMenuItemFileExit;
		private System.Windows.Forms.MenuItem mMenuView;
		private System.Windows.Forms.MenuItem mMenuItemViewSettings;
		private System.Windows.Forms.MenuItem mMenuItemHelp;
		private System.Windows.Forms.MenuItem mMenuItemHelpContents;
		private System.Windows.Forms.MenuItem mMenuItemFilePageSetup;
		private System.Windows.Forms.MenuItem mMenuItemFilePreview;
		private System.Windows.Forms.MenuItem mMenuItemFilePrint;
		/// <summary>
		/// The separator between the print items and Close.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mMenuItemViewMNV;

		/// <summary>
		/// Public; OnLoad replaces it on each load, and ShowSettingsPanel shows or hides it.
		/// </summary>
		public LVOScopeSettingsForm mSettingsForm;
		protected Windows.Forms.LVAboutForm mAboutForm;
		private LVLanguagePropertyProvider mLanguageProvider;
		private LVModuleMenu mMainMenu;
		private LVIdPropertyProvider mIdPropertyProvider;
		protected LVOScopeGraphicPanel mGraphicPanel;
		/// <summary>
		/// Null until the MNV panel is first shown. OnSettingsChanged and OnMenuPopUp check it
		/// before use.
		/// </summary>
		private LVOScopeInfoCloseUp	mOScopeInfoCloseUp;
		
		#endregion Required Designer code
		private WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;
		private System.Drawing.Printing.PrintDocument mPrintDocument;
		/// <summary>
		/// Set just before Print or Preview, read by PrintDocument_PrintPage, and disposed by the
		/// menu handler once printing or preview ends.
		/// </summary>
		private Bitmap mBitmapToPrint;
		/// <summary>
		/// Builds the File, View and Help menus and assigns their ids and translation keys. It also
		/// sets up the skinned dock panel that fills the form and hooks the Closing handler. The
		/// Settings item starts checked, to match OnLoad showing the settings panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin2 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient4 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient6 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
			this.mMenuItemFile = new System.Windows.Forms.MenuItem();
			this.mMenuItemFilePrint = new System.Windows.Forms.MenuItem();
			this.mMenuItemFilePreview = new System.Windows.Forms.MenuItem();
			this.mMenuItemFilePageSetup = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mMenuItemFileExit = new System.Windows.Forms.MenuItem();
			this.mMenuView = new System.Windows.Forms.MenuItem();
			this.mMenuItemViewSettings = new System.Windows.Forms.MenuItem();
			this.mMenuItemViewMNV = new System.Windows.Forms.MenuItem();
			this.mMenuItemHelp = new System.Windows.Forms.MenuItem();
			this.mMenuItemHelpContents = new System.Windows.Forms.MenuItem();
			this.mMainMenu = new LVModuleMenu();
			this.mIdPropertyProvider = new LVIdPropertyProvider(this.components);
			this.mDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = "";
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemFile, "File");
			// 
			// mMenuItemFile
			// 
			this.mMenuItemFile.Index = 0;
			this.mMenuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemFilePrint,
            this.mMenuItemFilePreview,
            this.mMenuItemFilePageSetup,
            this.menuItem1,
            this.mMenuItemFileExit});
			this.mMenuItemFile.Text = "&File";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFile, "LKEY_2");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemFilePrint, "File.Print");
			// 
			// mMenuItemFilePrint
			// 
			this.mMenuItemFilePrint.Index = 0;
			this.mMenuItemFilePrint.Text = "&Print";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFilePrint, "LKEY_45");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemFilePreview, "File.Preview");
			// 
			// mMenuItemFilePreview
			// 
			this.mMenuItemFilePreview.Index = 1;
			this.mMenuItemFilePreview.Text = "Print Pre&view...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFilePreview, "LKEY_44");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemFilePageSetup, "File.PageSetup");
			// 
			// mMenuItemFilePageSetup
			// 
			this.mMenuItemFilePageSetup.Index = 2;
			this.mMenuItemFilePageSetup.Text = "Print &Setup...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFilePageSetup, "LKEY_43");
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemFileExit, "File.Exit");
			// 
			// mMenuItemFileExit
			// 
			this.mMenuItemFileExit.Index = 4;
			this.mMenuItemFileExit.Text = "Close";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFileExit, "LKEY_3");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuView, "View");
			// 
			// mMenuView
			// 
			this.mMenuView.Index = 1;
			this.mMenuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemViewSettings,
            this.mMenuItemViewMNV});
			this.mMenuView.Text = "&View";
			this.mLanguageProvider.SetTranslationID(this.mMenuView, "LKEY_4");
			// 
			// mMenuItemViewSettings
			// 
			this.mMenuItemViewSettings.Checked = true;
			this.mIdPropertyProvider.SetId(this.mMenuItemViewSettings, "View.SettingsPanel");
			this.mMenuItemViewSettings.Index = 0;
			this.mMenuItemViewSettings.Text = "&Settings";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSettings, "LKEY_5");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemViewMNV, "View.MNV");
			// 
			// mMenuItemViewMNV
			// 
			this.mMenuItemViewMNV.Index = 1;
			this.mMenuItemViewMNV.Text = "&Magnified Numeric Values";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewMNV, "LKEY_49");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemHelp, "Help");
			// 
			// mMenuItemHelp
			// 
			this.mMenuItemHelp.Index = 2;
			this.mMenuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemHelpContents});
			this.mMenuItemHelp.Text = "&Help";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHelp, "LKEY_6");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.mMenuItemHelpContents, "Help.Contents");
			// 
			// mMenuItemHelpContents
			// 
			this.mMenuItemHelpContents.Index = 0;
			this.mMenuItemHelpContents.Text = "&Contents and Index...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHelpContents, "LKEY_7");
			// 
			// mMainMenu
			// 
			this.mMainMenu.IdProvider = this.mIdPropertyProvider;
			this.mMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemFile,
            this.mMenuView,
            this.mMenuItemHelp});
			// 
			// mDockPanel
			// 
			this.mDockPanel.ActiveAutoHideContent = null;
			this.mDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mDockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.mDockPanel.DockTabStatusDocument = false;
			this.mDockPanel.DockTabStatusToolWindow = false;
			this.mDockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.mDockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.mDockPanel.Location = new System.Drawing.Point(0, 0);
			this.mDockPanel.MinimumSize = new System.Drawing.Size(0, 500);
			this.mDockPanel.Name = "mDockPanel";
			this.mDockPanel.Size = new System.Drawing.Size(920, 619);
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin2.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.Control;
			tabGradient3.StartColor = System.Drawing.SystemColors.Control;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin2.TabGradient = tabGradient3;
			dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
			tabGradient4.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient4.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient4.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.ActiveTabGradient = tabGradient4;
			dockPanelGradient4.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient4.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient2.DockStripGradient = dockPanelGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient5.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.InactiveTabGradient = tabGradient5;
			dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient2;
			tabGradient6.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient2.ActiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.SystemColors.Control;
			tabGradient7.StartColor = System.Drawing.SystemColors.Control;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.ActiveTabGradient = tabGradient7;
			dockPanelGradient6.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient6.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient2.DockStripGradient = dockPanelGradient6;
			tabGradient8.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient8.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient8.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient8.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.InactiveCaptionGradient = tabGradient8;
			tabGradient9.EndColor = System.Drawing.Color.Transparent;
			tabGradient9.StartColor = System.Drawing.Color.Transparent;
			tabGradient9.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient2.InactiveTabGradient = tabGradient9;
			dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient2;
			dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin2;
			this.mDockPanel.Skin = dockPanelSkin2;
			this.mDockPanel.TabIndex = 1;
			// 
			// LVOScopeModuleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(920, 619);
			this.Controls.Add(this.mDockPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\OScope.htm");
			this.HelpKeyword = "Html\\OScope.htm";
			this.HelpNamespace = "";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.IsMdiContainer = true;
			this.Menu = this.mMainMenu;
			this.MinimumSize = new System.Drawing.Size(768, 400);
			this.Name = "LVOScopeModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "O-Scope Display";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_1");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.LVOScopeModuleForm_Closing);
			this.ResumeLayout(false);

		}
	}
}
