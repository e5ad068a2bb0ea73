/*
 * Turns the net's building model into serialized export text. It filters the model objects, then
 * passes each one to the object factory inside a cancellable synchronous progress run. All of them
 * share one model builder created per call, which collects the built elements and any error
 * messages. After the run, collected errors are shown in one dialog, and the builder's model is
 * passed to a model serializer whose text is returned, or null if the user cancelled.
 */
using Prisarix.EBimSerializer.Serialize.Serializers;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.Studio.Forms;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using MessageBox = System.Windows.MessageBox;
using Prisarix.RBimExchangerCommon.Interfaces;
using Environment = System.Environment;

namespace Prisarix.EBimTools;

[Component(Singletone = false)]
public sealed class EBimSerializer : IEBimSerializer
{
    private readonly IMessageBox _messageBox;
    private readonly IEBimObjectFactory _objectFactory;
    private readonly IProgressShowerFactory _progressShowerFactory;

    public EBimSerializer(IMessageBox messageBox,
                          IEBimObjectFactory objectFactory,
                          IProgressShowerFactory progressShowerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(objectFactory, nameof(objectFactory));
        Guard.ThrowIf.Argument.IsNull(progressShowerFactory, nameof(progressShowerFactory));
        _messageBox = messageBox;
        _objectFactory = objectFactory;
        _progressShowerFactory = progressShowerFactory;
    }

    public string SerializeNet(NetData netData)
    {
        Guard.ThrowIf.Argument.IsNull(netData, nameof(netData));
        // A new builder per call keeps elements and errors of one export out of the next; the
        // factory's Create writes into it and never returns a value.
        EBimModelBuilder modelBuilder = new EBimModelBuilder();
        // Room elements and objects flagged ExcludeFromModelExport are left out.
        var modelObjects = netData.Model.AllObjects.Where(o => o is not RoomElementModel).Where(o => o is not IExcludedFromModelExport { ExcludeFromModelExport: true }).ToImmutableArray();

        Model eBimModel;
        
        // A false result from Start means the user cancelled; null is then returned and the caller
        // writes no file.
        if(!_progressShowerFactory.CreateSynchronousInstance(new ProgressBarOptions { HeaderText = PrisarixEBimToolsLocalizationDictionary.СозданиеBimМодели.GetLocalizedString(), CanCancel = true }).Start(state =>
           {
               // The object factory catches an object's failure, records it as a builder error and
               // returns, so one bad object does not end the loop or the progress run.
               state.ForEach(modelObjects, o => _objectFactory.Create(o, netData.Net, modelBuilder));
           }))
        {
            string message = PrisarixEBimToolsLocalizationDictionary.СозданиеМоделиОтменено.GetLocalizedString();
            PrisarixEBimToolsLocalizationDictionary caption = PrisarixEBimToolsLocalizationDictionary.ФайлНеМожетБытьСоздан;
            _messageBox.Show(message, caption, MessageBoxButton.OK);
            return null;
        }
        

        // Errors are shown but do not stop the export; the model is still built from the objects
        // that succeeded.
        if (modelBuilder.Errors.Any())
        {
            // Errors are only read after the progress run completes, so the user sees all of them
            // at once rather than one dialog per failed object.
            ShowErrors(modelBuilder.Errors);
        }

        // The serializer and its parts are built fresh for each call.
        ModelSerializer serializer = new ModelSerializer(new ProfileSerializer(),
                                                         new GraphicSerializer(),
                                                         new ModelFormatter(),
                                                         new ModelVersionUpdater());

        // The model id is the current project's Guid.
        eBimModel = modelBuilder.CreateModel(netData.CurrentProject.Guid.ToString());

        // The resulting text goes back to the caller, which saves it to the chosen file.
        return serializer.Serialize(eBimModel);
    }

    private void ShowErrors(IEnumerable<string> errors)
    {
        // Each error becomes one line of a single message.
        string message = string.Join(Environment.NewLine, errors);
        string caption = PrisarixEBimToolsLocalizationDictionary.ВпроцессеСозданияФайлаБылиОбнаруженыСледующиеОшибки.GetLocalizedString();
        _messageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
