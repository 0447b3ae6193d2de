using System;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.SyriLio.LVRadarDisplay;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    //+-------------------------------------------------------
    //| Nom de la classe: LVMapTypeValidater
    //| Description: Classe permettant d'enlever la possibilité de sélectionner un certain 
    // type de carte en fonction de l'acquisition en cours
    //+-------------------------------------------------------
    public class LVMapTypeDetectionModeValidater : IValidater
    {
        #region --- Section Attribut ---
        private int mID;
        #endregion
        #region --- Section Methode ---

        public LVMapTypeDetectionModeValidater(int id)
        {
            mID = id;
        }     
        #region IValidater Members

        /// <summary>
        /// Rejects the combination of Fixed Threshold detection, Clutter Map type and Clutter Map
        /// On, whichever of the three settings is being changed.
        /// </summary>
        public bool Validate(object val)
        {
            // Stays true; a rejected value is reported by throwing, never by returning false.
            bool tempValid = true;

            /////////////////////////////////////////////////////////////
            //
            // Gestion du cas du MapType et DetectionMode
            //
            /////////////////////////////////////////////////////////////
            //Si le setting choisit est Map Type
            if (mID == LVRadarDisplaySettings.MAPTYPE_ENUM && 
            //et que la valeur choisit est Clutter Map
                val.ToString() == "ClutterMap" &&
            //et que le Detection_Mode est au mode Treshold Fixe
                (LVRadarDisplaySettings.DetectionMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM].Value == LVRadarDisplaySettings.DetectionMode.FixedThreshold &&
            //et que l'On/Off de la carte Clutter Map est à On
                (OnOffEnum)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value == OnOffEnum.On)
            //Alors il faut mettre la carte Clutter Map à Off en raison du conflit
            { 
                // The conflicting setting is switched off and the grid refreshed before throwing,
                // so the UI reflects the corrected state even though the new value is refused.
                LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value = OnOffEnum.Off;
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
                throw new LVValidaterException("The Clutter Map cannot be activated when the Fixed Threshold mode is selected.");
            }

            
           /////////////////////////////////////////////////////////////
            //
            // Gestion du cas du DetectionMode et MapType/Clutter Map
            //
            /////////////////////////////////////////////////////////////
            //Si le setting choisit est Detection Mode.
            //Le null check est parce que le constructeur est executé avant que le reste des objets soient instancier......            
            if(mID == LVRadarDisplaySettings.DETECTIONMODE_ENUM && val.ToString() == "FixedThreshold" && LVRadarDisplay.GetApp()!= null && LVRadarDisplay.GetApp().Settings != null && 
            //Si MapType est au mode Clutter Map 
                (LVRadarDisplaySettings.MapType)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value == LVRadarDisplaySettings.MapType.ClutterMap &&
            //et que Clutter Map est à On 
                (OnOffEnum)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value == OnOffEnum.On)
            //Alors il faut remettre le MapType au mode Fft Map0 
            //et remettre le Clutter Map à Off
            {
                // Map type falls back to FftMap0 and Clutter Map goes Off, removing both sides of
                // the conflict before the exception reports it.
                LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value = LVRadarDisplaySettings.MapType.FftMap0;
                LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value = OnOffEnum.Off;
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
                throw new LVValidaterException("The Fixed Threshold mode cannot be activated when the Clutter Map is active.");
            }
                        
            /////////////////////////////////////////////////////////////
            //
            // Gestion du cas du Clutter Map et DetectionMode
            //
            /////////////////////////////////////////////////////////////
            //Si c'est l'état du Clutter Map qui change et que le Clutter Map
            if (mID == LVRadarDisplaySettings.CLUTTERMAP_ENUM && val.ToString() == "On" &&
            //est On ET null check
                LVRadarDisplay.GetApp() != null && LVRadarDisplay.GetApp().Settings != null && LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM] != null
                && LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM].Value != null &&
                LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MAPTYPE_ENUM] != null && LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value !=null &&
            //Si le DetectionMode est sur Fix Treshold ET
                (LVRadarDisplaySettings.DetectionMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM].Value == LVRadarDisplaySettings.DetectionMode.FixedThreshold 
            //et que le Mode Display Mode est sur type Clutter Map
                 && (LVRadarDisplaySettings.MapType)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value == LVRadarDisplaySettings.MapType.ClutterMap)
            {
                // Here nothing is reset; the On value is simply refused.
                throw new LVValidaterException("The map display cannot be activated if the Fixed Threshold mode and the Clutter map are active at the same time.");
            }

            return tempValid;
        }

        #endregion

        #endregion
    }
}
