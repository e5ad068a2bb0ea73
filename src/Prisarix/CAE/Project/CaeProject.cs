/*
 * Holds the project-wide values that fill drawing title blocks and approval fields. Attributes
 * expose them to a property editor, giving each value a caption, a category, a display order and a
 * bracketed token in Description. Several text values use MultilineConverter so line breaks
 * survive editing in a single-line cell, and StampObjectUsing takes its choices from
 * StampObjectUsingValuesProvider. The project also carries an identity Guid that is created on
 * first read. GetPath finds the project's file path by searching the Studio workspace for the
 * entry whose object is this instance. Derived classes supply the concrete project type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Localization;
using Prisarix.Cad.Impl;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Project
{
	
	public abstract class CaeProject : ICaeProject, IProjectNamedDocument
	{
		/// <summary>
		/// Sets sixteen of the stamp strings to empty, so the editor and title-block output see
		/// text rather than null. StampCustomer, StampCustomerAddress, StampBasicMark,
		/// StampAgreementCode and the four agreement position and name values are left null.
		/// StampDocumentCode gets DefaultDocumentCode from its initializer.
		/// </summary>
		protected CaeProject()
		{
			StampCustomerName = string.Empty;
			StampBuildingAddress = string.Empty;
			StampObjectUsing = string.Empty;
			StampObjectZero = string.Empty;
			StampProjectName = string.Empty;
			StampProjectStage = string.Empty;
			StampProjectCode = string.Empty;
			StampOrganizationName = string.Empty;
			StampOrganizationCode = string.Empty;
			StampExDeveloper = string.Empty;
			StampExCheck = string.Empty;
			StampExManager = string.Empty;
			StampExDepManager = string.Empty;
			StampExNControl = string.Empty;
			StampExConfirm = string.Empty;
			StampGIP = string.Empty;
		}

        /// <summary>
        /// PropertyOrder numbers group the editor rows: 94 to 108 for project data, 200 to 206 for
        /// the development signatures and 301 to 304 for agreements with other organizations.
        /// Description holds a bracketed token such as [CUSTOMER_NAME] rather than prose.
        /// </summary>
        [PropertyOrder(94)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.НаименованиеПредприятия, 
			Description = "[CUSTOMER_NAME]", 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
			TypeConverter = typeof(MultilineConverter), 
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampCustomerName { get; set; }

        [PropertyOrder(95)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.АдресОбъектаСтроительства, 
			Description = "[OBJECT_ADDRESS]", 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
			TypeConverter = typeof(MultilineConverter), 
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampBuildingAddress { get; set; }

        [PropertyOrder(96)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.Заказчик, 
			Description = "[CUSTOMER]",
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта, 
			TypeConverter = typeof(MultilineConverter),
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampCustomer { get; set; }

        /// <summary>
        /// The TypeConverter is StampObjectUsingValuesProvider, which offers three localized
        /// choices. The value is still a plain string, so the setter accepts any text.
        /// </summary>
        [PropertyOrder(97)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.НазначениеОбъекта, 
			Description = "[OBJECT_USING]",
			Category = CaeProjectLocalizationDictionary.Экспертиза,
			TypeConverter = typeof(StampObjectUsingValuesProvider))]
        public string StampObjectUsing { get; set; }

        [PropertyOrder(98)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.ОтметкаНуляПроекта, 
			Description = "[OBJECT_ZERO_LEVEL]", 
			Category = CaeProjectLocalizationDictionary.Экспертиза)]
        public string StampObjectZero { get; set; }

	    /// <summary>
	    /// Whether this row is shown depends on the filter type given to
	    /// DynamicPropertyFilterAttribute. The value is stored whether or not the row is visible.
	    /// </summary>
	    [DynamicPropertyFilterAttribute(typeof(PropertyVisible.PropertyVisible.AppTypeIsOpsOrScsOrWaterSupply))]
        [PropertyOrder(100)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.АдресОрганизацииЗаказчика, 
			Description = "[CUSTOMER_ADDRESS]", 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
			TypeConverter = typeof(MultilineConverter), 
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampCustomerAddress { get; set; }


        [PropertyOrder(101)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.НаименованиеПроекта, 
			Description = "[PROJECT_NAME]", 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
			TypeConverter = typeof(MultilineConverter), 
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampProjectName { get; set; }

        [PropertyOrder(102)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.СтадияПроекта, 
			Description = "[PS]", 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта)]
        public string StampProjectStage { get; set; }

        [PropertyOrder(102)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.РазделПроекта, 
			Description = "[PC]", 
			Category = CaeProjectLocalizationDictionary.Экспертиза)]
        public string StampProjectCode { get; set; }

        [PropertyOrder(103)]
		[PropertyAttribute(
			Text =CaeProjectLocalizationDictionary.ОрганизацияИсполнительПроекта, 
			Description = "[EXECUTOR_NAME]",
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта, 
			TypeConverter = typeof(MultilineConverter),
			EditorType = typeof(SelectingMultilineEditor))]
        public string StampOrganizationName { get; set; }

	    [DynamicPropertyFilterAttribute(typeof(PropertyVisible.PropertyVisible.AppTypeIsElectricaOrWaterSupplyOrHeating))]
        [PropertyOrder(104)]
		[PropertyAttribute(
			Text =CaeProjectLocalizationDictionary.ШифрКомплектаДокументации, 
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта)]
        public string StampOrganizationCode { get; set; }  

		/// <summary>
		/// Computed once, when the type is first initialized, from two localized captions in the
		/// form &lt;caption&gt;-&lt;caption&gt;, so the text follows the language active at that
		/// moment. It is a mutable static field, and each new project takes whatever it holds at
		/// construction into StampDocumentCode.
		/// </summary>
		public static string DefaultDocumentCode = $"<{CaeProjectLocalizationDictionary.ШифрКомплектаДокументации.GetLocalizedString()}>-<{PlatformLocalizationDictionary.ДекАвтоНомерДокумента.GetLocalizedString()}>";

        /// <summary>
        /// Starts as the DefaultDocumentCode template until a value is set.
        /// </summary>
        [PropertyOrder(105)]
        [PropertyAttribute(
            Text = CaeProjectLocalizationDictionary.Обозначение_шифр_Документов,
            Description = "[DOCUMENT_NUMBER]",
            Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
            EditorType = typeof(Kit.Editors.SelectObjectEditor<StampDocumentSelector>))]
        public string StampDocumentCode { get; set; } = DefaultDocumentCode;

        [DynamicPropertyFilterAttribute(typeof(PropertyVisible.PropertyVisible.AppTypeIsOpsOrScsOrWaterSupply))]
        [PropertyOrder(106)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.МаркаОсновногоКомплекта, 
			Description = CaeProjectLocalizationDictionary.МаркаОсновногоКомплектаРабочихЧертежейПоГОСТ21_101_97_BASIC_MARK_,
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта)]
        public string StampBasicMark { get; set; }

        /// <summary>
        /// The [AGREEMENT_CODE] token names the title-block field this value fills.
        /// </summary>
        [DynamicPropertyFilterAttribute(typeof(PropertyVisible.PropertyVisible.AppTypeIsOpsOrScsOrWaterSupply))]
        [PropertyOrder(107)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.НомерДоговораКонтракта, 
			Description = "[AGREEMENT_CODE]",
			Category = CaeProjectLocalizationDictionary.СвойстваПроекта)]
        public string StampAgreementCode { get; set; }

        /// <summary>
        /// The signature fields of the development block start empty. Each Description token, such
        /// as [DEVELOPER], names the stamp field the value fills.
        /// </summary>
        [PropertyOrder(200)]
		[PropertyAttribute(
			Text = PlatformLocalizationDictionary.Разработал, 
			Description = "[DEVELOPER]", 
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExDeveloper { get; set; }

        [PropertyOrder(201)]
		[PropertyAttribute(
			Text = PlatformLocalizationDictionary.Проверил, 
			Description = "[CHECK]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExCheck { get; set; }

        [PropertyOrder(202)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.РуководительГруппы_отделения, 
			Description = "[GROUP_MNG]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExManager { get; set; }

        [PropertyOrder(203)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.НачальникОтдела, 
			Description = "[DEP_MNG]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExDepManager { get; set; }

        [PropertyOrder(204)]
		[PropertyAttribute(
			Text = PlatformLocalizationDictionary.НКонтроль, 
			Description = "[NCONTROL]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExNControl { get; set; }

        [PropertyOrder(205)]
		[PropertyAttribute(
			Text = PlatformLocalizationDictionary.Утвердил, 
			Description = "[CONFIRM]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampExConfirm { get; set; }

        [PropertyOrder(206)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.ГИП, 
			Description = "[GIP]",
			Category = PlatformLocalizationDictionary.ExMomDevelopment)]
        public string StampGIP { get; set; }

        /// <summary>
        /// The agreement position and name pairs, numbered 1 and 2, have no initializer and stay
        /// null until set.
        /// </summary>
        [PropertyOrder(301)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.AgrPosition1, 
			Description = "[A_POS_1]",
			Category = PlatformLocalizationDictionary.СогласованияСДругимиОрганизациями)]
        public string StampAgreementPosition1 { get; set; }

        [PropertyOrder(302)]
		[PropertyAttribute(
			Text =CaeProjectLocalizationDictionary.AgrName1, 
			Description = "[A_NAME_1]",
			Category = PlatformLocalizationDictionary.СогласованияСДругимиОрганизациями)]
        public string StampAgreementName1 { get; set; }

        [PropertyOrder(303)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.AgrPosition2, 
			Description = "[A_POS_2]",
			Category = PlatformLocalizationDictionary.СогласованияСДругимиОрганизациями)]
        public string StampAgreementPosition2 { get; set; }

        [PropertyOrder(304)]
		[PropertyAttribute(
			Text = CaeProjectLocalizationDictionary.AgrName2, 
			Description = "[A_NAME_2]",
			Category = PlatformLocalizationDictionary.СогласованияСДругимиОрганизациями)]
        public string StampAgreementName2 { get; set; }
        
        /// <summary>
        /// Backing field for Guid; Guid.Empty here means no identity has been assigned yet.
        /// </summary>
        private Guid _guid;

        /// <summary>
        /// Read-only in the editor, but the setter is public, so code can assign a stored identity.
        /// </summary>
        [PropertyOrder(108)]
        [Property(
            Text = CaeProjectLocalizationDictionary.IDПроекта,
            Description = "[PROJECT_GUID]",
            Category = CaeProjectLocalizationDictionary.СвойстваПроекта,
            TypeConverter = typeof(GuidConverter),
            ReadOnly = true)]
        public Guid Guid
        {
            set => _guid = value;
            // Creates the identity lazily: the first read on a project whose Guid is empty stores
            // a new random value, and later reads return that same value. Assigning Guid.Empty
            // makes the next read generate a fresh one, so the getter never returns Guid.Empty.
            get
            {
                if (_guid == Guid.Empty)
                {
                   _guid = Guid.NewGuid();
                }

                return _guid;
            }
        }

        /// <summary>
        /// Returns the Path of the first workspace project entry whose Object is this instance.
        /// Returns null when this project is not among the workspace projects.
        /// </summary>
        [CanBeNull]
        public string GetPath()
        { 
            foreach (var project in CaeAddin.Studio.Workspace.Projects!)
            {
                if (project.Object != this)
                {
                    continue;
                }
                
                return project.Path;
            }
            return null;
        }
        
        /// <summary>
        /// Both lists start empty and carry no editor attributes. Their setters can replace them,
        /// including with null.
        /// </summary>
        public List<double> HeightList { set; get; } = new List<double>();
        public List<double> MountFreqList { set; get; } = new List<double>();
	}
}
