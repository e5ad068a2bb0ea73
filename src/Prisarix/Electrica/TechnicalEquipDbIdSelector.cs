/*
 * Object type selector that always offers DbGraphic as the type to select.
 */
using Prisarix.Data.UI;
using Prisarix.Graphic.Db;
using System;

namespace Prisarix.Electrica
{
    public class TechnicalEquipDbIdSelector: IObjectTypeSelector
    {
        public Type SelectType()
        {
            return typeof(DbGraphic);
        }
    }
    
}
