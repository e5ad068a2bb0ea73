/*
 * Turns a Model into a string and back by pairing per-item converters with a versioned formatter.
 * On the way out, graphics and profiles go through the injected serializers and elements and
 * connectors through extension methods, giving a SerializableModel that the formatter writes. On
 * the way in, the formatter parses the text and applies the version updater, and the same four
 * groups are converted back. All four collaborators are supplied once at construction.
 */
namespace Prisarix.EBimSerializer.Serialize.Serializers;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.RBimExchangerCommon.Serializer;

public sealed class ModelSerializer
{
    private readonly IProfileSerializer _profileSerializer;
    private readonly IGraphicSerializer _graphicSerializer;
    private readonly IVersionModelFormatter<SerializableModel> _modelFormatter;
    private readonly IModelVersionUpdater<SerializableModel> _modelVersionUpdater;

    public ModelSerializer(
        IProfileSerializer profileSerializer,
        IGraphicSerializer graphicSerializer,
        IVersionModelFormatter<SerializableModel> modelFormatter,
        IModelVersionUpdater<SerializableModel> modelVersionUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(modelVersionUpdater, nameof(modelVersionUpdater));
        Guard.ThrowIf.Argument.IsNull(modelFormatter, nameof(modelFormatter));
        Guard.ThrowIf.Argument.IsNull(profileSerializer, nameof(profileSerializer));
        Guard.ThrowIf.Argument.IsNull(graphicSerializer, nameof(graphicSerializer));
        _profileSerializer = profileSerializer;
        _graphicSerializer = graphicSerializer;
        _modelFormatter = modelFormatter;
        _modelVersionUpdater = modelVersionUpdater;
    }

    /// <summary>
    /// сериализация модели
    /// </summary>
    /// <param name="model">модель ЕСИМ</param>
    /// <returns>строка представления модели</returns>
    public string Serialize(Model model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        // Graphics and profiles keep their source order. An exception from any converter
        // propagates, and no string is produced.
        var serializableGraphicList = new List<ISerializableGraphic>();
        for (var i = 0; i < model.GraphicObjects.Count; i++)
        {
            serializableGraphicList.Add(_graphicSerializer.Serialize(model.GraphicObjects[i]));
        }

        var serializableProfiles = new List<ISerializableProfile>();
        for (var i = 0; i < model.ProfileObjects.Count; i++)
        {
            serializableProfiles.Add(_profileSerializer.Serialize(model.ProfileObjects[i]));
        }

        // The model Id is passed through unchanged, and Deserialize hands it back to the rebuilt
        // Model.
        var serializableModel = new SerializableModel(
            serializableGraphicList,
            model.Elements.Select(e => e.ToSerializableElement()).ToList(),
            serializableProfiles,
            model.Connectors.Select(c => c.ToSerializableConnector()).ToList(),
            model.Id);

        return _modelFormatter.Serialize(serializableModel);
    }

    /// <summary>
    /// Десериализация данных в объект модели
    /// </summary>
    /// <param name="stringRepresentation">текст для десериализации</param>
    /// <param name="token">токен на отмену</param>
    /// <param name="deserializeResultMessageHandler">обработчик результата десериализации потока</param>
    /// <returns>модель</returns>
    public Model? Deserialize(string stringRepresentation, CancellationToken token, IDeserializeResultMessageHandler deserializeResultMessageHandler)
    {
        Guard.ThrowIf.Argument.IsNull(stringRepresentation, nameof(stringRepresentation));
        Guard.ThrowIf.Argument.IsNull(deserializeResultMessageHandler, nameof(deserializeResultMessageHandler));

        // The cancellation token reaches only the formatter; the conversion loops below do not
        // observe it.
        var result = _modelFormatter.Deserialize(stringRepresentation, _modelVersionUpdater, token);
        // Any status other than Ok is reported through the handler and signalled to the caller as
        // a null return rather than an exception.
        if (result.Status != DeserializeResultStatus.Ok)
        {
            deserializeResultMessageHandler.ShowMessage(result);
            return null;
        }

        var serializableModel = result.Model;
        Guard.ThrowIf.Variable.IsNull(serializableModel, nameof(serializableModel));
        // Each graphic DTO goes through the injected graphic serializer. An exception from it ends
        // the load with no model returned.
        var graphics = new GraphicObjects();
        foreach (var serializableGraphic in serializableModel.GraphicObjects)
        {
            graphics.Add(_graphicSerializer.Deserialize(serializableGraphic));
        }

        var profiles = new ProfileObjects();
        foreach (var serializableProfile in serializableModel.ProfileObjects)
        {
            profiles.Add(_profileSerializer.Deserialize(serializableProfile));
        }

        // Elements and connectors are rebuilt with ToElement and ToConnector, mirroring the
        // ToSerializableElement and ToSerializableConnector calls in Serialize.
        var model = new Model(
            graphics,
            serializableModel.Elements.Select(e => e.ToElement()).ToList(),
            profiles,
            serializableModel.Connectors.Select(c => c.ToConnector()).ToList(),
            serializableModel.Id);
        return model;
    }
}
