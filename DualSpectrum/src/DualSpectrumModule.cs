using System;
using RaltaLia.SyriLio.BeldaVia;

namespace DualSpectrum
{
    /// <summary>
    /// Links one chirp controller to one form for the form's lifetime.
    /// </summary>
    public class DualSpectrumModule
    {
        // Pointer to the DualSpectrum module form.
        private DualSpectrumModuleForm moduleForm;

        // last data received from the chirp controller
        private RaltaLia.SyriLio.BeldaVia.Data.DualSpectrumData dualSpectrumData;

        // Chirp controller object
        IChirpController chirpController;

        /// <Summary>
        /// Constructor of the dual spectrum module
        /// </Summary>
        public DualSpectrumModule(IChirpController chirpCtrl)
        {
            moduleForm = new DualSpectrumModuleForm(chirpCtrl);
            moduleForm.FormClosed += OnFormClosed;
            chirpController = chirpCtrl;
            // The handler is attached after the form exists, so an incoming result always has a
            // form to update.
            chirpController.DataReadySpectrum += UpdateDataChirp;
        }

        /// <Summary>
        /// Function called when the module form is closed
        /// </Summary>
        /// <param name="sender">sending object</param>
        /// <param name="e">event arguments</param>
        private void OnFormClosed(Object sender, EventArgs e)
        {
            // Detaching here stops the controller from calling into a closed form and from keeping
            // this module alive through its event.
            chirpController.DataReadySpectrum -= UpdateDataChirp;
        }        

        /// <Summary>
        /// Gets the form of the dual spectrum module
        /// </Summary>
        public DualSpectrumModuleForm ModuleForm
        {
            get { return moduleForm; }
        }
                
        /// <Summary>
        /// Updates the form with the new data.
        /// </Summary>
        /// <param name="sender">sending object</param>
        /// <param name="e">event arguments holding the acquired data</param>
        protected void UpdateDataChirp(object sender, RaltaLia.SyriLio.BeldaVia.DataReadyChirpEventArgs e)
        {            
            // Clone the results when a new data acquisition takes place
            dualSpectrumData = (RaltaLia.SyriLio.BeldaVia.Data.DualSpectrumData)e.Data.Clone();            
            // The form receives the copy, not the controller's object, so later acquisitions
            // cannot change data already shown.
            moduleForm.UpdateData(dualSpectrumData);
        }        
    }
}
