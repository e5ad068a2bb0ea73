/*
 * Moves a panel's legacy fider list into fider kit items. On an input panel every fider becomes a
 * top-level item. On any other panel, each non-main fider is nested under the most recent main
 * fider. A panel is saved only if it had legacy fiders, and its legacy list is cleared before the
 * save.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Panel;
using Prisarix.ObjectLib.WireCommon.Db;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[Obsolete]
internal sealed class DbPanelConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        foreach (var dataObject in dataTypedSource.DataObjects)
        {
            // Any object that is not a DbElPanel stops the whole conversion with an exception.
            if (dataObject.Object is not DbElPanel panel)
                throw new Exception();
            var fiderDbBus = panel as IFiderDbBusOld;
            if (fiderDbBus.FiderListOld.Count != 0)
            {
                DbElFiderKitItem? nKiComponent = null;
                foreach (var fider in fiderDbBus.FiderListOld)
                {
                    if (panel.PanelType == ElsEnums.PanelTypeEnum.PANEL_IN)
                    {
                        panel.AddNewFiderKitItem(fider);
                        continue;
                    }
                    // Example for an output panel with [A, M1, B, C, M2, D], where M1 and M2 are
                    // main: the top level is A, M1, M2, with B and C under M1 and D under M2. A
                    // comes before any main fider, so it stays at the top level.
                    if (fider.FiderType == DbFider.FiderTypeEnum.FIDER_MAIN)
                    {
                        var kiComponent = panel.AddNewFiderKitItem(fider);
                        nKiComponent = kiComponent;
                        continue;
                    }
                    if (nKiComponent != null)
                    {
                        nKiComponent.AddNewFiderKitItem(fider);
                        continue;
                    }
                    panel.AddNewFiderKitItem(fider);
                }
                // Cleared so the saved panel no longer carries the legacy entries.
                fiderDbBus.FiderListOld.Clear();

                dataObject.SaveObject(panel);
            }
        }
    }

    public int PriorityLevel
    {
        get
        {
            return 0;
        }
    }
}
