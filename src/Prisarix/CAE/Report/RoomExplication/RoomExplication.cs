/*
 * Defines the room explication report document and the record type behind its rows. The attribute
 * registers the document with the document framework, naming its serializer, creator, view and
 * default xml file. The base folder is Report/RoomExpl below the program installation directory.
 * CreateSchema builds the schema from given assemblies, and Update hands the document to an
 * IRoomExplicationUpdater resolved from the platform.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio.Attributes;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System.Xml.Serialization;
using Prisarix.CAE.Localization;
using static Prisarix.CAE.Project.CaeAddin;
using static Prisarix.OS;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.Report.RoomExplication
{
    [DocumentAttribute(
            Name = "Экспликация помещений", 
            Text = CaeProjectLocalizationDictionary.ЭкспликацияПомещений, 
            Category = KitLocalizationDictionary.СерииИфц, 
            Icon = Images.таблица, 
            IconSmall = Images.таблица16, 
            Description = CaeProjectLocalizationDictionary.ЭкспликацияПомещений_, 
            FileExt = new string[]{ "xml" }, 
            FileName = "Room explication.xml", 
            DefaultFolder = CaeProjectLocalizationDictionary.ЭкспликацияПомещений,
            Serializer = typeof(DocReportSerializer<RoomExplication>),
            Creator = typeof(DocReportCreator<RoomExplication>),
            ViewTypes = new[] {typeof(DocReportView)},
            IsAutoLoad = true,
            DefaultDocumentApplications = new[] { ApplicationTypeEnum.evviVel, ApplicationTypeEnum.welterenCAM, ApplicationTypeEnum.welterenELECTRICAL, ApplicationTypeEnum.welterenVENT, ApplicationTypeEnum.welterenFLEX},
            DefaultOrder = 500
            )]
    public class RoomExplication : ReportDocument, _Common.IReportUpdater
    {
        // Shared by GetSchemaName and CreateSchema, so the schema that is built and the schema the
        // document names always match.
        public const string RoomExplSchemaName = "RoomExplPattern";
        
        public override string GetBaseFolder()
        {
            String caeReportRoomExplWorkingDir = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
            caeReportRoomExplWorkingDir = PathCombiner.Combine(caeReportRoomExplWorkingDir, "Report");
            caeReportRoomExplWorkingDir = PathCombiner.Combine(caeReportRoomExplWorkingDir, "RoomExpl");
            return caeReportRoomExplWorkingDir;
        }

        public override string GetSchemaName()
        {
            return RoomExplSchemaName;
        }
        
        public override string GetConfigName()
        {
            return ConfigPath;
        }
        
        // All inputs are set before BuildSchema, which builds from them; the result carries the
        // name RoomExplSchemaName.
        public static DocSchema CreateSchema(List<Assembly> assemblies)
        {
            var schema = DocSchema.Create(RoomExplSchemaName);
            schema.Assemblies.AddRange(assemblies);
            schema.TableAttributes.Add(typeof(RoomExplTableAttribute));
            schema.FieldAttributes.Add(typeof(RoomExplFieldAttribute));
            schema.DocumentItemType = typeof(RoomExplPatternDocumentItem);
            schema.BuildSchema();
            return schema;
        }
        
        // Static, so one value serves every RoomExplication; GetConfigName returns null until some
        // caller sets it.
        public static string? ConfigPath { get; set; }

        public void Update()
        {
            CwPlatform.ResolveNotNull<IRoomExplicationUpdater>().UpdateRoomExplication(this);
        }

        // XmlIgnore keeps the sub-documents out of XML serialization, so they are not saved with
        // the document.
        [XmlIgnore]
        public List<IDocument> SubDocs { get; } = new List<IDocument>();
    }
    
    /// <summary>
    /// RoomExplTable and RoomExplField are the attribute types CreateSchema registers, which is how
    /// this class and its properties enter the schema.
    /// </summary>
    [RoomExplTable(Text = CaeProjectLocalizationDictionary.Помещения)]
    public class RoomExplicationRecord
    {
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Помещение)]
        public RoomContour Room { get; set; }
        
        /// <summary>
        /// Read from Room on every access, so it throws NullReferenceException while Room is null.
        /// </summary>
        [RoomExplField(Text = CaeProjectLocalizationDictionary.ДополнительныеСвойстваПомещения)]
        public CaeRoomExtension CaeRoomExtension => Room.GetExtension<CaeRoomExtension>();
    }
}
