/*
 * Holds the radar display's settings and palettes as static fields, so every instance and the
 * derived class share one set of values through static properties. Creating any instance resets
 * the sector, arc, grid and color settings to their defaults and overwrites what the setters
 * stored earlier; only NbFilledSector keeps its value. The palettes are fixed arrays, and the int
 * colors are packed ARGB values.
 */
using System.Drawing;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVRTSDisplayConstants
	{
        /// <summary>
        /// Repeats the static initializers. The sector count is assigned before SectorAngle is
        /// computed from it, giving 360 / 1024 = 0.3515625 degrees.
        /// </summary>
        public LVRTSDisplayConstants()
		{
			mnNbSector = 1024;
			mnNbArc = 64;
			mnDisplayColor = GREEN;
			mnGridColor = GREEN;

			mnGridNbSector = 60;
			mnGridNbArc = 12;
			
			mdSectorAngle = 360.0 / mnNbSector;
			mnGridIntensity = 100;

			mnBackColor = mnBackColor = Color.Black.ToArgb();
		}

		/// <summary>
		/// The constructor does not touch this field, so a value set through NbFilledSector
		/// survives new instances.
		/// </summary>
		private static int mnNbFilledSector = 15;

		private static int mnNbSector = 1024;
		private static int mnNbArc = 64;
		/// <summary>
		/// The constructor replaces this initial value, and the grid color's, with GREEN.
		/// </summary>
		private static int mnDisplayColor = 16777472;
		private static int mnGridColor = 256;

		private static int mnGridNbSector = 60;
		private static int mnGridNbArc = 12;

        /// <summary>
        /// Computed at type initialization from the field above. The SectorNumber setter does not
        /// recompute it, so it changes only when the constructor runs, and then again from 1024.
        /// </summary>
        private static double mdSectorAngle = 360.0 / mnNbSector;
		private static int mnSize = 512;
		private static int mnRayon = mnSize / 2;
		private static int mnGridIntensity = 100;

        private static int mnBackColor = Color.Black.ToArgb();

		/// <summary>
		/// Returns the shared array itself, so writing an element changes the palette for every
		/// reader.
		/// </summary>
		public static Color[] SurveillanceColor
		{
			get{ return mSurveillanceColor;}
		}
		public static Color[] MultiColors
		{
			get{ return mMultiColors;}
		}
		public static Color[] ColorCoded
		{
			get{ return mMultiColorsCoded;}
		}		
		public static Color AzimuthIndicatorColor
		{
			get{ return mIndicatorColor;}
		}
        public static int BackColor
        {
            get { return mnBackColor; }
            set { mnBackColor = value; }
        }
        public static int NbFilledSector
        {
            get { return mnNbFilledSector; }
            set { mnNbFilledSector = value; }
        }
        public static int SectorNumber
		{
			get{ return mnNbSector;}
			set{ mnNbSector = value;}
		}		
		public static int ArcNumber
		{
			get{ return mnNbArc;}
			set{ mnNbArc = value;}
		}		
		public static int DisplayColor
		{
			get{ return mnDisplayColor;}
			set{ mnDisplayColor = value;}
		}		
		public static int GridColor
		{
			get{ return mnGridColor;}
			set{ mnGridColor = value;}
		}
		public static int GridSectorNumber
		{
			get{ return mnGridNbSector;}
			// Sets only the grid sector count; the shared sector angle stays derived from
			// SectorNumber.
			set{ mnGridNbSector = value;}
		}
		public static int GridArcNumber
		{
			get{ return mnGridNbArc;}
			set{ mnGridNbArc = value;}
		}
		public static int GridIntensity
		{
			get{ return mnGridIntensity;}
			set{ mnGridIntensity = value;}
		}
		public static double SectorAngle
		{
			get{ return mdSectorAngle;}
		}
        /// <summary>
        /// Each builds a Color with alpha 0 and packs it with ToArgb, so only the channel bits are
        /// set: BLUE is 255, GREEN is 65280 and RED is 16711680. ALPHA, with only alpha 1, is
        /// 16777216.
        /// </summary>
        public static int BLUE { get { return Color.FromArgb(0, 0, 0, 255).ToArgb(); } }
        public static int GREEN { get { return Color.FromArgb(0, 0, 255, 0).ToArgb(); } }
        public static int RED { get { return Color.FromArgb(0, 255, 0, 0).ToArgb(); } }
        public static int ALPHA { get { return Color.FromArgb(1, 0, 0, 0).ToArgb(); } }
		/// <summary>
		/// Eight track colors; the track status panel gives track n the entry at index n, for n
		/// from 0 to 7.
		/// </summary>
		private static Color[] mSurveillanceColor = new Color [8]{
						Color.Red,
						Color.Blue,
						Color.Lime,
						Color.Fuchsia,
						Color.Orange,
						Color.WhiteSmoke,
						Color.Turquoise,
						Color.Pink
																  };

		//Possibility to change this two variable to convert color
		private static Color[] mMultiColors = new Color [16]{ 
                        Color.FromArgb(0, 0, 128),
						Color.FromArgb(0, 0, 192),
						Color.FromArgb(0, 0, 255),
						Color.FromArgb(0, 128, 255),
						Color.FromArgb(0, 192, 255),
						Color.FromArgb(0, 255, 255),
						Color.FromArgb(0, 255, 192),
						Color.FromArgb(0, 255, 128),
						Color.FromArgb(0,255,0),
						Color.FromArgb(128, 255, 0),
						Color.FromArgb(192, 255, 0),
						Color.FromArgb(255, 255, 0),
						Color.FromArgb(255, 192, 0),
						Color.FromArgb(255, 128, 0),
						Color.FromArgb(255, 64, 0),
						Color.FromArgb(255, 0, 0)	
															  };
		private static Color[] mMultiColorsCoded = new Color [16]{ 
						Color.FromArgb(60,60,60),
                        Color.FromArgb(96,0,160),
						Color.FromArgb(160,0,228),
						Color.FromArgb(228,0,255),
						Color.FromArgb(0,0,192),
						Color.FromArgb(0,128,255),
						Color.FromArgb(0,255,255),
						Color.FromArgb(0,128,0),
						Color.FromArgb(0,196,0),
						Color.FromArgb(0,255,0),
						Color.FromArgb(255,255,0),
						Color.FromArgb(255,192,0),
						Color.FromArgb(255,128,0),
                        Color.FromArgb(255,75,75),
						Color.FromArgb(255,0,0),
						Color.FromArgb(191,0,0)	
																 };

		private static Color mIndicatorColor = Color.Cyan;
	}

	/// <summary>The same constants under the name the PPI layer uses.</summary>
	public class SYRILIODisplayConstants : LVRTSDisplayConstants
	{
	}
}
