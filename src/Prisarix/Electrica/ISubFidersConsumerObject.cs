/*
 * Extends an Acad object with two read-only values: a PhaseCountEnum phase count and a down
 * voltage stored as a double.
 */
using Prisarix.Acad;
    namespace Prisarix.Electrica;

    using Acad;
    using ObjectLib.WireCommon.Db.DbFider;

    public interface ISubFidersConsumerObject :
        IAcadObject // Объекты вр. фидера вкл., выкл.
    {
        PhaseCountEnum PhaseCount
        {
            get;
        }

        double DownVoltage
        {
            get;
        }
    }
