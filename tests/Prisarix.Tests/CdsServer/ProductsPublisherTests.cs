using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Model.Publish;
using Eldeza.Cds.Core.Mapping;
using Eldeza.Cds.Core.Publisher;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Evos.Api.Model.Output;
using Moq;
using Xunit;

namespace Prisarix.Tests.CdsServer
{
    /// <summary>
    /// The CDS core's product stage of a publish: the model's values of a product are matched to the properties of its
    /// repository product (one family, which holds only the power), and the property stage writes each one matched.
    /// </summary>
    public class ProductsPublisherTests
    {
        private readonly Guid _familyId = Guid.NewGuid();

        [Fact]
        public void APropertyTheRepositoryProductHasIsMatchedToTheModelsValue()
        {
            Assert.Equal(new Dictionary<string, bool> { ["power"] = true }, Publish("power"));
        }

        [Fact]
        public void APropertyTheRepositoryProductHasIsMatchedAlsoAfterOneItLacks()
        {
            Assert.Equal(new Dictionary<string, bool> { ["voltage"] = false, ["power"] = true }, Publish("voltage", "power"));
        }

        /// <summary>Publishes a product with the values named; gives whether each is matched.</summary>
        private Dictionary<string, bool> Publish(params string[] values)
        {
            ICdsPropertyValues keys = Values(), properties = Values(values);
            var cdsProduct = Mock.Of<ICdsProduct>(p => p.KeyProperties == keys && p.Properties == properties
                && p.ProductInstances == new List<ICdsProductInstance>() && p.FamilyDescriptions == new List<ICdsFamilyDescription>()
                && p.ExcludedFamilyDescriptions == new List<ICdsFamilyDescription>());
            var power = new Mock<IPropertyInstance>();
            power.SetupGet(i => i.FieldId).Returns(new FamilyFieldId(new FamilyFacadeId(_familyId), new DataValueFieldId("power")));
            var family = new Mock<IFamily>();
            family.SetupGet(f => f.FamilyDescription).Returns(Mock.Of<IFamilyDescription>(d => d.IsSingleFamily && d.FacadeId == new FamilyFacadeId(_familyId)));
            family.Setup(f => f.GetProperties()).Returns(new[] { power.Object });
            family.Setup(f => f.AsRepositoryObject()).Returns(family.Object);
            var product = Mock.Of<IProduct>(p => p.Families == new[] { family.Object } && p.NestedInstances == new IProductInstance[0]);
            var model = new PublishModelMap(Mock.Of<IPublishModel>(m => m.Products == new[] { cdsProduct } && m.FamilyDescriptions == new ICdsFamilyDescription[0]));
            model.Products[0].Map(product);

            new ProductsPublisher(new ResultOutput()).PublishProducts(Mock.Of<RepositoryWriteAccess>(), model, new PropertyMapper());

            return model.Products[0].PropertiesMap.PropertiesMap.Values.ToDictionary(p => p.DataValueFieldId.ToString(), p => p.IsMapped);
        }

        private ICdsPropertyValues Values(params string[] ids)
        {
            var values = ids.ToDictionary(id => id, id =>
            {
                var description = Mock.Of<ICdsPropertyDescription>(d => d.Id == id && d.FamilyId == new CdsFamilyId(_familyId));
                return Mock.Of<ICdsPropertyValue>(v => v.Description == description);
            });
            return Mock.Of<ICdsPropertyValues>(v => v.Values == values);
        }
    }
}
