/*
 * Defines an event-argument type that carries one float, and a fixed tool window that shows a knob
 * control above a numeric text box inside a group box. The constructor builds the controls,
 * registers the form's language provider in a shared table keyed by the form, routes the knob's
 * change event to an overridable handler, and then applies the current UI culture. Derived windows
 * supply lvKBtn_Move and verifyValueDisplay. Pressing Enter in the text box, or leaving it, runs
 * the check. Closing the window only hides it, so the same instance can be shown again.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using System.Threading;

#endregion

namespace RaltaLia.RadarCommon
{
	/// <summary>
	/// Summary description for KnobEventArgs.
	/// </summary>
	public class KnobEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the number handed to KnobValueChanged subscribers. mButtonApply_Click fills it
		/// from the text box, and the setter lets it be changed after construction.
		/// </summary>
		protected float mValue;

		public KnobEventArgs( float buttonValue )
		{
			mValue = buttonValue;
		}
		public float Value
		{
			get{return mValue;}
			set{mValue = value;}
		}
	}
}

namespace RaltaLia.RadarCommon
{
	/// <summary>
	/// Summary description for LVKnobForm.
	/// </summary>
	public class KnobForm : LVForm, ITranslatableContainer
	{
		#region Attributes

		protected LVNumericTextBox ValueDisplay;
		protected LVGroupBox groupBox1;
		protected LVLanguagePropertyProvider mLanguageProvider;
		protected LVKnobBtn lvKBtn;
		private System.ComponentModel.IContainer components;
	
		#endregion
		#region Constructors

		public KnobForm()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because mLanguageProvider is created there and
			// would still be null before it.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			// The handler is attached after the designer code has set the knob's Value to 0, so
			// that first assignment never reaches lvKBtn_Move.
			lvKBtn.ValueChanged+=new KnobButtonChanged(lvKBtn_Move);
			// Translation runs last so that the IDs set in InitializeComponent, such as "Settings"
			// on groupBox1, are already in place.
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		#endregion
		#region Public functions

		//////////////////////////////////////////////////////////////////////////
		// GetRessMgr
		//		Recuperer les ressources
		//
		// ENTREE:
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager( System.Reflection.Assembly.GetExecutingAssembly() );
		}

		#endregion

		#region Properties

		public virtual float KnobValue
		{
			// The value is read live from the knob, not from the text box, so the two can differ
			// until verifyValueDisplay runs.
			get{return lvKBtn.Value;}
			set{}
		}
		
		public string HelpNamespace
		{
			set
			{
				mHelpProvider.HelpNamespace = value;
			}
		}

		#endregion

		#region Events

		public event EventHandler KnobValueChanged;

		#endregion

		#region Dispose

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose. A finalizer call
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		//////////////////////////////////////////////////////////////////////////
		// InitializeComponent
		//		Cette fonction permet d'afficher ce qui est insérer dans
		//		le concepteur
		//
		// ENTREE:
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ValueDisplay = new LVNumericTextBox();
			this.groupBox1 = new LVGroupBox();
			this.lvKBtn = new LVKnobBtn();
			this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = "";
			// 
			// ValueDisplay
			// 
			this.ValueDisplay.AllowFloat = true;
			this.ValueDisplay.AllowNegative = false;
			this.ValueDisplay.BaseMode = 10;
			this.ValueDisplay.Location = new System.Drawing.Point(6, 168);
			this.ValueDisplay.Name = "ValueDisplay";
			this.ValueDisplay.NumericValue = 0F;
			this.ValueDisplay.Size = new System.Drawing.Size(90, 20);
			this.ValueDisplay.TabIndex = 1;
			this.ValueDisplay.Text = "0";
			this.ValueDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueDisplay.ValueMask = "0.00";
			this.ValueDisplay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValueDisplay_KeyPress);
			this.ValueDisplay.LostFocus += new System.EventHandler(this.ValueDisplay_LostFocus);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvKBtn);
			this.groupBox1.Controls.Add(this.ValueDisplay);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(105, 201);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.mLanguageProvider.SetTranslationID(this.groupBox1, "Settings");
			// 
			// lvKBtn
			// 
			this.lvKBtn.DragType = Windows.Forms.DragType.Top;
			this.lvKBtn.FineStep = 5F;
			this.lvKBtn.Invert = false;
			this.lvKBtn.Location = new System.Drawing.Point(4, 19);
			this.lvKBtn.MaxAngle = 330F;
			this.lvKBtn.MaxText = "Max";
			this.lvKBtn.MaxValue = 100F;
			this.lvKBtn.MinAngle = 30F;
			this.lvKBtn.MinText = "Min";
			this.lvKBtn.MinValue = 0F;
			this.lvKBtn.Name = "lvKBtn";
			this.lvKBtn.Radius = 45F;
			this.lvKBtn.ShowArrows = true;
			this.lvKBtn.Size = new System.Drawing.Size(96, 143);
			this.lvKBtn.TabIndex = 2;
			this.lvKBtn.TextFont = new System.Drawing.Font("Arial", 12F);
			this.lvKBtn.ThickMarkDegre = 15F;
			this.lvKBtn.ThickMarkVisible = true;
			this.lvKBtn.Value = 0F;
			// 
			// KnobForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(118, 215);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.mHelpProvider.SetHelpKeyword(this, "");
			this.HelpKeyword = "";
			this.HelpNamespace = "";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Name = "LVKnobForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Text = "Title";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	
		#endregion
		#region Protected functions

		//////////////////////////////////////////////////////////////////////////
		// lvKBtn_Move for Generate Value event
		//		Surcharger dans la nouvelle fenetre pour generer la valeur du Bouton
		//		calculee
		//
		// ENTREE: e - KnobButtonEventArgs
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		protected virtual void lvKBtn_Move( KnobButtonEventArgs e )
		{}

		//////////////////////////////////////////////////////////////////////////
		// verifyValueDisplay for Generate Value event
		//		Surcharger dans la nouvelle fenetre pour verifier le ValueDisplay
		//
		// ENTREE:
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		protected virtual void verifyValueDisplay()
		{}
		#endregion
		#region Local Event_Function  a surcharger dans la nouvelle fenetre

		//////////////////////////////////////////////////////////////////////////
		// ValueDisplay_KeyPress
		//		Lors du stroke de la touche ENTER
		//
		// ENTREE: sender object, e KeyPressEventArgs
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		private void ValueDisplay_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
		{
			// KeyPress reports the Enter key as a carriage return, so only Enter triggers the
			// check and other keys pass through.
			if( e.KeyChar == '\r' )
				verifyValueDisplay();
		}

		//////////////////////////////////////////////////////////////////////////
		// ValueDisplay_LostFocus
		//		Lorsqu'on quitte le focus
		//
		// ENTREE: sender object, e EventArgs
		// SORTIE:
		//////////////////////////////////////////////////////////////////////////
		private void ValueDisplay_LostFocus(object sender, System.EventArgs e)
		{
			verifyValueDisplay();
		}

		private void OnClosing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			// Cancelling the close keeps the form and its language registration alive, and Hide
			// makes it look closed.
			e.Cancel = true;
			Hide();
		}

		private void mButtonApply_Click( object sender, System.EventArgs e )
		{
			// The null check skips raising the event when there are no subscribers. The value sent
			// is the text box's NumericValue, not the knob's.
			if( KnobValueChanged != null )
				KnobValueChanged(this, new KnobEventArgs( ValueDisplay.NumericValue ) );
		}
		#endregion
	}
}
