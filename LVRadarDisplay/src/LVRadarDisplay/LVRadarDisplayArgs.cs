/*
 * Event data that carries one read-only integer size, fixed at construction.
 */
using System;


namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Summary description for LVRadarDisplayArgs.
	/// </summary>
	public class LVRadarDisplayArgs:EventArgs
	{
		private int mSize;
		
		public LVRadarDisplayArgs(int aSize)
		{
			mSize = aSize;
		}

		public int Size
		{	
			get
			{
				return mSize;
			}
		}
	}
}
