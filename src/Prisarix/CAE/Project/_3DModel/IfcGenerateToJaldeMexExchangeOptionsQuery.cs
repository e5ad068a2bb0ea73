/*
 * Collects the target project and the IFC file name for an export to JaldeMex Exchange by showing
 * this object in a property form. QueryOptions first refreshes the exchange from the cloud, then
 * opens the form modally on the dialog stack. The project name field lists names from
 * JaldeMexProjectsValuesProvider, which resolves the exchange service through the platform. The
 * caller gets true only if the dialog was confirmed and a file name is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Data;
using Prisarix.IfcTools;
using Prisarix.IfcTools.JaldeMexConnector;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Options query for IFC export to JaldeMex Exchange; the property grid edits this
    /// object directly, so its public properties are the dialog fields.
    /// </summary>
    public sealed class IfcGenerateToJaldeMexExchangeOptionsQuery : IIfcGeneratorUserOptionsQuery
    {
        private readonly IDialogStack _dialogStack;

        private readonly IJaldeMexExchange _jaldeMexExchange;

        public IfcGenerateToJaldeMexExchangeOptionsQuery(IDialogStack dialogStack, IJaldeMexExchange jaldeMexExchange)
        {
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(jaldeMexExchange, nameof(jaldeMexExchange));

            _dialogStack = dialogStack;
            _jaldeMexExchange = jaldeMexExchange;
        }

        /// <summary>
        /// The type converter turns this field into a choice among the names returned by
        /// JaldeMexProjectsValuesProvider.
        /// </summary>
        [Property(Text = "Project name", Category = "JaldeMex Exchange")]
        [PropertyOrder(1)]
        [TypeConverter(typeof(JaldeMexProjectsValuesProvider))]
        public string ProjectName { get; set; }

        [Property(Text = "IFC file name", Category = "JaldeMex Exchange")]
        [PropertyOrder(2)]
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                // Drops the directory and extension and appends .ifc: "out/model.dat" becomes
                // "model.ifc", and "model" stays "model.ifc". A null value gives ".ifc", since
                // GetFileNameWithoutExtension returns null and null concatenates as empty.
                _filePath = Path.GetFileNameWithoutExtension(value);
                _filePath += ".ifc";
            }
        }

        public bool QueryOptions(IfcProjectInfo projectInfo)
        {
            var form = new UppForm { Text = "JaldeMex Exchange" };
            // Runs before the form is shown, so the refresh finishes before any field can be
            // edited.
            _jaldeMexExchange.UpdateFromCloud();

            // The form edits this object's public properties directly, so the entered values are
            // in place when the dialog closes.
            form.SelectObject(this);

            bool? dialogResult = form.ShowDialogOnOwner(_dialogStack);
            // A null result counts as a cancel, just like false.
            if (!dialogResult.HasValue || !dialogResult.Value)
            {
                return false;
            }
            // The setter always appends .ifc, so FilePath is empty only if it was never assigned;
            // in that case the options are rejected.
            if (string.IsNullOrEmpty(FilePath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null until FilePath is first assigned.
        /// </summary>
        private string _filePath;
    }

    public sealed class JaldeMexProjectsValuesProvider : ValueListConverter<IfcGenerateToJaldeMexExchangeOptionsQuery, string>
    {
        protected override List<string> GetValues(IfcGenerateToJaldeMexExchangeOptionsQuery acadObject)
        {
            // Fetches the project names from the exchange service resolved through the platform,
            // on every call.
            return Prisarix.CwPlatform.ResolveNotNull<IJaldeMexExchange>().GetProjects();
        }
    }
}
