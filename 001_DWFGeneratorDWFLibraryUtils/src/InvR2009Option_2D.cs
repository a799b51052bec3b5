using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DWFGenerator.DWFLibrary.Utils
{
	/// <summary>
	/// Summary description for InvR2009_2D.
	/// </summary>
	public class InvR2009Option_2D:PublishOption
	{
		public InvR2009Option_2D()
		{
			ID = "DwfOptions.Inventor.R2009.2D";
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
			DWFType = "DWFx";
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
		/// Get or set whether include all sheets
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool AllSheets
		{
			get {return m_bAllSheets;}
			set {m_bAllSheets = value;}
		}

		/// <summary>
		/// Get or set whether show excluded sheets
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool ShowExcludedSheets
		{
			get {return m_bShowExcludedSheets;}
			set {m_bShowExcludedSheets = value;}
		}

		/// <summary>
		/// Get or set whether include 3D model
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool Include3DModel
		{
			get {return m_bInclude3DMode;}
			set {m_bInclude3DMode = value;}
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
		/// Get or set whether display in viewer
		/// </summary>
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public bool DisplayInViewer
		{
			get {return m_bDisplayInViewer;}
			set {m_bDisplayInViewer = value;}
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

		#endregion properties
	}
}
