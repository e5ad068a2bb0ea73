/*
 * Adds a default filling to each smooth-pipe case as it is created. After Initialize subscribes to
 * the creation event, every SmoothPipesCase in a batch gets two chokes marked present and a bypass
 * marked present that points to those two chokes by id, and then it is saved. Other object types
 * in the batch are ignored.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Net;
using Prisarix.ModuleBase;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Utils;
using Prisarix.Extensions;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class SmoothPipesCaseFillingService : CwComponent
    {
        private readonly IChokeCreator _chokeCreator;
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;

        public SmoothPipesCaseFillingService([NotNull] IChokeCreator chokeCreator,
                                             [NotNull] IObjectCreatorNotifier objectCreatorNotifier)
        {
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(chokeCreator, nameof(chokeCreator));

            _chokeCreator = chokeCreator;
            _objectCreatorNotifier = objectCreatorNotifier;
        }

        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
        }


        /// <summary>
        /// An empty batch or one with no SmoothPipesCase does nothing.
        /// </summary>
        private void OnCreateDevice(object sender, MultipleObjectsArgs args)
        {
            args.ArgObjects.OfType<SmoothPipesCase>()
                .ForEach(OnCreateSmoothPipesCase);
        }

        private void OnCreateSmoothPipesCase(SmoothPipesCase smoothPipesCase)
        {
            AddRegisterInitialFilling(smoothPipesCase);
        }

        /// <summary>
        /// The parameter is typed AcadObject, but each Net access casts it to AcadNetNode. It must
        /// be a net node, or the cast throws InvalidCastException.
        /// </summary>
        private void AddRegisterInitialFilling([NotNull] AcadObject smoothPipesCase)
        {
            var choke1 = _chokeCreator.CreateChoke(ChokeType.Left, ((AcadNetNode)smoothPipesCase).Net, smoothPipesCase.AcId.paperId);
            choke1.ChokeId = ChokeIds.FirstLeft;
            choke1.IsPresent = true;
            smoothPipesCase.AddChild(choke1);

            var choke2 = _chokeCreator.CreateChoke(ChokeType.Left, ((AcadNetNode)smoothPipesCase).Net, smoothPipesCase.AcId.paperId);
            choke2.ChokeId = ChokeIds.FirstBottom;
            choke2.IsPresent = true;
            smoothPipesCase.AddChild(choke2);

            var bypass = ((AcadNetNode)smoothPipesCase).Net.ObjectFactory.CreateDo<Bypass>(smoothPipesCase.AcId.paperId);
            bypass.IsPresent = true;
            // The bypass refers to the two chokes through the same ChokeIds values set above,
            // FirstLeft and FirstBottom. These ids must stay in step with the choke assignments.
            bypass.FirstChokeId = ChokeIds.FirstLeft;
            bypass.SecondChokeId = ChokeIds.FirstBottom;
            smoothPipesCase.AddChild(bypass);

            // Saved once, after both chokes and the bypass are attached.
            smoothPipesCase.Save();
        }
    }
}
