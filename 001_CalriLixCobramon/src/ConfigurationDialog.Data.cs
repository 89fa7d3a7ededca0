using System;

namespace CalriLix.Cobramon
{
    internal partial class ConfigurationDialog
    {
        protected void InitDialog()
        {
            throw new NotImplementedException();
        }
    }
}
