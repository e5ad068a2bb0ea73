/*
 * Publishes a serialized publish model into a concurrent repository, with the model read either
 * from a file path or from a stream. Both methods deserialize the model, then publish it through a
 * publisher created for the repository that reports to the given output.
 */
using System.IO;
using Prisarix.Common.Guard;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.ModelsRepository;
using Eldeza.Api.Model.Publish;
using Eldeza.Api.Model.Serializer;
using Eldeza.Cds.Core.Publisher;
using Eldeza.Cds.Core.Publisher.PublisherScope;

namespace Eldeza.Cds.Core.Tools;

public sealed class RepositoryImporter : IRepositoryImporter
{
    /// <summary>
    /// Only output and repository are checked; the path goes straight to the deserializer.
    /// </summary>
    public void ImportFromFolder(IResultOutput output, IConcurrentRepository repository, string serializedFilePath)
    {
        ThrowIf.Argument.IsNull<IResultOutput>(output);
        ThrowIf.Argument.IsNull<IConcurrentRepository>(repository);

        var factory = new PublisherFactory();
        
        // The publisher is used only through this lifetime object, which is disposed when the
        // method ends, after Publish completes or throws.
        using var publisherLifetime = factory.CreatePublisher(repository, output);
        var publisher = publisherLifetime.Publisher;

        var serializer = new PublishModelSerializer();
        var model = serializer.Deserialize(serializedFilePath);
        
        publisher.Publish(model);
    }

    public void ImportFromStream(IResultOutput output, IConcurrentRepository repository, Stream stream)
    {
        ThrowIf.Argument.IsNull<IResultOutput>(output);
        ThrowIf.Argument.IsNull<IConcurrentRepository>(repository);

        var factory = new PublisherFactory();

        using var publisherLifetime = factory.CreatePublisher(repository, output);
        var publisher = publisherLifetime.Publisher;

        var serializer = new PublishModelSerializer();
        // Reading starts at the stream's current position, which is why CollabRepositoryService
        // resets it to 0 before each attempt.
        var model = serializer.Deserialize(stream);

        publisher.Publish(model);
    }
}
