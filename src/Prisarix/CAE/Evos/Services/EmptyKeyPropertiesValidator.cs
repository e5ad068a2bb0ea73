/*
 * Flags new exchange-model products that have an empty key property and publishes one validation
 * error per such product to the diagnostics output. Success is judged by comparing the output's
 * error count before and after the check, so errors already in the output do not count against
 * this run.
 */
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

public sealed class EmptyKeyPropertiesValidator
{
	private readonly IPublishDiagnostics _output;
	private readonly IProductRegistry _productRegistry;
	private readonly IEvosPropertyCache _evosPropertyCache;

	public EmptyKeyPropertiesValidator(
		IPublishDiagnostics resultOutput,
		IProductRegistry productRegistry,
		IEvosPropertyCache evosPropertyCache)
	{
		Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));
		Guard.ThrowIf.Argument.IsNull(productRegistry, nameof(productRegistry));
		Guard.ThrowIf.Argument.IsNull(evosPropertyCache, nameof(evosPropertyCache));

		_output = resultOutput;
		_productRegistry = productRegistry;
		_evosPropertyCache = evosPropertyCache;
	}

	public bool ValidateAll(IReadOnlyExchangeModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model, nameof(model));

		// Only errors added by this run decide the result. If the output already holds three
		// errors and one product fails, the count reaches four and false is returned.
		int errorCountBefore = GetErrorCount();

		CheckForEmptyKeyProperties(model);

		return GetErrorCount() == errorCountBefore;
	}

	private int GetErrorCount()
	{
		return
			_output.DetailedOutput.Count(t => t.Level == OutputLevel.Error);
	}

	private void CheckForEmptyKeyProperties(IReadOnlyExchangeModel model)
	{
		// Only products of the new-product type are checked; all other products are skipped.
		foreach (var newProduct in model.Products.OfType<IReadOnlyNewExchangeProduct>())
		{
			if (HasEmptyKeyValue(newProduct))
			{
				AddError(new ExchangeModelValidationError(ExchangeModelValidationErrorKind.EmptyKeyProperty,
					newProduct,
					newProduct,
					new List<IReadOnlyExchangePropertyContainer>()));
			}
		}
	}

	private bool HasEmptyKeyValue(IReadOnlyExchangePropertyContainer product)
	{
		// A registered source object is checked first, and any one empty value from the property
		// cache is enough to report the product. Null entries are ignored. Otherwise the product's
		// own key property values decide.
		var obj = _productRegistry.GetSourceObject(product);
		if (obj != null)
		{
			var values = _evosPropertyCache.GetEvosPropertyValues(obj, true);
			var emptyKeyValue = values.FirstOrDefault(p => p?.IsEmpty() == true);
			if (emptyKeyValue != null)
			{
				return true;
			}
		}

		return product.KeyProperties.Values.Any(kvp => EvosPropertyValue.IsValueEmpty(kvp.Value?.Value));
	}

	private void AddError(ExchangeModelValidationError error)
	{
		_output.ToOutput(new ValidationErrorOutputPayload(error), OutputLevel.Error);
	}
}
