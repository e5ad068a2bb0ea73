/*
 * Reports the runtime type of the empty lighting reference held by DbElLighting, so a
 * type-selecting caller learns which reference type lighting kinds use.
 */
namespace Prisarix.Electrica
{
    using System;
    using Prisarix.Data;
    using Prisarix.Data.UI;
    using Prisarix.ObjectLib.ESN.Db;
    using Prisarix.ObjectLib.ESN.Db.DbImpl;

    /// <summary>
    /// Селектор видов светильников.
    /// </summary>
    public class ElLightingDbIdSelector : IObjectTypeSelector
    {
        /// <inheritdoc />
        public Type SelectType()
        {
            return DbElLighting.EmptyObjRef.GetType();
        }
    }
}
