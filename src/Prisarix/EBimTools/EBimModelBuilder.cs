/*
 * Collects elements with their graphics and connectors with their profiles, storing each distinct
 * graphic or profile once and giving the element or connector a list of indices into that shared
 * storage. Combined elements arrive as one main part plus any number of parts under the same
 * GlobalId. They stay pending until CreateModel, which merges the parts' graphics into the main
 * part's element and adds it through AddElement like any other element. All combined parts must
 * therefore be registered before CreateModel is called. Error messages are gathered in Errors,
 * next to the model.
 */
using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools.CombinedElements;
using Prisarix.Geometry.Objects;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;


namespace Prisarix.EBimTools;

public sealed class EBimModelBuilder
{
    /// <summary>
    /// Main parts keyed by their GlobalId; a second main part with the same id makes Dictionary.Add
    /// throw.
    /// </summary>
    private readonly Dictionary<GlobalId, CombinedElementMainPart> _combinedElementMainParts = new();

    /// <summary>
    /// Parts grouped by the id of their main part. A group whose id has no main part is never read,
    /// so those parts never reach the model.
    /// </summary>
    private readonly Dictionary<GlobalId, List<CombinedElementPart>> _combinedElementParts = new();

    private readonly GraphicObjects _graphicObjects;
    /// <summary>
    /// Maps each graphic already stored to the index GraphicObjects.Add gave it, so graphics that
    /// compare equal share one stored entry.
    /// </summary>
    private readonly Dictionary<IEBimGraphic, int> _graphics = new();
    private readonly List<Element> _elements;
    private readonly ProfileObjects _profileObjects;
    private readonly Dictionary<IEBimProfile, int> _profiles = new();
    private readonly List<Connector> _connectors;

    public EBimModelBuilder()
    {
        _graphicObjects = new GraphicObjects();
        _elements = new List<Element>();
        _profileObjects = new ProfileObjects();
        _connectors = new List<Connector>();
        Errors = new List<string>();
    }

    public void AddElement(Element element, IEnumerable<IEBimGraphic> graphicObjects)
    {
        Guard.ThrowIf.Argument.IsNull(graphicObjects, nameof(graphicObjects));
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        List<int> graphicIndices = new List<int>();
        foreach (IEBimGraphic graphicObject in graphicObjects)
        {
            int graphicIndex;
            // Reuses an earlier index where one exists: for graphics A, B, A, where Add gave A 0
            // and B 1, the element gets [0, 1, 0].
            if (!_graphics.TryGetValue(graphicObject, out graphicIndex))
            {
                graphicIndex = _graphicObjects.Add(graphicObject);
                _graphics.Add(graphicObject, graphicIndex);
            }
            graphicIndices.Add(graphicIndex);
        }
        // Overwrites any indices the element already had; the element itself is stored by
        // reference.
        element.GraphicIndices = graphicIndices;
        _elements.Add(element);
    }

    public void AddConnector(Connector connector, IEnumerable<IEBimProfile> profiles)
    {
        Guard.ThrowIf.Argument.IsNull(connector, nameof(connector));
        Guard.ThrowIf.Argument.IsNull(profiles, nameof(profiles));
        List<int> profileIndices = new List<int>();
        foreach (IEBimProfile profile in profiles)
        {
            int profileIndex;
            if (!_profiles.TryGetValue(profile, out profileIndex))
            {
                profileIndex = _profileObjects.Add(profile);
                _profiles.Add(profile, profileIndex);
            }

            profileIndices.Add(profileIndex);
        }

        connector.ProfileIndices = profileIndices;
        _connectors.Add(connector);
    }

    public void AddCombinedElementMainPart(CombinedElementMainPart mainPart, GlobalId id)
    {
        Guard.ThrowIf.Argument.IsNull(mainPart, nameof(mainPart));
        _combinedElementMainParts.Add(id, mainPart);
    }

    public void AddCombinedElementPart(CombinedElementPart combinedElementPart, GlobalId id)
    {
        Guard.ThrowIf.Argument.IsNull(combinedElementPart, nameof(combinedElementPart));

        // The first part for an id starts a new list, and later parts are appended in the order
        // they arrive.
        if (_combinedElementParts.TryGetValue(id, out var parts))
        {
            parts.Add(combinedElementPart);
        }
        else
        {
            _combinedElementParts.Add(id, new List<CombinedElementPart> { combinedElementPart });
        }

    }

    public Model CreateModel(string id)
    {
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        // Combined elements are added only here, so they follow every element added directly
        // before this call.
        AddCombinedElements();
        return new Model(_graphicObjects,
                         _elements,
                         _profileObjects,
                         _connectors, id);
    }

    private void AddCombinedElements()
    {
        foreach (var mainPart in _combinedElementMainParts)
        {
            Element elementToAdd = mainPart.Value.Element;
            // ToList makes a new list, so appending the parts' graphics leaves the main part's own
            // sequence unchanged.
            List<IEBimGraphic> allMainPartGraphics = mainPart.Value.Graphics.ToList();

            int graphicCode = 0;
            if (_combinedElementParts.TryGetValue(mainPart.Key, out var parts))
            {
                foreach (var part in parts)
                {
                    // Moving by the negated element position shifts part graphics to coordinates
                    // relative to the element, before the main part's matrix is applied.
                    Vector3D moveVector = -elementToAdd.Position.ToVector();
                    allMainPartGraphics.AddRange(part.Graphics.Select(graphic => graphic.Move(moveVector).Transform(mainPart.Value.TransformMatrix)));
                    // The hash codes of the parts' graphics are summed, with int overflow
                    // wrapping. With hashes 5 and 7 the sum is 12; with no parts it stays 0.
                    part.Graphics.ForEach(graphic => graphicCode += graphic.GetHashCode());
                }
            }

            // Changes the element's FamilyName in place, for example "Pump" becomes "Pump_12", so
            // combinations with different part graphics usually get different family names.
            elementToAdd.FamilyName += $"_{graphicCode}";
            AddElement(elementToAdd, allMainPartGraphics);
        }
    }

    public void AddError(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        Errors.Add(message);
    }

    public IList<string> Errors { get; }
}
