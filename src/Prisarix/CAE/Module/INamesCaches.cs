namespace Prisarix.CAE.Module;

/// <summary>
/// The designations of the vertical structures (risers, stands) of the open drawings, sorted, for
/// the lists the user picks a designation from.
/// </summary>
public interface IVerticalStructureNamesCache : ISortedCache<string>, IUgoTypeRegistrable
{
}

/// <summary>
/// The designations of the trace breaks of the open drawings, sorted.
/// </summary>
public interface ITraceBreaksNamesCache : ISortedCache<string>, IUgoTypeRegistrable
{
}

/// <summary>
/// The designations of the heating inputs and outputs of the open drawings, sorted.
/// </summary>
public interface IHeatingInputOutputNamesCache : ISortedCache<string>, IUgoTypeRegistrable
{
}

/// <summary>
/// The categories of the objects of the open drawings, sorted.
/// </summary>
public interface ICategoriesCache : ISortedCache<string>
{
}

/// <summary>
/// The building numbers used by the building contours of the open drawings, sorted.
/// </summary>
public interface IBuildingIdsCache : ISortedCache<int>
{
}

/// <summary>
/// The building descriptions used by the building contours of the open drawings, sorted.
/// </summary>
public interface IBuildingDescriptionsCache : ISortedCache<string>
{
}

/// <summary>
/// The component that registers, at start-up, the object types whose designations go into the
/// <see cref="IVerticalStructureNamesCache"/>.
/// </summary>
public interface IVerticalStructureNamesCacheCollector
{
}

/// <summary>
/// The component that registers, at start-up, the object types whose designations go into the
/// <see cref="ITraceBreaksNamesCache"/>.
/// </summary>
public interface ITraceBreaksNamesCacheCollector
{
}

/// <summary>
/// The component that registers, at start-up, the object types whose designations go into the
/// <see cref="IHeatingInputOutputNamesCache"/>.
/// </summary>
public interface IHeatingInputOutputNamesCacheCollector
{
}
