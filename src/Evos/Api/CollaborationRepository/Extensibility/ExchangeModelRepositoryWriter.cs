using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Evos.ModelsRepository;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Products;

namespace Evos.Api.CollaborationRepository.Extensibility;

/// <summary>
/// Brings the contents of a models repository in line with an exchange model: products and
/// instances are matched by their "Id"; the new ones are created, the changed ones written, the gone
/// ones removed, so that the transaction holds just the model's changes.
/// </summary>
internal sealed class ExchangeModelRepositoryWriter
{
    /// <summary> The collection field of an object's nested instances. </summary>
    public static DataValueFieldId InstancesField { get; } = new("Instances");

    private static readonly DataValueFieldId NameField = new("Name");
    private static readonly DataValueFieldId KindField = new("Kind");
    private static readonly DataValueFieldId LevelNameField = new("LevelName");
    private static readonly DataValueFieldId NumberField = new("Number");
    private static readonly DataValueFieldId HeightField = new("Height");
    private static readonly DataValueFieldId TransformationMatrixField = new("TransformationMatrix");

    public void Write(InMemoryRepositoryWriter writer, ExchangeModelDocument model)
    {
        Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        var products = new Dictionary<ModelId, ExchangeModelDocument.ExchangeProduct>();
        foreach (var product in model.Products.Where(p => !string.IsNullOrEmpty(p.Id)))
        {
            products[new ModelId(ToGuid(product.Id))] = product;
        }

        foreach (var existing in writer.Products.Where(p => !products.ContainsKey(p.ModelId)).ToList())
        {
            writer.RemoveProduct(existing.ModelId);
        }

        foreach (var pair in products)
        {
            var name = string.IsNullOrEmpty(pair.Value.Name) ? pair.Value.Id : pair.Value.Name;
            var root = writer.GetRootObject(pair.Key);
            if (root == null)
            {
                root = writer.NewProduct(pair.Key, name);
            }
            else
            {
                writer.SetProductName(pair.Key, name);
            }

            WriteInstances(writer, root, pair.Value.Instances);
        }
    }

    private static void WriteInstances(InMemoryRepositoryWriter writer, RepositoryObjectId ownerId,
        List<ExchangeModelDocument.ExchangeInstance> instances)
    {
        var wanted = new Dictionary<Guid, ExchangeModelDocument.ExchangeInstance>();
        foreach (var instance in (instances ?? new List<ExchangeModelDocument.ExchangeInstance>()).Where(i => !string.IsNullOrEmpty(i.Id)))
        {
            wanted[ToGuid(instance.Id)] = instance;
        }

        var existing = writer.GetElements(ownerId, InstancesField);
        foreach (var element in existing.Where(e => !wanted.ContainsKey(e.ObjectId)))
        {
            writer.RemoveElement(ownerId, InstancesField, element);
        }

        foreach (var pair in wanted)
        {
            var id = new RepositoryObjectId(ownerId.ModelId, pair.Key);
            if (!writer.Contains(id))
            {
                writer.NewElement(ownerId, InstancesField, pair.Key, typeof(IReadOnlyProductInstance));
            }

            var instance = pair.Value;
            writer.SetValue(id, NameField, instance.Name);
            writer.SetValue(id, KindField, instance.Kind);
            writer.SetValue(id, LevelNameField, instance.LevelName);
            writer.SetValue(id, NumberField, instance.Number);
            writer.SetValue(id, HeightField, instance.Height);
            writer.SetValue(id, TransformationMatrixField, instance.TransformationMatrix == null
                ? null
                : string.Join(" ", instance.TransformationMatrix.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));

            WriteInstances(writer, id, instance.Instances);
        }
    }

    /// <summary>
    /// The object id of an exchange id: the id itself when it is a GUID, else a GUID made from its
    /// text (the same text gives the same id).
    /// </summary>
    private static Guid ToGuid(string id)
    {
        if (Guid.TryParse(id, out var guid))
        {
            return guid;
        }

        using (var md5 = MD5.Create())
        {
            return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(id)));
        }
    }
}
