/*
 * Fills a new ElShieldingUnit. It first sets GxId from the repair-light setting. When the unit has
 * a database reference, it then inserts the database's fider list through the injected creator,
 * renumbers the structure elements and saves.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;

namespace Prisarix.Electrica.Creators;

internal sealed class ElShieldingUnitCreator : IDeviceCreator
{
    private readonly IElSettingsProvider _elSettingsProvider;
    private readonly IDbElFiderCraetor _dbElFiderCraetor;

    public ElShieldingUnitCreator(IElSettingsProvider elSettingsProvider, IDbElFiderCraetor dbElFiderCraetor)
    {
        _elSettingsProvider = elSettingsProvider;
        _dbElFiderCraetor = dbElFiderCraetor;
    }

    public void Create(IAcadObject obj)
    {
        if (obj is not ElShieldingUnit curElShieldingUnit)
            return;

        curElShieldingUnit.GxId = _elSettingsProvider.RepairLightIndex;

        // Without a database reference the unit keeps only its new GxId and is not saved by this
        // method.
        if (curElShieldingUnit.IsEmptyDbRef())
            return;

        _dbElFiderCraetor.InsertFiders(curElShieldingUnit, curElShieldingUnit.Db.FiderList);

        curElShieldingUnit.RenumberStructureElements();

        curElShieldingUnit.Save();
    }
}
