using System;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Attaches the properties of a source object to an IFC object as property sets.
    /// </summary>
    internal interface IIfcPropertiesGenerator
    {
        /// <summary>
        /// Adds the properties of <paramref name="obj"/> (described by <paramref name="objectTextId"/>)
        /// to <paramref name="ifcObject"/>, without a model object id.
        /// </summary>
        void AddPropertiesToObject(IIfcModelDecorator model, IIfcObject ifcObject, object obj, string objectTextId);

        /// <summary>
        /// Adds the properties of <paramref name="obj"/> and its identification properties;
        /// <see cref="Guid.Empty"/> as <paramref name="modelObjectId"/> means there is no model object id.
        /// </summary>
        void AddPropertiesToObject(IIfcModelDecorator model, IIfcObject ifcObject, object obj, string objectTextId, Guid modelObjectId);
    }
}
