/*
 * Serializes versioned models to JSON and reads them back with checks and an upgrade step.
 * Deserialize parses the text on a worker task while polling for cancellation. It then reads
 * VersionId and ModelId from the raw JSON before binding. Bad or missing fields give
 * InvalidFileFormat, a different ModelId gives WrongModelData, and a version above the session
 * version gives TryOpenNewerVersion. Only then is the model bound and upgraded, and failures at
 * that stage become UndefinedError. Subclasses supply the session version and model identifier.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.Utils.IO;

namespace Prisarix.RBimExchangerCommon.Serializer
{
    public abstract class VersionModelFormatter<TModel> : IVersionModelFormatter<TModel> 
        where TModel : class, IVersionModel
    {

        protected readonly JsonSerializerSettings SerializerSettings;

        protected abstract int SessionModelVersionId { get; }

        protected abstract string SessionModelId { get; }

        protected VersionModelFormatter (IReadOnlyList<JsonConverter> converters)
        {
            // Serialize and Deserialize share these settings, so the custom binder and the given
            // converters apply in both directions.
            SerializerSettings = new JsonSerializerSettings()
            {
                Binder = new PrisarixSerializationBinder()
            };
            foreach (var converter in converters)
                SerializerSettings.Converters.Add(converter);
        }

        public string Serialize(TModel model)
        {
           return JsonConvert.SerializeObject(model, SerializerSettings);
        }

        public DeserializeVersionModelResult<TModel> Deserialize(
            string stringRepresentation,
            IModelVersionUpdater <TModel> updater,
            CancellationToken token)
        {
            JObject jObject = null;
            var parseTask = Task.Run(() => jObject = JObject.Parse(stringRepresentation));

            // Cancellation is checked about every 300 ms, and the calling thread blocks meanwhile.
            while (!token.IsCancellationRequested && !parseTask.IsCompleted)
                Task.Delay(300).Wait();

            // Checked first, so a cancel that arrives just as parsing completes still yields
            // UserCancel; the parse task itself is not stopped.
            if (token.IsCancellationRequested)
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.UserCancel, 0, null, null);

            if (parseTask.IsFaulted)
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.InvalidFileFormat, 0, null, parseTask.Exception);

            // The cast accepts a JSON number or a numeric string; a missing property gives null.
            var versionIdString = (string)jObject["VersionId"];
            if (versionIdString == null || !int.TryParse(versionIdString,out var versionId))
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.InvalidFileFormat, 0, null, null);

            var modelIdString = (string)jObject["ModelId"];
            if (modelIdString== null)
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.InvalidFileFormat, 0, null, null);

            if(modelIdString!=SessionModelId)
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.WrongModelData, 0, null, null);

            if (versionId > SessionModelVersionId)
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.TryOpenNewerVersion,versionId, null, null);

            try
            {
                var serializer = JsonSerializer.Create(SerializerSettings);
                var data = jObject.ToObject<TModel>(serializer);
                // Example: data at version 1 with session version 3 comes back at version 3; any
                // other final VersionId is turned into an error below.
                updater.UpdateToActualVersion(data); 
                if(data.VersionId!=SessionModelVersionId)
                    throw new Exception($"Update from {versionId} to {SessionModelVersionId} fails");
                // VersionId here is the version read from the text, not the upgraded one.
                return new DeserializeVersionModelResult<TModel>(DeserializeResultStatus.Ok, versionId, data, null);
            }
            catch (Exception e)
            {
                return new DeserializeVersionModelResult<TModel>(
                    DeserializeResultStatus.UndefinedError, versionId, null, e);
            }
        }
    }
}
