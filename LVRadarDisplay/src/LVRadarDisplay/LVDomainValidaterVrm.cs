using System;
using RaltaLia.SyriLio.LVRadarDisplay;
using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    /// <summary>
    /// Summary description for LVDomainValidaterVrm.
    /// </summary>
    public class LVDomainValidaterVrm:IValidater
    {
        /// <summary>
        /// Only used to build the exception text; the lower bound actually tested is always zero.
        /// </summary>
        private object mBottom;
        private IComparable mVal;
        private LVSetting mRange;
        
        /// <summary>
        /// Constructeur de la classe LVDomainValidaterVrm
        /// </summary>
        /// <param name="bottom"></param>
        public LVDomainValidaterVrm(IComparable bottom,LVSetting range)
        {
            mRange = range;
            mBottom = bottom;
        }

        #region IValidater Members

        /// <summary>
        /// Valide l'offset des cellules
        /// </summary>
        /// <returns>Boolean indiquant si la valeur est bonne</returns>
        /// <param name="val">valeur des cellules</param>
        public bool Validate(object val)
        {
            bool bIsValid=false;
            mVal = (IComparable)val;
            // Zero counts as valid, so the accepted range includes both ends.
            if(mVal.CompareTo(0)>0 || mVal.CompareTo(0)==0)//Test la borne inferieure
            {
                // The upper bound is the range setting times 100, truncated to int; a range of 2.5
                // gives 250.
                if(mVal.CompareTo((int)(((float)mRange.Value)*100))<0 || mVal.CompareTo((int)(((float)mRange.Value)*100))==0 )//Test la borne superieure
                {
                    bIsValid = true;
                }
				else
				{
					//Throw l'exception indiquant que la valeur sort du domaine (borne superieure)
					throw new LVValidaterException("Valeur non conforme au domaine. Elle doit être comprise entre:"+mBottom.ToString()+ " et " + ((int)((float)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.RANGE_ENUM].Value * 100)).ToString());
				}
            }
			else
			{
				//Throw l'exception indiquant que la valeur sort du domaine (borne inferieure)
				throw new LVValidaterException("Valeur non conforme au domaine. Elle doit être comprise entre:"+mBottom.ToString()+ " et " + ((int)((float)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.RANGE_ENUM].Value * 100)).ToString());
			}            
            // Only reached when the value is valid, since every other path throws.
            return bIsValid;
        }
        #endregion
    }    
}
