/*
 * Exposes the library's default DTO converter provider as a component, passing every converter
 * lookup straight to it.
 */
#nullable enable

using System;
using Evos.Api.Model.Serialization;
using Evos.ModelsRepository.DataProvider;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services;

[Component]
internal sealed class DefaultDtoConvertersProvider : IDtoConvertersProvider
{
	private readonly IDtoConvertersProvider _inner = DtoConvertersProviderAccessor.Default;

	public IDtoConverter GetDtoConverter(Type type) => _inner.GetDtoConverter(type);
}
