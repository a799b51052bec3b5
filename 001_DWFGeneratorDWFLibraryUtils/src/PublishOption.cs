namespace DWFGenerator.DWFLibrary.Utils
{
	using System.Xml.Serialization;

	#region PublishOptions Class
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.autodesk.com/msd/plm/DWFPreferences/2004-08-09", IsNullable=false)]
	[System.Serializable()]
	public class PublishOptions 
	{
		private PublishOption[] m_ArryItems;
		
		[XmlElement("Category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public PublishOption[] Items 
		{
			get 
			{
					return this.m_ArryItems;
			}
			set 
			{
					this.m_ArryItems = value;
			}
		}
		/// <summary>
		/// Get Category option according to ID 
		/// </summary>
		/// <param name="strItemID">Category ID</param>
		/// <returns>Category options</returns>
		public PublishOption ItemByID(string strItemID)
		{
			PublishOption oItem = null;
			for(int i = 0; i < m_ArryItems.Length; i++)
			{
				if(m_ArryItems[i].ID == strItemID)
				{
					oItem = m_ArryItems.GetValue(i) as PublishOption;
					break;
				}
			}
			return oItem;
		}
	}
	#endregion
	
	#region PublishOption Class
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvR2008Option_3D))] 
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvR2008Option_2D))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvR2009Option_2D))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvR2009Option_3D))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADCommonPublishOption2009))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_AutoCAD2008))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADCommonPublishOption2008))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_AutoCAD2009))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_Mechanical2008))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_AutoCAD2007))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_Mechanical2009))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADPageSetupOption_Mechanical2007))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACADCommonPublishOption2007))]
	[System.Serializable()]
	public class PublishOption
	{
		#region Protected Variables
		/// <summary>
		/// Sheet publish mode, only support "kCurrentSheetDWFPublish and kCustomDWFPublish"
		/// </summary>
		protected PublishModel m_enumPublishMode;
		/// <summary>
		/// Determine whether output all the drawing sheet
		/// If your publish mode is "kCurrentSheetDWFPublish"
		/// this value is invalid; If your PublishMode is "kCustomDWFPublish",
		/// You need to set m_bAllSheets equal to false, and set the specified drawing 
		/// to be converted ExcludeFromPublish equal false. 
		/// </summary>
		protected bool m_bAllSheets;
		/// <summary>
		/// This option two dimensional option only
		/// </summary>
		protected bool m_bShowExcludedSheets;
		/// <summary>
		/// Determine whether export 3D model in the dwf file
		/// This option two dimensional option only		
		/// </summary>
		protected bool m_bInclude3DMode;
		/// <summary>
		/// Determine whether encrypted DWF file
		/// </summary>
		protected bool m_bPasswordProtect;
		/// <summary>
		/// The password used to decrypt DWF files
		/// </summary>
		protected string m_strPassword;
		/// <summary>
		/// determine whether contain the component properties
		/// This option three dimensional option only
		/// </summary>
		protected bool m_bComponentProperties;
		/// <summary>
		/// determine whether contain the quality properties
		/// This option three dimensional option only
		/// </summary>
		protected bool m_bMassProperties;
		/// <summary>
		/// determine whether display in viewer
		/// </summary>
		protected bool m_bDisplayInViewer;
		/// <summary>
		/// determine whether display the sheet metal flat pattern
		/// This option three dimensional option only
		/// </summary>
		protected bool m_bSheetMetalFlatPattern;
		/// <summary>
		/// determine whether display sheet metal style information
		/// This option three dimensional option only
		/// </summary>
		protected bool m_bSheetMetalStyleInformation;
		protected bool m_bWeldmentPreparation;
		protected bool m_bWeldmentSymbols;
		protected bool m_bEnableMeasure;
		protected bool m_bEnablePrint;
		/// <summary>
		/// determine whether display  blank properties
		/// </summary>
		protected bool m_bIncludeBlankProperties;
		/// <summary>
		/// determine whether display  BOM structure infomation
		/// </summary>		
		protected bool m_bBOMStructure;
		/// <summary>
		/// determine whether display  BOM just for parts
		/// </summary>
		protected bool m_bBOMPartsOnly;
		/// <summary>
		/// determine whether display  design views
		/// </summary>
		protected bool m_bIncludeDesignViews;
		/// <summary>
		/// determine whether display  Positional Representations
		/// </summary>
		protected bool m_bIncludePositionalReps;
		/// <summary>
		/// determine whether include animations
		/// </summary>
		protected bool m_bIncludeAnimations;
		/// <summary>
		/// determine whether include members in a Ipart or iAssmbley
		/// </summary>
		protected bool m_bIncludeAllMembers;
		/// <summary>
		/// determine whether enable display mark up
		/// </summary>
		protected bool m_bEnableMarkUps;
		/// <summary>
		/// determine whether enable edit mark up
		/// </summary>
		protected bool m_bEnableMarkUpEdit;
		private string m_strID;
		protected string m_strDWFType;
		#endregion

		#region Constructor
		public PublishOption()
		{

		}

		public PublishOption(string strCategoryID)
		{
			this.m_strID = strCategoryID;
		}
		#endregion
		#region 属性

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ID 
		{
			get 
			{
				return this.m_strID;
			}
			set 
			{
				this.m_strID = value;
			}
		}
		#endregion
	}
	#endregion 

	#region 发布设置小类
	#region Inventor 发布设置
	/// <summary>
	/// 发布选项配置类
	/// </summary>
	public class InvR11Option_2D : PublishOption
	{
		public InvR11Option_2D()
		{
			this.ID = "DwfOptions.Inventor.R11.2D";
			PublishMode = PublishModel.CustomDWFPublish;
			AllSheets = true;
			ShowExcludedSheets = false;
			Include3DModel = false;
			PasswordProtect = false;
			Password = "";
			DisplayInViewer = false;
		}
		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public PublishModel PublishMode 
		{
			get 
			{
				return this.m_enumPublishMode;
			}
			set 
			{
				this.m_enumPublishMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool AllSheets 
		{
			get 
			{
				return this.m_bAllSheets;
			}
			set 
			{
				this.m_bAllSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool ShowExcludedSheets 
		{
			get 
			{
				return this.m_bShowExcludedSheets;
			}
			set 
			{
				this.m_bShowExcludedSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool Include3DModel 
		{
			get 
			{
				return this.m_bInclude3DMode;
			}
			set 
			{
				this.m_bInclude3DMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool PasswordProtect 
		{
			get 
			{
				return this.m_bPasswordProtect;
			}
			set 
			{
				this.m_bPasswordProtect = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Password 
		{
			get 
			{
				return this.m_strPassword;
			}
			set 
			{
				this.m_strPassword = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool DisplayInViewer 
		{
			get 
			{
				return this.m_bDisplayInViewer;
			}
			set 
			{
				this.m_bDisplayInViewer = value;
			}
		}

	}

	/// <summary>
	/// 发布选项配置类
	/// </summary>
	public class InvR11DwfOption_2D : PublishOption
	{
		public InvR11DwfOption_2D()
		{
			this.ID = "DwfOptions.Inventor.R11dwf.2D";
			PublishMode = PublishModel.CustomDWFPublish;
			AllSheets = true;
			ShowExcludedSheets = false;
			Include3DModel = false;
			PasswordProtect = false;
			Password = "";
			DisplayInViewer = false;
			EnableMeasure = true;
			EnablePrint = true;
		}
		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public PublishModel PublishMode 
		{
			get 
			{
				return this.m_enumPublishMode;
			}
			set 
			{
				this.m_enumPublishMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool AllSheets 
		{
			get 
			{
				return this.m_bAllSheets;
			}
			set 
			{
				this.m_bAllSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool ShowExcludedSheets 
		{
			get 
			{
				return this.m_bShowExcludedSheets;
			}
			set 
			{
				this.m_bShowExcludedSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool Include3DModel 
		{
			get 
			{
				return this.m_bInclude3DMode;
			}
			set 
			{
				this.m_bInclude3DMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool PasswordProtect 
		{
			get 
			{
				return this.m_bPasswordProtect;
			}
			set 
			{
				this.m_bPasswordProtect = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Password 
		{
			get 
			{
				return this.m_strPassword;
			}
			set 
			{
				this.m_strPassword = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool DisplayInViewer 
		{
			get 
			{
				return this.m_bDisplayInViewer;
			}
			set 
			{
				this.m_bDisplayInViewer = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnableMeasure 
		{
			get 
			{
				return this.m_bEnableMeasure;
			}
			set 
			{
				this.m_bEnableMeasure = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnablePrint 
		{
			get 
			{
				return this.m_bEnablePrint;
			}
			set 
			{
				this.m_bEnablePrint = value;
			}
		}
	}
	#endregion

	#region Inventor 11 und 12 2D
	/// <summary>
	/// 发布选项配置类
	/// </summary>
	public class InvR2008Option_2D : PublishOption
	{
		public InvR2008Option_2D()
		{
			this.ID = "DwfOptions.Inventor.R2008.2D";
			PublishMode = PublishModel.CustomDWFPublish;
			AllSheets = true;
			ShowExcludedSheets = false;
			Include3DModel = false;
			PasswordProtect = false;
			Password = "";
			DisplayInViewer = false;
			EnableMeasure = true;
			EnablePrint = true;
			IncludeBlankProperties = false;
			EnableMarkUps = true;
			EnableMarkUpEdit = true;
		}
		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public PublishModel PublishMode 
		{
			get 
			{
				return this.m_enumPublishMode;
			}
			set 
			{
				this.m_enumPublishMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool AllSheets 
		{
			get 
			{
				return this.m_bAllSheets;
			}
			set 
			{
				this.m_bAllSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool ShowExcludedSheets 
		{
			get 
			{
				return this.m_bShowExcludedSheets;
			}
			set 
			{
				this.m_bShowExcludedSheets = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool Include3DModel 
		{
			get 
			{
				return this.m_bInclude3DMode;
			}
			set 
			{
				this.m_bInclude3DMode = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool PasswordProtect 
		{
			get 
			{
				return this.m_bPasswordProtect;
			}
			set 
			{
				this.m_bPasswordProtect = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Password 
		{
			get 
			{
				return this.m_strPassword;
			}
			set 
			{
				this.m_strPassword = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool DisplayInViewer 
		{
			get 
			{
				return this.m_bDisplayInViewer;
			}
			set 
			{
				this.m_bDisplayInViewer = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnableMeasure 
		{
			get 
			{
				return this.m_bEnableMeasure;
			}
			set 
			{
				this.m_bEnableMeasure = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnablePrint 
		{
			get 
			{
				return this.m_bEnablePrint;
			}
			set 
			{
				this.m_bEnablePrint = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool IncludeBlankProperties
		{
			get 
			{
				return this.m_bIncludeBlankProperties;
			}
			set 
			{
				this.m_bIncludeBlankProperties = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnableMarkUps
		{
			get 
			{
				return this.m_bEnableMarkUps;
			}
			set 
			{
				this.m_bEnableMarkUps = value;
			}
		}

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool EnableMarkUpEdit
		{
			get 
			{
				return this.m_bEnableMarkUpEdit;
			}
			set 
			{
				this.m_bEnableMarkUpEdit = value;
			}
		}
	}
	#endregion
	#endregion
}
