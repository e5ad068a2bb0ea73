/*
 * Takes the objects chosen by a command and passes only the room contours among them to the
 * embedding service. Every other object is dropped by the type filter. If no rooms remain, an
 * empty list is passed on, and the service then links nothing.
 */
using JetBrains.Annotations;
using Prisarix.CAE.RoomsAndFloors;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.WireCommon.EmbedObjects
{
    /// <summary>
    /// Действие встраивания объекта в трубу.
    /// </summary>
    public sealed class EmbedObjectsInCanalCommandAction<T>
        where T : class, ITraceVerticalObject
    {
        /// <summary>
        /// This is the single dependency the action uses. It is checked for null in the
        /// constructor.
        /// </summary>
        private readonly IEmbedObjectInCanalService _embedObjectInCanalService;
        #region Constructors //public

        public EmbedObjectsInCanalCommandAction(
            [NotNull] IEmbedObjectInCanalService embedObjectInCanalService)
        {
            Guard.ThrowIf.Argument.IsNull(embedObjectInCanalService, nameof(embedObjectInCanalService));
            this._embedObjectInCanalService = embedObjectInCanalService;
        }

        #endregion

        #region Methods //public
        /// <inheritdoc/>
        public void Invoke([NotNull] IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            this._embedObjectInCanalService.EmbedWorkPlacesInCanal<T>(objects.OfType<IRoomContour>().ToList());
        }

        #endregion
    }
}
