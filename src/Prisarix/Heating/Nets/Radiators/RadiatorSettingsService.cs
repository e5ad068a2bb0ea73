/*
 * Adds top chokes to a radiator. Each method creates a Top choke in the radiator's net and paper,
 * tags it as the first or second top choke, places it at the given length from the left, attaches
 * it as a child, moves any bypass to the end of ContentList and saves the radiator.
 */
using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.Module;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Сервис настроек радиатора
    /// </summary>
    [Component]
    public class RadiatorSettingsService : IRadiatorSettingsService
    {
        private readonly IChokeCreator _chokeCreator;

        public RadiatorSettingsService(IChokeCreator chokeCreator)
        {
            Guard.ThrowIf.Argument.IsNull(chokeCreator, nameof(chokeCreator));

            _chokeCreator = chokeCreator;
        }

        public Choke AddFirstTopChokes(Radiator radiator, double chokeLength)
        {
            var choke = _chokeCreator.CreateChoke(ChokeType.Top, radiator.Net, radiator.AcId.paperId);
            choke.ChokeId = ChokeIds.FirstTopChoke;
            choke.LengthFromLeft = chokeLength;
            radiator.AddChild(choke);
            SetBypassLast(radiator);
            // Saved after reordering, so the stored radiator already has the bypass at the end.
            radiator.Save();
            return choke;
        }

        public Choke AddSecondTopChokes(Radiator radiator, double chokeLength)
        {
            var choke = _chokeCreator.CreateChoke(ChokeType.Top, radiator.Net, radiator.AcId.paperId);
            choke.ChokeId = ChokeIds.SecondTopChoke;
            choke.LengthFromLeft = chokeLength;
            radiator.AddChild(choke);
            SetBypassLast(radiator);
            radiator.Save();
            return choke;
        }

        /// <summary>
        /// Removing and re-adding puts the bypass last, so it stays after the newly added choke;
        /// with no bypass the list is unchanged.
        /// </summary>
        private void SetBypassLast(HeatingReDrawableDevice radiator)
        {
            var bypass = radiator.Bypass;
            if (bypass != null)
            {
                radiator.ContentList.Remove(bypass);
                radiator.ContentList.Add(bypass);
            }
        }
    }
}
