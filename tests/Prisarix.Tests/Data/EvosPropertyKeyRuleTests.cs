using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Caches.Creation;
using Prisarix.CAE.Db.Evos.Caches.Validation;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Prisarix.Tests.Data
{
    /// <summary>
    /// The rule the editors' start rests on (the Evos property cache, built when the modules run): every catalogue
    /// product type marks at least one property as a key of the product and no setter twice, or the whole cache, and
    /// with it the start, fails, naming each such type. Six catalogue base classes pass the key flag under another
    /// parameter name of the attribute (setEmpty, isRequired, ...): that name marks the key too.
    /// </summary>
    public sealed class EvosPropertyKeyRuleTests
    {
        [Fact]
        public void A_product_type_without_a_key_or_with_a_setter_twice_is_refused_and_the_key_flag_counts_under_any_name()
        {
            var failure = Assert.Throws<InvalidOperationException>(() =>
                new EvosPropertiesSettersCacheBuilder(new EvosProductTypesCacheDataValidator(),
                    new Products(typeof(KeyedProduct), typeof(ProductWithoutKey), typeof(ProductWithSetterTwice))).Build());
            Assert.DoesNotContain(nameof(KeyedProduct) + "]", failure.Message);
            Assert.Contains(nameof(ProductWithoutKey) + "] Type must contain at least one property", failure.Message);
            Assert.Contains(nameof(ProductWithSetterTwice) + "] Duplicate attribute", failure.Message);
        }

        private sealed class Products : IEvosProductTypesProvider
        {
            public Products(params Type[] types) => ProductTypes = types.ToList();

            public ConstantList<Type> ProductTypes { get; }

            public ConstantList<Type> ProductInstanceTypes { get; } = new List<Type>();
        }

        private sealed class KeyedProduct
        {
            [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), setEmpty: true)]
            public string Code { get; set; }

            [EvosProperty(typeof(EvosManufacturerPropertySetter))]
            public string Manufacturer { get; set; }
        }

        private sealed class ProductWithoutKey
        {
            [EvosProperty(typeof(EvosManufacturerArticlePropertySetter))]
            public string Code { get; set; }
        }

        private sealed class ProductWithSetterTwice
        {
            [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
            public string Manufacturer { get; set; }

            [EvosProperty(typeof(EvosManufacturerPropertySetter))]
            public string Vendor { get; set; }
        }
    }
}
