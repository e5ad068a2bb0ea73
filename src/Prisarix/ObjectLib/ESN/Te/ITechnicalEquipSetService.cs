/*
 * Holds a TeContainerR2 and a change event, and places equipment on the plan one at a time or as a
 * list.
 */
using System;
using System.Collections.Generic;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Te
{
    public interface ITechnicalEquipSetService
    {
        event Action TechnicalEquipmentChanged;

        TeContainerR2 TeContainer { get; set; }

        void SetOnPlanAutomatically(IList<TechnicalEquip> technicalEquips);

        void SetOnPlan(TechnicalEquip technicalEquip);
    }
}
