using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Result of asu_describe (textual tool): the server-rendered type template in the
/// <c>Reference.md</c> dialect (<c>ENTITY (EQUIPMENT)</c> / <c>Class (EQUIPMENT-CLASS)</c>).
/// The client uses it VERBATIM as the L1 of the prompt hierarchy — the pipeline contract
/// lives here so client and server can never drift.
/// </summary>
/// <param name="Ref">Resolved reference (<c>@Standard:NAME</c> / <c>@Class:NAME</c>).</param>
/// <param name="Kind">Catalog kind (e.g. <c>cable</c>), when applicable.</param>
/// <param name="Type">Entity type (e.g. <c>CABLE-HF</c>, <c>CABLE-CLASS</c>).</param>
/// <param name="Name">Kind or designation (e.g. <c>HF Coaxial cable-RG58 U</c>).</param>
/// <param name="Naming">Naming policy: <c>designation</c> or <c>code</c>.</param>
/// <param name="Manufacturer">Fabricante, si el tipo lo declara (<c>artifact_manufacturer</c>).</param>
/// <param name="Ports">The rendered ENTITY-PORTs; each <c>#PORT</c> slot is exactly one port whose name IS its slot.</param>
/// <param name="Prefix">Code prefix (only for <c>code</c> naming).</param>
/// <param name="Units">The rendered STD-UNITs; a unit <c>#name</c> slot corresponds exactly to one unit <c>@name</c>. Empty when the template declares none.</param>
/// <param name="Signals">Signals: one per port — plus pairing when ≥2 ports and a connection guide; <c>P1</c> is optional.</param>
/// <param name="Fields">Classified required-field slots (numeric/category) for those with distinct legal values.</param>
public sealed record DescribeResult(string Ref, string? Kind, string Type, string Name, string Naming, string? Manufacturer, ImmutableArray<PortView> Ports, string? Prefix, ImmutableArray<UnitView> Units, ImmutableArray<ComplexSignalView> Signals, ImmutableArray<FieldView> Fields);
