using System.Xml.Serialization;
using System.Xml.Schema;


namespace DWFGenerator.DWFLibrary.Utils
{
	/// <summary>
	/// Summary description for InvR11_3D.
	/// </summary>
	public class InvR11Option_3D:PublishOption
	{
		public InvR11Option_3D()
		{
			ID = "DwfOptions.Inventor.R11.3D";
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

		#endregion properties
	}
}
