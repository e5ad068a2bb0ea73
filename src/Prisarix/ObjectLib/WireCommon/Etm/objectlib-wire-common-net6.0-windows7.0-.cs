/*
 * Collects sender details for a building specification and turns the specification into a CSV
 * attachment. The attachment is then mailed through the local mail client, uploaded through a web
 * service, or saved to a file the user picks. SetDocument must run before the others: it builds
 * Specification and SenderInfo, which Send, SaveAs and the mail body all read. Send checks the
 * required details, stores a send action in _sendDeleg and runs it on a new STA thread. Sender
 * details persist as XML in the user settings folder: they are loaded in SetDocument and saved
 * after the send window closes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Etm
{
    public sealed partial class SpecificationSenderBase<T> : ISpecificationSender
        where T : global::Prisarix.CAE.Report.Specification.BuildingModel.SpecificationUpdateCmd<global::Prisarix.WireCommon.Reports.WireSpecificationFloor, global::Prisarix.ObjectLib.WireCommon.BuildingModel.ScsFloorContour>
    {
        private readonly global::Prisarix.CAE.ICaeApplication _caeApplication;
        private readonly global::Prisarix.Platform.PlatformIfaces.IMessageBox _messageBox;
        private readonly global::Prisarix.Utils.ICursor _cursor;
        private readonly global::Prisarix.Platform.FormExtension.IDialogStack _dialogStack;
        private readonly global::Prisarix.Studio.Utils.IApplicationInformation _applicationInformation;
        private readonly global::Prisarix.Studio.Core.IDirectories _directories;
        private readonly global::Prisarix.Web.Services.ETMSendMail.IEtmSendMailService _etmSendMailService;
        private const string EtmCsvFileName = "Specification.csv";
        private const string EtmPatternFolderName = "IPro";
        private const string EtmPatternFileName = "IProSpecificationTemplate.xml";
        /// <summary>
        /// Recipient for both paths: the MAPI message built in CreateMail and the upload in
        /// SendMailOnLine.
        /// </summary>
        private const string EtmEmail = "specification@orders.example";
        private readonly string _headOfMail;
        private readonly string _msgSubject;
        /// <summary>
        /// Written by Send just before the worker thread starts and read by SendMailInvoke on that
        /// thread, so it must be assigned before Start.
        /// </summary>
        private global::System.Action? _sendDeleg;

        public SpecificationSenderBase(global::Prisarix.CAE.ICaeApplication caeApplication, global::Prisarix.Platform.PlatformIfaces.IMessageBox messageBox, global::Prisarix.Utils.ICursor cursor, global::Prisarix.Platform.FormExtension.IDialogStack dialogStack, global::Prisarix.Studio.Utils.IApplicationInformation applicationInformation, global::Prisarix.Studio.Core.IDirectories directories, global::Prisarix.Web.Services.ETMSendMail.IEtmSendMailService etmSendMailService)
        {
            // Every dependency is checked before any field is set, so a null argument leaves no
            // partly built sender.
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Web.Services.ETMSendMail.IEtmSendMailService>(etmSendMailService, "etmSendMailService");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Studio.Core.IDirectories>(directories, "directories");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Platform.FormExtension.IDialogStack>(dialogStack, "dialogStack");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.CAE.ICaeApplication>(caeApplication, "caeApplication");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Platform.PlatformIfaces.IMessageBox>(messageBox, "messageBox");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Utils.ICursor>(cursor, "cursor");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Studio.Utils.IApplicationInformation>(applicationInformation, "applicationInformation");
            _caeApplication = caeApplication;
            _messageBox = messageBox;
            _cursor = cursor;
            _dialogStack = dialogStack;
            _applicationInformation = applicationInformation;
            _directories = directories;
            _etmSendMailService = etmSendMailService;
            // Header and subject are formatted once, here, with the localized text and application
            // name in force at construction; the header format receives the application name and a
            // line break as its two arguments.
            _headOfMail = string.Format(WireCommonLocalizationDictionary.Email_AttachmentApplicationName.GetLocalizedString(), this._applicationInformation.ApplicationName, global::System.Environment.NewLine);
            _msgSubject = string.Format(WireCommonLocalizationDictionary.Email_Subject.GetLocalizedString(), this._applicationInformation.ApplicationName);
        }

        /// <summary>
        /// The order matters: SenderInfo is created first because LoadSendInfo fills the same
        /// instance with the saved requisites, overwriting the defaults.
        /// </summary>
        public void SetDocument(global::Prisarix.Studio.Solution.IDocument document)
        {
            this.SenderInfo = this.CreateDefaultSenderInfo();
            this.Specification = this.CreateIProSpecification(document);
            this.LoadSendInfo(this.SenderInfo);
        }

        public Prisarix.Studio.DocCore.DocReport Specification { get; private set; }

        public SpecificationSenderInfo SenderInfo { get; private set; }

        /// <summary>
        /// Resolves the template path one level above the specification base folder; for example, a
        /// base folder "C:\A\Spec" gives "C:\A", then "C:\A\IPro\IProSpecificationTemplate.xml".
        /// </summary>
        private static string EtmSpecificationPattern
        {
            get
            {
                string baseFolder = global::System.IO.Path.GetDirectoryName(new global::Prisarix.CAE.Specification().GetBaseFolder())!;
                string iProFolder = Prisarix.OS.PathCombiner.Combine(baseFolder, "IPro");
                return Prisarix.OS.PathCombiner.Combine(iProFolder, "IProSpecificationTemplate.xml")!;
            }
        }

        /// <summary>
        /// Null when no project is open or when the current project object is not a CaeProject.
        /// </summary>
        private global::Prisarix.CAE.Project.CaeProject? Project => this._caeApplication.CurProject?.Object as global::Prisarix.CAE.Project.CaeProject;

        /// <summary>
        /// With no project the Region stays null; otherwise it takes the first entry that
        /// GetRegions returns.
        /// </summary>
        private SpecificationSenderInfo CreateDefaultSenderInfo()
        {
            SpecificationSenderInfo senderInfo = new SpecificationSenderInfo();
            if (this.Project is null)
            {
                return senderInfo;
            }
            senderInfo.Region = global::ETM.Regions.GetRegions()[0];
            return senderInfo;
        }

        /// <summary>
        /// The modal window receives this sender; sender details are saved once it closes, however
        /// it was closed.
        /// </summary>
        public void SendSpecificationToEtm()
        {
            ((global::Prisarix.Electrica.AddIn.Reports.Specification.SendSpecificationWindow)new global::Prisarix.Electrica.AddIn.Reports.Specification.SendSpecificationWindow(this)).ShowDialogOnOwner(this._dialogStack);
            this.SaveSendInfo();
        }

        /// <summary>
        /// Builds the mail text from the header, a project line, and one "Name: value" line for
        /// each property whose PropertyAttribute has Visible set. Lines are ordered by
        /// PropertyOrder. Region is declared with Visible = false and is left out. ProjectName and
        /// LicenseAgreementAccepted carry no PropertyAttribute, so they are skipped too. For
        /// example, INN "123" with order 10 becomes "&lt;localized INN text&gt;: 123" followed by a
        /// line break, placed before the FIO line with order 20.
        /// </summary>
        private string CreateFormatedMailBody(SpecificationSenderInfo senderInfo)
        {
            string msgBody = $"{this._headOfMail}{WireCommonLocalizationDictionary.Email_AttachmentProject.GetLocalizedString()}: {this._applicationInformation.ApplicationName}{(global::System.Environment.NewLine)}";
            global::System.Reflection.PropertyInfo[] propertyInfos = typeof(SpecificationSenderInfo).GetProperties();
            List<KeyValuePair<int, string>> firstPropertyHash = new List<KeyValuePair<int, string>>();
            foreach (global::System.Reflection.PropertyInfo propertyInfo in propertyInfos)
            {
                global::Prisarix.Reflection.PropertyAttribute[] propertyAttributes =
                    (global::Prisarix.Reflection.PropertyAttribute[])
                    propertyInfo.GetCustomAttributes(typeof(global::Prisarix.Reflection.PropertyAttribute), true);
                global::Prisarix.Reflection.PropertyOrderAttribute[] propertyOrders =
                    (global::Prisarix.Reflection.PropertyOrderAttribute[])
                    propertyInfo.GetCustomAttributes(typeof(global::Prisarix.Reflection.PropertyOrderAttribute), true);
                // Properties without a PropertyAttribute, such as IsSetRequiredData, never reach
                // the body.
                if (propertyAttributes.Any())
                {
                    global::Prisarix.Reflection.PropertyAttribute propertyAttribute = propertyAttributes.First();
                    if (propertyAttribute.Visible)
                    {
                        string propertyName = global::Prisarix.Platform.Localization.LocalizationManager.Localize(propertyAttribute.Text);
                        // A property with no PropertyOrder gets key 0 and so sorts ahead of the
                        // ordered ones.
                        int propertyOrder = propertyOrders.FirstOrDefault()?.Order ?? 0;
                        // Enum values are written through EnumManager's string form instead of
                        // ToString; other values use their default string conversion, so a null
                        // value prints as nothing after the colon.
                        object propertyValue =
                            propertyInfo.PropertyType.IsEnum
                                ? global::Prisarix.Reflection.EnumManager.GetStringValue(propertyInfo.PropertyType,
                                    propertyInfo.GetValue(senderInfo, null))
                                : propertyInfo.GetValue(senderInfo, null);
                        firstPropertyHash.Add(new KeyValuePair<int, string>(propertyOrder,
                            $"{propertyName}: {propertyValue}{(global::System.Environment.NewLine)}"));
                    }
                }
            }
            // Sorts in place by order key only; the text of each pair plays no part in the
            // comparison.
            global::Prisarix.Studio.CollectionUtills.InsertionSort<KeyValuePair<int, string>>(firstPropertyHash, (pair1, pair2) => pair1.Key.CompareTo(pair2.Key));
            // Concatenates the sorted lines onto the header in sequence, so the final body is the
            // header and project line followed by the properties in ascending order.
            return firstPropertyHash.Aggregate<KeyValuePair<int, string>, string>(msgBody,
                (current, propertyValue) => current + propertyValue.Value);
        }

        private void GenerateSpecificationAttachment(string fileName, string? msgBody)
        {
            // Every failure here, including a locked target file, is passed on to the caller, so
            // no stale or missing file is attached or uploaded.
            try
            {
                // The generator reads the current Specification, so SetDocument must have run
                // before any attachment is produced.
                global::Prisarix.ReportGenerator.CsvGenerator csvGenerator = new global::Prisarix.ReportGenerator.CsvGenerator(this.Specification, true);
                // Any existing file at the target path is removed first, so the generator always
                // starts from an empty file.
                if (global::System.IO.File.Exists(fileName))
                {
                    global::System.IO.File.Delete(fileName);
                }
                csvGenerator.GenerateCsvFile(fileName);
                this.AddMsgBody(fileName, msgBody);
            }
            catch (global::System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prepends the body lines to the generated CSV by writing a new file and swapping it in. A
        /// null body leaves the CSV untouched. The body is split on line breaks, empty lines are
        /// dropped, the first two remaining lines are skipped, and each later line is written in
        /// double quotes as its own row. For example, a body of seven non-empty lines yields five
        /// quoted rows above the CSV content.
        /// </summary>
        private void AddMsgBody(string fileName, string? msgBody)
        {
            if (msgBody == null)
            {
                return;
            }
            // The temporary file sits beside the target, e.g. "Specification.csv" becomes
            // "Specification.csvtemp"; it is overwritten if present.
            string newFileName = $"{fileName}temp";
            // Both the new file and the read of the original use code page 1251, so the CSV
            // content is re-encoded with the same code page it is read with.
            using (global::System.IO.StreamWriter streamWriter = new global::System.IO.StreamWriter(newFileName, false, global::System.Text.Encoding.GetEncoding(1251)))
            {
                string[] array = msgBody.Split(new string[]
                {
                    global::System.Environment.NewLine
                }, global::System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 2; i < array.Length; i++)
                {
                    streamWriter.WriteLine("\""+array[i] +"\"");
                }
                using (global::System.IO.StreamReader streamReader = new global::System.IO.StreamReader(fileName, global::System.Text.Encoding.GetEncoding(1251)))
                {
                    // WriteLine adds one line break after the copied CSV content.
                    streamWriter.WriteLine(streamReader.ReadToEnd());
                }
            }
            // The reader and writer are both closed by this point, so the original can be deleted
            // and the temporary file renamed onto its name.
            global::System.IO.File.Delete(fileName);
            global::System.IO.File.Move(newFileName, fileName);
        }

        /// <summary>
        /// Places the attachment in the same folder as the template; with the example above,
        /// "C:\A\IPro\Specification.csv". The same path is reused on every send, so each send
        /// replaces the previous file.
        /// </summary>
        private static string? GenerateAttachmentName()
        {
            string directoryName = global::System.IO.Path.GetDirectoryName(SpecificationSenderBase<T>.EtmSpecificationPattern)!;
            return global::Prisarix.OS.PathCombiner.Combine(directoryName, "Specification.csv");
        }

        /// <summary>
        /// Reports a mail client when the default value of the Clients\Mail key is non-empty under
        /// either the machine or the user hive. A missing key gives null and counts as no client.
        /// Any registry error is treated as no client instead of being passed on.
        /// </summary>
        private static bool IsHasMailClient()
        {
             #pragma warning disable CA1416
            try
            {
                global::Microsoft.Win32.RegistryKey? lm = global::Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Clients\\Mail");
                global::Microsoft.Win32.RegistryKey? cu = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Clients\\Mail");
                string? lmM = lm?.GetValue(string.Empty) as string;
                string? cuM = cu?.GetValue(string.Empty) as string;
                return !string.IsNullOrEmpty(lmM) || !string.IsNullOrEmpty(cuM);
            }
            catch
            {
                return false;
            }
             #pragma warning restore CA1416
        }

        /// <summary>
        /// Does nothing unless all five requisites are filled. directSend selects the web upload;
        /// otherwise the local mail client is required and a MAPI message is built here on the
        /// calling thread, including the attachment file. The catch covers only the work done
        /// before the worker thread starts.
        /// </summary>
        public void Send(bool directSend = false)
        {
            SpecificationSenderInfo senderInfo = this.SenderInfo;
            if (senderInfo is null || !senderInfo.IsSetRequiredData)
            {
                return;
            }
            try
            {
                if (directSend)
                {
                    // The upload reads SenderInfo when the delegate runs, not when it is created,
                    // so the upload uses whatever the property holds at that moment.
                    this._sendDeleg = delegate ()
                    {
                        this.SendMailOnLine(this.SenderInfo);
                    };
                }
                else
                {
                    // Without a registered mail client, the user gets a warning and no thread is
                    // started.
                    if (!SpecificationSenderBase<T>.IsHasMailClient())
                    {
                        this._messageBox.Show(WireCommonLocalizationDictionary.Email_IsNotMailClientMessage.GetLocalizedString(), WireCommonLocalizationDictionary.Email_IsNotMailClient.GetLocalizedString(), global::Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK, global::Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
                        return;
                    }
                    global::Prisarix.CAE.Report.Specification.MAPI mapi = this.CreateMail(this.SenderInfo);
                    this._sendDeleg = new global::System.Action(mapi.SendMail);
                }
                global::System.Threading.Thread thread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(this.SendMailInvoke));
                // Apartment state can only be set before Start, so this call must stay ahead of
                // it.
                thread.SetApartmentState(global::System.Threading.ApartmentState.STA);
                thread.Start();
            }
            catch (global::System.Exception)
            {
                this._messageBox.Show(WireCommonLocalizationDictionary.Email_Error.GetLocalizedString(), WireCommonLocalizationDictionary.Email_Error1.GetLocalizedString(), global::Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK, global::Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It shows the wait cursor while it builds the attachment and
        /// mail body, reads the file bytes and posts them with the subject and body. A false result
        /// from the service and any exception both end in the same error message.
        /// </summary>
        private void SendMailOnLine(SpecificationSenderInfo senderInfo)
        {
            using (this._cursor.SetCursor(global::Prisarix.Utils.Cursors.Wait))
            {
                try
                {
                    string? path = SpecificationSenderBase<T>.GenerateAttachmentName();
                    this.GenerateSpecificationAttachment(path!, this.CreateFormatedMailBody(senderInfo));
                    // The body is built a second time here, from the same senderInfo, for the
                    // service's message text.
                    if(!this._etmSendMailService.SendToEtm(System.IO.File.ReadAllBytes(path!),this._msgSubject,this.CreateFormatedMailBody(senderInfo),EtmEmail))
                    {
                        DisplayErrorMsg();
                    }
                }
                catch
                {
                    DisplayErrorMsg();
                }
            }
        }

        private void DisplayErrorMsg()
        {
            this._messageBox.Show(WireCommonLocalizationDictionary.Email_Error.GetLocalizedString(), WireCommonLocalizationDictionary.Email_Error1.GetLocalizedString(), global::Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK, global::Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
        }

        /// <summary>
        /// Builds the body once and uses it both for the attachment rows and for the message text.
        /// The attachment is written to disk before the message is returned, so a failure in
        /// generating it surfaces to Send's catch.
        /// </summary>
        private global::Prisarix.CAE.Report.Specification.MAPI CreateMail(SpecificationSenderInfo senderInfo)
        {
            global::Prisarix.CAE.Report.Specification.MAPI mapi = new global::Prisarix.CAE.Report.Specification.MAPI();
            string body = this.CreateFormatedMailBody(senderInfo);
            string fileName = SpecificationSenderBase<T>.GenerateAttachmentName()!;
            this.GenerateSpecificationAttachment(fileName, body);
            mapi.AddRecipientTo(EtmEmail);
            mapi.AddAttachment(fileName);
            mapi.Subject = this._msgSubject;
            mapi.Body = body;
            return mapi;
        }

        /// <summary>
        /// CurrentDispatcher here belongs to the worker thread that calls this method, so Invoke
        /// runs the stored action on that same thread and returns when it finishes.
        /// </summary>
        private void SendMailInvoke()
        {
            global::System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(global::System.Windows.Threading.DispatcherPriority.Normal, this._sendDeleg!);
        }

        /// <summary>
        /// Returns false when requisites are missing, when the dialog returns false, or when
        /// writing fails. A null dialog result does not count as a cancel and goes on to write the
        /// file. The saved file has the same layout as the mail attachment, body rows included.
        /// </summary>
        public bool SaveAs()
        {
            SpecificationSenderInfo senderInfo = this.SenderInfo;
             #pragma warning disable CA1416
            if (senderInfo is null || !senderInfo.IsSetRequiredData)
            {
                return false;
            }
            global::Microsoft.Win32.SaveFileDialog saveFileDialog = new global::Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Comma-Separated Values files (*.csv)|*.csv";
            saveFileDialog.FileName = "Specification";
            bool? result = saveFileDialog.ShowDialogOnOwner(this._dialogStack);
            if (result != null && !result.Value)
            {
                return false;
            }
            string fileName = saveFileDialog.FileName;
            // Errors while writing return false, so true means the file was written.
            try
            {
                this.GenerateSpecificationAttachment(fileName, this.CreateFormatedMailBody(this.SenderInfo));
            }
            catch (global::System.Exception)
            {
                return false;
            }
            return true;
             #pragma warning restore CA1416
        }

        /// <summary>
        /// Copies only the five requisites and the licence flag from the saved file; Region and
        /// ProjectName keep their current values. A missing or unreadable file, or one that does
        /// not hold a SpecificationSenderInfo, leaves the defaults untouched.
        /// </summary>
        private void LoadSendInfo(SpecificationSenderInfo senderInfo)
        {
            try
            {
                SpecificationSenderInfo? newSenderInfo = global::Prisarix.Studio.Reflection.ItemSerializer.Serializer.Load(this.GetSpecificationSenderInfoFile()) as SpecificationSenderInfo;
                if (newSenderInfo is null)
                {
                    return;
                }
                senderInfo.INN = newSenderInfo.INN;
                senderInfo.FIO = newSenderInfo.FIO;
                senderInfo.JobTitle = newSenderInfo.JobTitle;
                senderInfo.PhoneNumber = newSenderInfo.PhoneNumber;
                senderInfo.Email = newSenderInfo.Email;
                senderInfo.LicenseAgreementAccepted = newSenderInfo.LicenseAgreementAccepted;
            }
            catch (global::System.Exception)
            {
            }
        }

        /// <summary>
        /// Stamps the current project's path into the info before writing it. With no open project,
        /// CurProject is null and the dereference throws, so the catch leaves the settings file as
        /// it was.
        /// </summary>
        private void SaveSendInfo()
        {
            #pragma warning restore CA1416
            try
            {
                this.SenderInfo.ProjectName = this._caeApplication.CurProject!.FullPathText;
                global::Prisarix.Studio.Reflection.ItemSerializer.Serializer.Save(this.GetSpecificationSenderInfoFile(), this.SenderInfo);
            }
            catch (global::System.Exception)
            {
            }
        }

        /// <summary>
        /// One file in the local user settings folder serves every project, so the last saved
        /// requisites are offered for any document.
        /// </summary>
        private string GetSpecificationSenderInfoFile()
        {
            return global::Prisarix.OS.PathCombiner.Combine(this._directories.LocalUserSettings, "SpecificationSenderInfo.xml");
        }
    }
    /// <summary>
    /// CategoryOrders places the Requisites category (1) before the License category (2) in the
    /// property grid.
    /// </summary>
    [Prisarix.Studio.Reflection.ItemSerializableAttribute]
    [Prisarix.Reflection.CategoryOrdersAttribute(new object?[]
    {
        WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites, 1,
        WireCommonLocalizationDictionary.EmailInstanceCategory_License, 2
    })]
    public sealed class SpecificationSenderInfo : global::Prisarix.Studio.Tree.ItemComposite
    {
        private bool _licenseAgreementAccepted;

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(10)]
        [global::Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Email_INN,
            Category = WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites,
            PropertyImageProviderType = typeof(SpecificationSenderPropertyImageProvider))]
        public string? INN { get; set; }

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(20)]
        [global::Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Email_FIO,
            Category = WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites,
            PropertyImageProviderType = typeof(SpecificationSenderPropertyImageProvider))]
        public string? FIO { get; set; }

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(30)]
        [global::Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Email_JobTitle,
            Category = WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites,
            PropertyImageProviderType = typeof(SpecificationSenderPropertyImageProvider))]
        public string? JobTitle { get; set; }

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(40)]
        [global::Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Email_PhoneNumber,
            Category = WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites,
            PropertyImageProviderType = typeof(SpecificationSenderPropertyImageProvider))]
        public string? PhoneNumber { get; set; }

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(50)]
        [global::Prisarix.Reflection.Property(
            Text = WireCommonLocalizationDictionary.Email_Email,
            Category = WireCommonLocalizationDictionary.EmailInstanceCategory_Requisites,
            PropertyImageProviderType = typeof(SpecificationSenderPropertyImageProvider))]
        public string? Email { get; set; }

        // True only when all five requisites are non-empty. For example, Email = "" gives false,
        // and both Send and SaveAs then return without acting. The same five fields are the ones
        // flagged by SpecificationSenderPropertyImageProvider.
        public bool IsSetRequiredData => !string.IsNullOrEmpty(this.INN) && !string.IsNullOrEmpty(this.FIO) && !string.IsNullOrEmpty(this.JobTitle) && !string.IsNullOrEmpty(this.PhoneNumber) && !string.IsNullOrEmpty(this.Email);

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        public string? ProjectName { get; set; }

        // Order 100 would place Region after the requisites, but Visible = false keeps it out of
        // the mail body.
        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        [global::Prisarix.Reflection.PropertyOrder(100)]
        [global::Prisarix.Reflection.Property(Text = WireCommonLocalizationDictionary.Email_RegionCode_DisplayName, Category = WireCommonLocalizationDictionary.Email_RegionCode_Category, TypeConverter = typeof(RegionValuesConverter), Visible = false)]
        public string? Region { get; set; }

        // Resolves the installation folder through the platform service locator on each read, not
        // through an injected dependency.
        public string LicenseAgreementFile => global::Prisarix.OS.PathCombiner.Combine(global::Prisarix.CwPlatform.ResolveNotNull<global::Prisarix.Studio.Core.IDirectories>().ProgramInstallation,
            "Report", "IPro", "EtmLicenseAgreement.txt");

        [global::Prisarix.Studio.Reflection.ItemPropertySerializable]
        public bool LicenseAgreementAccepted
        {
            get
            {
                return this._licenseAgreementAccepted;
            }
            set
            {
                this._licenseAgreementAccepted = value;
                // Raises change notification so that views bound to the acceptance flag refresh
                // when it is toggled.
                base.InvokePropertyChanged("LicenseAgreementAccepted");
            }
        }

        private sealed class RegionValuesConverter : global::Prisarix.Studio.ValueListConverter<object, string>
        {
            /// <summary>
            /// Offers every region from GetRegions except the entry "Debug". The default chosen by
            /// CreateDefaultSenderInfo comes from the unfiltered list.
            /// </summary>
            protected override List<string> GetValues(object? objects)
            {
                return global::ETM.Regions.GetRegions().Where((string s) => s != "Debug").ToList<string>();
            }
        }

        // Returns the "EtmLogo" image resource for this type each time it is read.
        public global::Prisarix.Kit.ImageContainer.IImageSource? PropertyGridImage
        {
            get
            {
                return global::Prisarix.Wpf.Images.WpfResourceManager.GetImageSource(typeof(SpecificationSenderInfo), "EtmLogo");
            }
        }
    }
    public sealed class SpecificationSenderPropertyImageProvider : global::Prisarix.Reflection.IPropertyImageProvider
    {
        /// <summary>
        /// Returns a marker image and a localized hint only when the requested property is one of
        /// the five requisites and is empty. Otherwise it returns null, as it also does when obj is
        /// not a SpecificationSenderInfo. For example, asking for "FIO" while FIO is "" returns the
        /// marker with the second hint text, and asking for "Region" returns null.
        /// </summary>
        public global::Prisarix.Reflection.PropertyImageInfo? GetImage(object obj, string propertyName)
        {
            Guard.ThrowIf.Argument.IsNull(obj, "obj");
            Guard.ThrowIf.Argument.IsNull(propertyName, "propertyName");
            SpecificationSenderInfo? info = obj as SpecificationSenderInfo;
            if (info is null)
            {
                return null;
            }
            // Property names are compared as exact, case-sensitive strings, so they must match the
            // property names declared above.
            if (propertyName == "INN" && string.IsNullOrEmpty(info.INN))
            {
                string? strData = WireCommonLocalizationDictionary.Email_RequiredInformation.GetLocalizedString();
                return new global::Prisarix.Reflection.PropertyImageInfo(CAE.Images.smallViewportView, strData);
            }

            if (propertyName == "FIO" && string.IsNullOrEmpty(info.FIO))
            {
                string? strData = WireCommonLocalizationDictionary.Email_RequiredInformation1.GetLocalizedString();
                return new global::Prisarix.Reflection.PropertyImageInfo(CAE.Images.smallViewportView, strData);
            }

            if (propertyName == "JobTitle" && string.IsNullOrEmpty(info.JobTitle))
            {
                string? strData = WireCommonLocalizationDictionary.Email_RequiredInformation2.GetLocalizedString();
                return new global::Prisarix.Reflection.PropertyImageInfo(CAE.Images.smallViewportView, strData);
            }

            if (propertyName == "PhoneNumber" && string.IsNullOrEmpty(info.PhoneNumber))
            {
                string? strData = WireCommonLocalizationDictionary.Email_RequiredInformation3.GetLocalizedString();
                return new global::Prisarix.Reflection.PropertyImageInfo(CAE.Images.smallViewportView, strData);
            }

            if (propertyName == "Email" && string.IsNullOrEmpty(info.Email))
            {
                string? strData = WireCommonLocalizationDictionary.Email_RequiredInformation4.GetLocalizedString();
                return new global::Prisarix.Reflection.PropertyImageInfo(CAE.Images.smallViewportView, strData);
            }

            return null;
        }
    }
}
