/*
 * Turns each feeder's traced group net into a schematic tree of elements joined by wires.
 * BuildSchemaNet first has the group builder compute the net's groups, then builds every ElFider
 * node. BuildSchemaGroupNet roots the tree at an Automat element for the group root and grows it
 * through the recursive CreateSchemaWire, CreateBoxElement and CreateConsumerElement. It then
 * walks the tree once to collect wires and consumers into the SchemaNet. Wires join the tree only
 * through the PrevElement setter, which puts them in the element's Wires list, so the builders'
 * return values are mostly ignored. A topology the builder cannot classify raises
 * TopologyException, which becomes a warning and the emptying of cable-out contents on the
 * feeder's slaves.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN;

/// <summary>
/// Построитель электросхемы
/// </summary>
[Component]
public sealed class SchemaNetBuilder : ISchemaNetBuilder
{
    /// <summary>
    /// Computes the net's groups; it must run before any schema is built.
    /// </summary>
    private readonly IElGroupBuilder _groupNetBuilderService;

    public SchemaNetBuilder(IElGroupBuilder groupNetBuilderService)
        => _groupNetBuilderService = groupNetBuilderService;

    /// <summary>
    /// Построить схему для электросети
    /// </summary>
    /// <param name="net">Электросеть</param>
    public void BuildSchemaNet(IAcadNet net)
    {
        // Groups come first because BuildSchemaGroupNet reads each feeder's FiderGroupNet and
        // returns without building when its root is missing.
        _groupNetBuilderService.BuildNetGroups(net);
        foreach (var fider in GetGroups(net)) BuildSchemaGroupNet(fider);
    }

    /// <summary>
    /// Построить схему для фидера
    /// </summary>
    /// <param name="elFider">Фидер</param>
    public void BuildSchemaGroupNet(ElFider elFider)
    {
        // Without a group root the feeder keeps whatever FiderSchemaNet it already had.
        if (elFider.FiderGroupNet?.RootItem == null)
        {
            return;
        }

        SchemaElement fiderRoot = new()
        {
            ElementType = SchemaElementType.Automat,
            ElementNode = elFider.FiderGroupNet.RootItem
        };
        // The second argument tells the schema net whether the feeder's board distribution type is
        // a group type.
        elFider.FiderSchemaNet = new SchemaNet(fiderRoot, elFider.BoardDistributionType.IsGroup());
        elFider.FiderSchemaNet.RootElement.FillSchemaNetElementValues();
        try
        {
            // Only children whose property object is an ElGroupCable start a wire; other children
            // of the root are skipped.
            foreach (EtConnNetItem item in elFider.FiderGroupNet.RootItem.Children)
            {
                BuildSchemaNet(item, elFider.FiderSchemaNet.RootElement);
            }

            // Refresh runs once all children are built, so each wire and element is collected once.
            RefreshSchema(elFider.FiderSchemaNet, elFider);

            // Untraced consumers get elements, and their own wires, built outside the tree after
            // the walk, so RefreshSchema never collects them; only those whose item object is an
            // ElConsumer are listed.
            if (elFider.FiderGroupNet.RootItem is ElGroupNetItem fiderGNI)
            {
                foreach (EtConnNetItem unTracedItem in fiderGNI.UntracedConsumers)
                {
                    var unTracedSI = CreateConsumerElement(unTracedItem);
                    if (unTracedSI.ElementNode.ItemObject is ElConsumer)
                    {
                        elFider.FiderSchemaNet.UntracedConsumerElements.Add(unTracedSI);
                    }
                }
            }
        }
        catch (TopologyException)
        {
            // The warning names the feeder's owner and the feeder; the schema net assigned above
            // stays in place, partly built.
            String s = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10125) + "\n";
            s += elFider.MainAcadNodeOwner.TitleName + " : " + elFider.TitleName + "\n\n";
            s += LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10126) + "\n";
            s += LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10128) + "\n\n";
            s += LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10129);
            CwPlatform.ResolveNotNull<IMessageBox>()
                      .Show(s, LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10130), MessageBoxButton.OK,
                            MessageBoxImage.Warning);
            ClearTrains(elFider);
        }
    }

    /// <summary>
    /// For every slave whose owner supports trains and has an ScsCableOut child, empties that child
    /// and marks the owner modified, then saves the net's modified objects once; null slaves and
    /// owners without a cable-out are skipped.
    /// </summary>
    private void ClearTrains(ElFider fider)
    {
        foreach (IPortSlave slave in fider.Slaves)
        {
            var trainObject = slave?.MainAcadNodeOwner as ITrainSupport;
            var cableOut = trainObject?.GetChild<ScsCableOut>();

            if (cableOut is null)
            {
                continue;
            }

            cableOut.RemoveAll();
            trainObject.Modify();
        }

        fider.Net.ModelObjects.SaveMeModifiedObjects();
    }

    /// <summary>
    ///     Обновление схемы
    /// </summary>
    /// <param name="schemaNet">Схема.</param>
    /// <param name="fider">Фидер.</param>
    private void RefreshSchema(SchemaNet schemaNet, ElFider fider)
    {
        // Depth-first walk from the root: ProcessWire adds a wire and visits its end element, and
        // CheckConsumer records consumers and recurses into that element's wires.
        foreach (SchemaWire w in schemaNet.RootElement.Wires) ProcessWire(w, schemaNet);
        // The feeder is set after the walk, on exactly the collected wires, so wires built for
        // untraced consumers get none.
        foreach (SchemaWire cw in schemaNet.Wires) cw.WireFider = fider;
    }

    /// <summary>
    /// Every element, whatever its type, has its outgoing wires processed; only Consumer elements
    /// are tested as an ElConsumer, a feeder owned by an IShell, or a socket.
    /// </summary>
    private void CheckConsumer(SchemaElement schemaElement, SchemaNet schemaNet)
    {
        if (schemaElement.ElementType == SchemaElementType.Consumer)
        {
            if (schemaElement.ElementNode.ItemObject is ElConsumer)
            {
                schemaNet.ConsumerElements.Add(schemaElement);
            }

            if ((schemaElement.ElementNode.ItemObject as ElFider)?.MainAcadNodeOwner is IShell)
            {
                schemaNet.ConsumerElements.Add(schemaElement);
            }

            CheckIsLights(schemaElement, schemaNet);
        }

        foreach (SchemaWire wire in schemaElement.Wires) ProcessWire(wire, schemaNet);
    }

    /// <summary>
    /// Sets IsSockets when the property object is an ElSocket with no attached consumers; nothing
    /// here clears the flag.
    /// </summary>
    public static void CheckIsLights(SchemaElement schemaElement, SchemaNet schemaNet)
    {
        if (schemaElement.ElementNode.PropertyObject is ElSocket socket && socket.GetAttachedConsumers().Count == 0)
        {
            schemaNet.IsSockets = true;
        }
    }

    private void ProcessWire(SchemaWire wire, SchemaNet schemaNet)
    {
        schemaNet.Wires.Add(wire);
        CheckConsumer(wire.EndElement, schemaNet);
    }

    private void BuildSchemaNet(EtConnNetItem thisNetItem, SchemaElement prevSchemaElement)
    {
        if (thisNetItem.PropertyObject is ElGroupCable)
        {
            CreateSchemaWire(thisNetItem, prevSchemaElement);
        }
    }

    /// <summary>
    /// Builds one wire by following a chain of connection items: each call appends the item to
    /// WireNodes and decides by its child count and the first child's property object. A single
    /// cable child extends the same wire; any other single child, or a fork whose first child is a
    /// cable, ends it at a new element. Example: cable A whose only child B is a cable whose only
    /// child C is a consumer gives one wire with nodes A and B ending at a consumer element for C.
    /// </summary>
    private SchemaWire CreateSchemaWire(EtConnNetItem connNetItem, SchemaElement prevSchemaElement,
                                        SchemaWire wire = null)
    {
        if (wire == null)
        {
            // Only the first call of a chain creates the wire, attaches it to the previous element
            // and copies the marking of a labelled first item; recursive calls reuse it.
            wire = new SchemaWire {PrevElement = prevSchemaElement};
            if (connNetItem is ILabeledObject lo)
            {
                wire.Marking = lo.Marking;
                wire.IsDoMarking = lo.IsDoMarking;
            }
        }

        wire.WireNodes.Add(connNetItem);
        object thisNodeObject = null;
        if (connNetItem.Children.Count > 0) thisNodeObject = connNetItem.Children[0].PropertyObject;
        // One child with no property object: the end is a box with no node, whose wires start from
        // that child's children.
        if (connNetItem.Children.Count == 1 && thisNodeObject == null)
        {
            var element = CreateBoxElement(connNetItem.Children[0], null);
            wire.EndElement = element;
        }
        else if (thisNodeObject != null && connNetItem.Children.Count == 1 &&
                 GetNodeType(thisNodeObject.GetType()) == SchemaType.Wire)
        {
            wire = CreateSchemaWire(connNetItem.Children[0], prevSchemaElement, wire);
        }
        else if (thisNodeObject != null && connNetItem.Children.Count > 1 &&
                 GetNodeType(thisNodeObject.GetType()) == SchemaType.Wire)
        {
            // A fork: the end is a box with no node, and every child of this item, the first cable
            // included, starts a new wire.
            var element = CreateBoxElement(connNetItem, null);
            wire.EndElement = element;
        }
        else if (thisNodeObject != null && connNetItem.Children.Count == 1 &&
                 GetNodeType(thisNodeObject.GetType()) == SchemaType.Consumer)
        {
            var element = CreateConsumerElement(connNetItem.Children[0]);
            wire.EndElement = element;
        }
        else if (thisNodeObject != null && connNetItem.Children.Count == 1 &&
                 GetNodeType(thisNodeObject.GetType()) == SchemaType.Box)
        {
            // Box end: the element's node is the child, and its wires come from the child's
            // children.
            var element = CreateBoxElement(connNetItem, connNetItem.Children[0]);
            wire.EndElement = element;
        }
        else
        {
            // Reached with no children, a first child of Unknown type, or several children whose
            // first is not a cable; BuildSchemaGroupNet catches it.
            throw new TopologyException(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.AcNews_10131));
        }

        return wire;
    }

    /// <summary>
    /// The first matching check wins, so a type assignable to several listed classes is classified
    /// by the earliest test; anything unmatched is Unknown and ends in TopologyException.
    /// </summary>
    private SchemaType GetNodeType(Type type)
    {
        if (typeof(ElConsumer).IsAssignableFrom(type)) return SchemaType.Consumer;
        if (typeof(ElSwitch).IsAssignableFrom(type)) return SchemaType.Consumer;
        if (typeof(ElCSwitch).IsAssignableFrom(type)) return SchemaType.Consumer;
        if (typeof(ElFider).IsAssignableFrom(type)) return SchemaType.Consumer;
        if (typeof(ElComplexLighting).IsAssignableFrom(type)) return SchemaType.Consumer;
        if (typeof(ElBox).IsAssignableFrom(type)) return SchemaType.Box;
        if (typeof(ElCase).IsAssignableFrom(type)) return SchemaType.Box;
        if (typeof(ElDbCase).IsAssignableFrom(type)) return SchemaType.Box;
        if (typeof(ElSingleBox).IsAssignableFrom(type)) return SchemaType.Box;
        if (typeof(ElGroupCable).IsAssignableFrom(type)) return SchemaType.Wire;
        return SchemaType.Unknown;
    }

    /// <summary>
    /// Each child of the consumer item starts its own wire from the new element; a consumer with no
    /// children ends the branch.
    /// </summary>
    private SchemaElement CreateConsumerElement(EtConnNetItem thisItem)
    {
        SchemaElement element = new();
        element.ElementType = SchemaElementType.Consumer;
        element.ElementNode = thisItem;
        element.FillSchemaNetElementValues();
        foreach (EtConnNetItem child in thisItem.Children) CreateSchemaWire(child, element);
        return element;
    }

    /// <summary>
    /// With thisItem null the box has no node and takes its wires from prev's children; otherwise
    /// they come from thisItem's children, where a child item that is an ElGroupCable starts a wire
    /// and any other child becomes an Automat element whose own children start wires.
    /// </summary>
    private SchemaElement CreateBoxElement(EtConnNetItem prev, EtConnNetItem thisItem)
    {
        SchemaElement element = new();
        element.ElementType = SchemaElementType.Box;
        element.ElementNode = thisItem;
        element.FillSchemaNetElementValues();
        if (thisItem == null)
            foreach (EtConnNetItem child in prev.Children)
                CreateSchemaWire(child, element);
        else
            foreach (EtConnNetItem child in thisItem.Children)
            {
                if (child is ElGroupCable)
                {
                    CreateSchemaWire(child, element);
                }
                else
                {
                    SchemaElement automat = new()
                    {
                        ElementType = SchemaElementType.Automat,
                        ElementNode = child
                    };
                    automat.FillSchemaNetElementValues();
                    // These wires hang on the box through PrevElement while StartElement records
                    // the automat, which is reachable only through them.
                    foreach (EtConnNetItem smallChild in child.Children)
                        CreateSchemaWire(smallChild, element).StartElement = automat;
                }
            }

        return element;
    }

    /// <summary>
    /// Every ElFider node of the net.
    /// </summary>
    private IEnumerable<ElFider> GetGroups(IAcadNet net) => net.GetNodes<ElFider>();

    private enum SchemaType
    {
        Box,
        Consumer,
        Wire,
        Unknown
    }

    #region Nested type: TopologyException

    private class TopologyException : Exception
    {
        public TopologyException(string message) : base(message)
        {
        }
    }

    #endregion
}
