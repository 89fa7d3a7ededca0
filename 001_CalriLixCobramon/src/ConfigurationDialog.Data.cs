using System.Collections.Generic;
using CalriLix.PACNDisco;

namespace CalriLix.Cobramon
{
    internal partial class ConfigurationDialog
    {
        /// <summary>
        /// adapterList and the adapter box list the adapters in the same order; selecting the
        /// current adapter fills the address boxes through OnSelchangeAdapter.
        /// </summary>
        protected void InitDialog()
        {
            CalriLixElement element = null;
            foreach (KeyValuePair<string, Adapter> adp in CobramonApp.GetApp().DManager.Adapters)
            {
                element = new CalriLixElement(adp.Key, adp.Key);
                element.IPDefaultStart = adp.Value.ip_start;
                element.IPDefaultEnd = adp.Value.ip_end;
                element.AutoAssign = adp.Value.autoassign ? "1" : "0";
                adapterList.Add(element);
                adapter.Items.Add(adp.Key);
            }
            adapter.SelectedItem = CobramonApp.GetApp().DManager.CurrentAdapter;
            databaseLocation.Text = CobramonApp.GetApp().DatabaseLocation;
        }
    }
}
