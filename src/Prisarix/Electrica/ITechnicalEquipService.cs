/*
 * Service for technical equipment reservation and placement. Reservation id lists can be selected,
 * turned into a display string and parsed back from one. Two methods have the (sender, event args)
 * shape, so they can be attached directly to property-grid button events.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica
{
    public interface ITechnicalEquipService
    {
        List<int> SelectTeReservationList(List<int> ids);

        string GetReservationListString(List<int> ids);

        List<TechnicalEquip> GetTeList();

        void LoadReservationData();

        bool IsReserveTe(TechnicalEquip eq);

        bool IsMainReserveTe(TechnicalEquip eq);

        List<int> GetIdListByDisplayReserverString(string value);

        bool IsOneWindow();

        void SetRecieverFromDB(object sender, PropertyGridButtonEventArg e);

        void SetKiFromRtmBase(object sender, PropertyGridButtonEventArg e);

        void ShowObjectsOnPlan(IReadOnlyList<GlobalId> ids);

        void SetOnPlan(TechnicalEquip technicalEquip);
    }
}
