using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DWFGenerator.DWFLibrary.Utils
{
	/// <summary>
	/// Summary description for InvR2009_3D.
	/// </summary>
	public class InvR2009Option_3D:PublishOption
	{
		protected bool m_bLargeAssemblyMode;
		protected Facet_Quality m_enumResolution;

		public InvR2009Option_3D()
		{
			ID = "DwfOptions.Inventor.R2009.3D";
			PublishMode = PublishModel.CustomDWFPublish;
			PasswordProtect = false;
			Password = "";
			ComponentProperties = false;
			MassProperties = false;
			DisplayInViewer = false;
			SheetMetalFlatPattern = false;
			SheetMetalStyleInformation = false;
			WeldmentPreparation = false;
			WeldmentSymbols = false;			
			EnableMeasure = true;
			EnablePrint = true;
			IncludeBlankProperties = false;
			BOMStructure = false;
			BOMPartsOnly = false;
			IncludeDesignViews = false;
			IncludePositionalReps = false;
			IncludeAnimations = false;
			IncludeAllMembers = false;
			EnableMarkUps = true;
			EnableMarkUpEdit = true;
			DWFType = "DWFx";
			LargeAssemblyMode = false;
			Resolution = Facet_Quality.MediumFacetQuality;
		}

		#region properties

		/// <summary>
		/// Get or set Publish Mode
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public PublishModel PublishMode
		{
			get {return m_enumPublishMode;}
			set {m_enumPublishMode = value;}
		}

		/// <summary>
		/// Get or set whether enable password protect
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool PasswordProtect
		{
			get {return m_bPasswordProtect;}
			set {m_bPasswordProtect = value;}
		}

		/// <summary>
		/// Get or set password
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public string Password
		{
			get {return m_strPassword;}
			set {m_strPassword = value;}
		}

		/// <summary>
		/// Get or set whether include component properties
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool ComponentProperties
		{
			get {return m_bComponentProperties;}
			set {m_bComponentProperties = value;}
		}

		/// <summary>
		/// Get or set whether include mass properties
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool MassProperties
		{
			get {return m_bMassProperties;}
			set {m_bMassProperties = value;}
		}

		/// <summary>
		/// Get or set whether display in viewer
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool DisplayInViewer
		{
			get {return m_bDisplayInViewer;}
			set {m_bDisplayInViewer = value;}
		}

		/// <summary>
		/// Get or set whether include sheet metal flat pattern
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool SheetMetalFlatPattern
		{
			get {return m_bSheetMetalFlatPattern;}
			set {m_bSheetMetalFlatPattern = value;}
		}

		/// <summary>
		/// Get or set whether include sheet metal style information
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool SheetMetalStyleInformation
		{
			get {return m_bSheetMetalStyleInformation;}
			set {m_bSheetMetalStyleInformation = value;}
		}

		/// <summary>
		/// Get or set whether include Weldment preparation
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool WeldmentPreparation
		{
			get {return m_bWeldmentPreparation;}
			set {m_bWeldmentPreparation = value;}
		}
		

		/// <summary>
		/// Get or set whether include Weldment symbols
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool WeldmentSymbols
		{
			get {return m_bWeldmentSymbols;}
			set {m_bWeldmentSymbols = value;}
		}

		/// <summary>
		/// Get or set whether enable mearsure
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool EnableMeasure
		{
			get {return m_bEnableMeasure;}
			set {m_bEnableMeasure = value;}
		}

		/// <summary>
		/// Get or set whether enable print
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool EnablePrint
		{
			get {return m_bEnablePrint;}
			set {m_bEnablePrint = value;}
		}

		/// <summary>
		/// Get or set whether include blank properties
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool IncludeBlankProperties
		{
			get {return m_bIncludeBlankProperties;}
			set {m_bIncludeBlankProperties = value;}
		}

		/// <summary>
		/// Get or set whether include BOM structure
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool BOMStructure
		{
			get {return m_bBOMStructure;}
			set {m_bBOMStructure = value;}
		}

		/// <summary>
		/// Get or set whether include BOM Parts only
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool BOMPartsOnly
		{
			get {return m_bBOMPartsOnly;}
			set {m_bBOMPartsOnly = value;}
		}

		/// <summary>
		/// Get or set whether include Design Views
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool IncludeDesignViews
		{
			get {return m_bIncludeDesignViews;}
			set {m_bIncludeDesignViews = value;}
		}

		/// <summary>
		/// Get or set whether include Positional Representations
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool IncludePositionalReps
		{
			get {return m_bIncludePositionalReps;}
			set {m_bIncludePositionalReps = value;}
		}

		/// <summary>
		/// Get or set whether include Animations
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool IncludeAnimations
		{
			get {return m_bIncludeAnimations;}
			set {m_bIncludeAnimations = value;}
		}

		/// <summary>
		/// Get or set whether include All members
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool IncludeAllMembers
		{
			get {return m_bIncludeAllMembers;}
			set {m_bIncludeAllMembers = value;}
		}

		/// <summary>
		/// Get or set whether include All markups
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool EnableMarkUps
		{
			get {return m_bEnableMarkUps;}
			set {m_bEnableMarkUps = value;}
		}

		/// <summary>
		/// Get or set whether include Markup Edit
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool EnableMarkUpEdit
		{
			get {return m_bEnableMarkUpEdit;}
			set {m_bEnableMarkUpEdit = value;}
		}

		/// <summary>
		/// Get or set DWF Type
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public string DWFType
		{
			get {return m_strDWFType;}
			set {m_strDWFType = value;}
		}

		/// <summary>
		/// Get or set whether enable Large Assembly Mode
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool LargeAssemblyMode
		{
			get {return m_bLargeAssemblyMode;}
			set {m_bLargeAssemblyMode = value;}
		}

		/// <summary>
		/// Get or set Resolution
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public Facet_Quality Resolution
		{
			get {return m_enumResolution;}
			set {m_enumResolution = value;}
		}

		#endregion properties
	
	}
}
