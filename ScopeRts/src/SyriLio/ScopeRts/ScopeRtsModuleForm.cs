using System;
using RaltaLia.Instruments.Scope;

namespace RaltaLia.SyriLio.ScopeRts
{
    public partial class ScopeRtsModuleForm
    {
        /// <summary>
        /// Builds the scope form over the ScopeRtsNewSettings it is given (InitGraphicPanel, called
        /// by the base constructor, keeps them).
        /// </summary>
        public ScopeRtsModuleForm(IntPtr hParent, ScopeNewSettings settings)
            : base(hParent, settings)
        {
            InitializeComponent();
        }
    }
}
