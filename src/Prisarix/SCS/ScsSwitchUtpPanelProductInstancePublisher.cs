/*
 * Publishes a switch UTP panel from the drawing as a product instance into an Evos exchange model.
 * Publish prepares the export objects, resolves the database object behind the panel according to
 * its panel type, and stops without output when none with a positive DbId exists. Pre-assembled
 * panels reuse the type product and record their DbId in an export cache kept per publisher.
 * Assembled panels get a product of their own, linked to the type product and, for a kit, given
 * its category. The instance then receives the system, the object id and the marking, and is
 * attached to a floor.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Evos.Api.Model.PredefinedFamilies;
using PredefinedFamilies = Evos.Api.Model.PredefinedFamilies;

namespace Prisarix.SCS
{
    public sealed class ScsSwitchUtpPanelProductInstancePublisher : EvosProductInstancePublisher, IEvosProductInstancePublisher
    {
        public void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            // When preparation fails, nothing is registered and the method returns quietly.
            if (!PrepareExportObjects(publishObject, product, context, out EvosExportableObject exportObject, out AcadObject acadObject))
            {
                return;
            }

            // The cast throws InvalidCastException if the prepared object is not an
            // ScsSwitchUtpPanel.
            var switchPanel = (ScsSwitchUtpPanel)acadObject;

            // A missing Db raises an exception naming the object type, whereas a missing or
            // non-positive DbId further down only skips the panel.
            if (switchPanel.Db == null)
            {
                throw new Exception($"{acadObject.GetType()}.Db == null!");
            }

            var dbObj = ResolveDbObject(switchPanel);

            // Matches both null and DbId <= 0, so a DbId of 0 skips the panel.
            if (dbObj is not { DbId: > 0 })
            {
                return;
            }

            var typeProduct = GetDbTypeProduct(dbObj, context);
            // Computed once here and reused for registration and for floor attachment.
            var verticalObjectPosition = GetVerticalObjectPosition(exportObject.BuildingModelObject, acadObject);

            // ResolveDbObject has already thrown for any other type, so only Assembled reaches the
            // second branch.
            var panelProduct = switchPanel.PanelType == PatchPanelType.PreAssembled
                ? RegisterPreAssembled(context, acadObject, typeProduct, dbObj.DbId, verticalObjectPosition)
                : RegisterAssembled(context, acadObject, switchPanel, typeProduct, verticalObjectPosition);

            var productInstance = context.ProductRegistry.NewProductInstance(acadObject, product, panelProduct);

            // Заполняем "ключевые" свойства инстанса продукта
            productInstance.System = context.System;
            // The drawing object's AcId, as a Guid, is the key that identifies this instance.
            productInstance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, acadObject.AcId.ToGuid());

            var labeledObject = acadObject as ILabeledObject;
            // The marking is written only when the object implements ILabeledObject.
            if (labeledObject != null)
            {
                productInstance.Properties.SetValue(PredefinedFamilies.EvosFamilies.ProductName.Name, labeledObject.Marking);
            }

            AttachInstanceToFloor(context, productInstance, exportObject, verticalObjectPosition);
        }

        private INewExchangeProduct RegisterPreAssembled(IPublishContext context, IAcadObject acadObject, INewExchangeProduct typeProduct, long dbId, TransformationMatrix verticalObjectPosition)
        {
            // For each publisher, the cache maps DbId to a flag. TryAdd fails for a DbId that is
            // already present, so the first panel with DbId 42 gets false and every later one gets
            // true.
            var typeWasRegistered = !context.ExportCache.GetOrAdd<long, bool>(this).TryAdd(dbId, true);
            context.ParentProductCache.Register(acadObject.AcId, typeProduct, verticalObjectPosition, typeWasRegistered);

            return typeProduct;
        }

        private static INewExchangeProduct RegisterAssembled(IPublishContext context, IAcadObject acadObject, ScsSwitchUtpPanel switchPanel, INewExchangeProduct typeProduct, TransformationMatrix verticalObjectPosition)
        {
            // Each assembled panel gets a new product, so two panels from the same kit do not
            // share one.
            var panelProduct = context.ModelBuilder.NewProduct();
            panelProduct.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, acadObject.AcId.ToGuid());

            var labeledObject = acadObject as ILabeledObject;
            if (labeledObject != null)
            {
                panelProduct.Properties.SetValue(PredefinedFamilies.EvosFamilies.ProductName.Name, labeledObject.Marking);
            }

            context.ProductRegistry.NewProductInstance(acadObject, panelProduct, typeProduct);
            // False is passed because the product was created just above and cannot have been
            // registered yet.
            context.ParentProductCache.Register(acadObject.AcId, panelProduct, verticalObjectPosition, false);

            // Only a kit carries a category, so other Db types leave the product without one.
            if (switchPanel.Db is DbSwitchPanelKit { } kit)
            {
                SetAssembledCategory(panelProduct, kit);
            }
            
            return panelProduct;
        }

        private static void SetAssembledCategory(IExchangePropertyContainer panelProduct, IDbScsPanel kit)
        {
            // The property is found by reflection; if it is not found, no category is set.
            var propertyInfo = typeof(DbSwitchPanelKit).GetProperty(nameof(DbSwitchPanelKit.Category));

            if (propertyInfo == null)
            {
                return;
            }

            new EvosCategoryPropertySetter().SetValue(panelProduct.Properties, kit, propertyInfo);
        }

        private static IDbObject ResolveDbObject(ScsSwitchUtpPanel panel)
        {
            // PreAssembled returns the panel's own Db, and Assembled returns the kit's switch
            // panel. An Assembled panel whose Db is not a kit breaks out and reaches the same
            // exception as an unknown type.
            switch (panel.PanelType)
            {
                case PatchPanelType.PreAssembled:
                    return panel.Db;
                case PatchPanelType.Assembled:
                    if (panel.Db is DbSwitchPanelKit { } kit)
                    {
                        return kit.SwitchPanel;
                    }
                    break;
            }

            throw new ArgumentOutOfRangeException(nameof(panel.PanelType), panel.PanelType, $"Unknown panel type: {panel.PanelType}");
        }
    }
}
