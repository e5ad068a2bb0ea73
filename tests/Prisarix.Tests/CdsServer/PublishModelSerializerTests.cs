using System;
using System.IO;
using System.Linq;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Model.Serializer;
using Evos.Api.Model;
using Evos.Api.Model.Serialization;
using Evos.CommonValueObjects;
using Evos.ModelsRepository.DataProvider;
using Xunit;

namespace Prisarix.Tests.CdsServer
{
    /// <summary>
    /// The CDS core's importer reads what the CAE client exports: a model built by the client's exchange model builder and
    /// written by its JSON serializer comes back as a model to publish whose instances point at the products and
    /// systems they were made of, with one family object per family name and the values' types kept where JSON has them.
    /// </summary>
    public class PublishModelSerializerTests
    {
        [Fact]
        public void TheClientsExportReadsBackWithInstancesLinkedToTheirProductsAndSystemsAndSharedFamilies()
        {
            var project = Guid.NewGuid();
            var family = new ExchangeFamilyDescription("Изделие");
            var code = new ExchangePropertyDescription<string>("Код", family);
            var power = new ExchangePropertyDescription<double>("Мощность", family);
            var count = new ExchangePropertyDescription<int>("Количество", family);
            var builder = ExchangeModelBuilderFactory.Create(project);
            var cabinet = builder.NewProduct();
            cabinet.KeyProperties.SetValue(code, "ЩР-1");
            cabinet.Properties.SetValue(power, 12.5);
            var breaker = builder.NewProduct();
            breaker.KeyProperties.SetValue(code, "QF1");
            var system = builder.NewSystem("ЭМ1", Color.FromSRgb(255, 0, 0, 255, false));
            system.KeyProperties.SetValue(code, "ЭМ1");
            var instance = cabinet.NewProductInstance(breaker);
            instance.System = system;
            instance.Properties.SetValue(count, 2);
            var stream = new MemoryStream();
            ExchangeModelSerializerFactory.CreateSerializer(DtoConvertersProviderAccessor.Default).Serialize(builder.Build().Value, stream);
            stream.Position = 0;

            var model = new PublishModelSerializer().Deserialize(stream);

            Assert.Equal(project, model.ProjectId);
            Assert.Equal(new[] { "ЩР-1", "QF1", "ЭМ1" }, model.Products.Select(p => (string)p.KeyProperties.Values["Код"].Value));
            var read = Assert.Single(model.Products[0].ProductInstances);
            Assert.Same(model.Products[1], read.Product);
            Assert.Same(model.Products[2], read.System);
            Assert.Equal(2L, read.Properties.Values["Количество"].Value);
            Assert.Equal(12.5, model.Products[0].Properties.Values["Мощность"].Value);
            var shared = Assert.Single(model.FamilyDescriptions);
            Assert.Equal(new[] { "Код", "Мощность", "Количество" }, shared.PropertyDescriptions.Keys);
            Assert.All(model.Products, p => Assert.Same(shared, Assert.Single(p.FamilyDescriptions)));
        }
    }
}
