/*
 * Automat object exposing its database record, which carries a Db label for specifications.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.Db.Model;

namespace Prisarix.ObjectLib.ESN.Equipment.Fiders
{
    public interface IElAutomat : IElAutomatVisibilityProvider, IGuardAndCurrentChoiceProvider, IAcadObject
    {
        [Prisarix.CAE.Model.BoM.Spec.SpecField(Text = PlatformLocalizationDictionary.Db)]
        IDbElAutomat Db { get; }
    }
}
