using System;
using System.Collections.Generic;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
	/// <summary>
	/// LVAcqTypeData pour la transmission du nombre d'alarmes présentes dans le tampon.
	/// </summary>
	[Serializable]
	public class LVAlarmCountData : LVAcqData
	{
		/// <summary>
		/// Count reads only the first two of these bytes.
		/// </summary>
		private const int NB_BYTES = 4;

		/// <summary>
		/// Constructeur de la classe LVAlarmCountData
		/// </summary>
		public LVAlarmCountData()
			: base(LVAcqDataType.ALARMCOUNT, NB_BYTES) {
		}


    public override object Clone() {
      LVAlarmCountData clone= new LVAlarmCountData();

      this.mData.CopyTo(clone.mData, 0);

      return clone;
    }

		/// <summary>
		/// Assesseur (accéder) de la propriété Count (le nombre d'alarmes présentes dans le tampon).
		/// </summary>
		public Int32 Count {
			get {
				// Bytes 0 and 1 form the count, high byte first. For example, 0x01 then 0x2C gives
				// 300. The result ranges from 0 to 65535.
				return (mData[0] << 8) + mData[1];
			}
		}
	}
}
