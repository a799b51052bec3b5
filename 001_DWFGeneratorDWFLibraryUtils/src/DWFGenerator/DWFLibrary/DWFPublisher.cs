using System;
using System.IO;
using Inventor;
using DWFGenerator.DWFLibrary.Utils;

namespace DWFGenerator.DWFLibrary
{

	/// <summary>
	/// Summary description for DWFPublisher.
	/// </summary>
	public class DWFPublisher
	{
		/// <summary>
		/// Tag whether need to shut down the Inventor applications
		/// </summary>
		private bool m_bCloseInventorApplication;
		/// <summary>
		/// Inventor application variable
		/// </summary>
		private Inventor.Application m_objInventorApplication;		 
		/// <summary>
		/// Publish options manager, include about 2D and 3D
		/// </summary>
		private PublishOptionsManager m_PublishOptionsManager;
		/// <summary>
		/// Save copy of the file extension 
		/// </summary>
		private string m_strFileType; 

		/// <summary>
		/// Construct function
		/// </summary>
		public DWFPublisher(string strOptionFilePath)
		{
			m_bCloseInventorApplication = false;
			m_objInventorApplication = null;			
			m_PublishOptionsManager = new PublishOptionsManager(strOptionFilePath);
			m_strFileType = "dwf";
		}

		#region Public Interface
		/// <summary>
		/// Export the *.dwf file
		/// </summary>
		/// <param name="objApp">A instance of Inventor.Application</param>
		/// <param name="objDoc">Table 3D model file open in Inventor</param>
		/// <param name="strDestinationFileName">Generate *.dwf file name</param>
		/// <returns>
		/// Return succes return PublishResult.DWF_EXPORT_SUCCESS, 
		/// PublishResult.DWF_EXPORT_FAILED on failure
		/// </returns>
		public long ExportDWF(Object objApp, Object objDoc, string strDestinationFileName)
		{
			Inventor.Application objInventor = (Inventor.Application)objApp;
			Document objDocument = (Document)objDoc;

			return ExportDWF(objInventor, objDocument, strDestinationFileName);
		}

		/// <summary>
		/// Export the *.dwf file
		/// </summary>
		/// <param name="objInventor">A instance of Inventor.Application</param>
		/// <param name="objDocument">Table 3D model file open in Inventor</param>
		/// <param name="strDestinationFileName">Generate *.dwf file name</param>
		/// <returns>
		/// Return succes return PublishResult.DWF_EXPORT_SUCCESS, 
		/// PublishResult.DWF_EXPORT_FAILED on failure
		/// </returns>
		public long ExportDWF(Inventor.Application objInventor, Inventor.Document objDocument, string strDestinationFileName)
		{
			long lError = PublishResult.DWF_NO_OPERATION;
			try
			{
				if(null != objInventor && null != objDocument && !string.IsNullOrEmpty(strDestinationFileName))
				{
					ApplicationAddIns oAddIns = null;
					oAddIns = objInventor.ApplicationAddIns;
					
					//1. Activate the DWF translator
					TranslatorAddIn oTransAddIn = null;
					foreach(ApplicationAddIn objApplicationAddIn in oAddIns)
					{
						if("{0AC6FD95-2F4D-42CE-8BE0-8AEA580399E4}" == objApplicationAddIn.ClassIdString)
						{
							oTransAddIn = (TranslatorAddIn)objApplicationAddIn;
							oTransAddIn.Activate();
							break;
						}
					}
					if(null == oTransAddIn)
					{
						lError = PublishResult.DWF_EXPORT_FAILED;
						return lError;
					}				

					//2. Create translation context
					TranslationContext objContext = objInventor.TransientObjects.CreateTranslationContext();
					DataMedium objMedium = objInventor.TransientObjects.CreateDataMedium();
					NameValueMap objOptions = objInventor.TransientObjects.CreateNameValueMap();
					//Set options for translation
					if(oTransAddIn.get_HasSaveCopyAsOptions(objDocument, objContext, objOptions))
					{
						SetDWFOptions(ref objOptions, objInventor, objDocument);   
					}

					//3. Convert the drawing to *.dwf file
					objContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;
					if(!CheckDWFTypeValid())
					{
						lError = PublishResult.DWF_TYPE_ERROR;
						return lError;
					}
					else
					{
						objMedium.FileName = GetVisualizationName(strDestinationFileName);
					}

					oTransAddIn.SaveCopyAs(objDocument, objContext, objOptions, objMedium);
					lError = PublishResult.DWF_EXPORT_SUCCESS;
					KeepOnePreviewFile(objMedium.FileName);
				}
			}
			catch(Exception)
			{
				lError = PublishResult.DWF_EXPORT_FAILED;
			}
			return lError;
		}

		/// <summary>
		/// Export the *.dwf file
		/// </summary>
		/// <param name="objDocument">Table the 3D model file open in Document</param>
		/// <param name="strDestinationFileName">Generate *.dwf file name</param>
		public long ExportDWF(Document objDocument, string strDestinationFileName)
		{
			long lOperResult = PublishResult.DWF_NO_OPERATION;
			try
			{
				if(null != objDocument && !string.IsNullOrEmpty(strDestinationFileName))
				{
					lOperResult = ExportDWF(m_objInventorApplication, objDocument, strDestinationFileName);
				}
			}
			catch(Exception)
			{
				lOperResult = PublishResult.DWF_EXPORT_FAILED;
			}
			return lOperResult;
		}

		/// <summary>
		/// Export the *.dwf file
		/// </summary>
		/// <param name="strProjectName">Project file name, this file store all project's file path inside the project</param>
		/// <param name="strFullFileName">Table the name of the file need to converted</param>
		/// <param name="strDestinationFileName">Generate *.dwf file name</param>
		/// <returns>
		/// Successful return DWF_EXPORT_SUCCESS, 
		/// DWF_EXPORT_FAILED on failure
		/// </returns>
		public long ExportDWF(string strProjectName, string strFullFileName, string strDestinationFileName)
		{
			// tag whether open the document in current Inventor
			bool bOpen = false;
			long lOperResult = PublishResult.DWF_NO_OPERATION;
			try
			{
				if(null == m_objInventorApplication ||
					string.IsNullOrEmpty(strFullFileName) ||
					string.IsNullOrEmpty(strDestinationFileName))
				{
					lOperResult = PublishResult.DWF_PARAMETER_ERRORS;
				}
				else
				{
					if(!string.IsNullOrEmpty(strProjectName) && File.Exists(strProjectName))
						m_objInventorApplication.FileLocations.FileLocationsFile = strProjectName;

					Documents oDocs = null;
					Document oDoc = null;
					//Get the opened file
					oDocs = m_objInventorApplication.Documents;
					if(oDocs.Count > 0)
					{
						foreach(Document objDocument in oDocs)
						{
							if(strFullFileName == objDocument.FullFileName)
							{
								oDoc = objDocument;
								break;
							}
						}
					}
					//Open the need to process file
					if(null == oDoc)
					{
						oDoc = oDocs.Open(strFullFileName, true);
						if(null != oDoc)
							bOpen = true;
					}
					if(null == oDoc)
					{
						lOperResult = PublishResult.DWF_OPEN_DOCUMENT_FAILED;
					}
					else
					{
						lOperResult = ExportDWF(m_objInventorApplication, oDoc, strDestinationFileName);
					}
					//If open new file in the Inventor, then close and don't save 
					//the document after the Conversion
					if(bOpen)
					{
						oDoc.Close(true);
					}
				}
			}
			catch(Exception)
			{
				lOperResult = PublishResult.DWF_EXPORT_FAILED;
			}			
			
			return lOperResult;
		}
		/// <summary>
		/// Init connection to Inventor application
		/// </summary>
		/// <returns>
		/// If successful return a signal of DWF_CONNECTED,
		/// DWF_INIT_FAILED on failure
		/// </returns>
		public long Init()
		{
			long lError = PublishResult.DWF_NO_OPERATION;
			try
			{
				m_objInventorApplication = null;
				System.Type tInvApp = System.Type.GetTypeFromProgID("Inventor.Application");

				m_objInventorApplication = System.Activator.CreateInstance(tInvApp) as Inventor.Application;
				if(null == m_objInventorApplication)
				{
					lError = PublishResult.DWF_DISCONNECT_LAUNCH_FAILED;
				}
				else
				{
					m_objInventorApplication.SilentOperation = true;
					m_objInventorApplication.Visible = false;
					m_bCloseInventorApplication = true;

					ApplicationAddIns oAddIns = null;
					oAddIns = m_objInventorApplication.ApplicationAddIns;
					foreach(ApplicationAddIn objApplicationAddIn in oAddIns)
					{
						if("{48B682BC-42E6-4953-84C5-3D253B52E77B}" == objApplicationAddIn.ClassIdString)
						{
							if(objApplicationAddIn.Activated)
								objApplicationAddIn.Deactivate();
							break;
						}
					}					
					lError = PublishResult.DWF_CONNECTED;
				}
			}
			catch(Exception)
			{
				lError = PublishResult.DWF_INIT_FAILED;
			}
			
			return lError;
		}
		/// <summary>
		/// Exit the Inventor application
		/// </summary>
		/// <returns>
		/// Successful return DWF_DISCONNECTED,
		/// DWF_EXIT_FAILED on failure
		/// </returns>
		public long Exit()
		{
			long lError = PublishResult.DWF_NO_OPERATION;
			try
			{
				if(null != m_objInventorApplication)
				{
					m_objInventorApplication.SilentOperation = false;
					if(m_bCloseInventorApplication)
					{
						m_objInventorApplication.Quit();
						lError = PublishResult.DWF_DISCONNECTED;
					}
				}
			}
			catch(System.Exception)
			{
				lError = PublishResult.DWF_EXIT_FAILED;
			}
			
			return lError;
		}
		#endregion

		#region Private Function
		/// <summary>
		/// Set DWF output option
		/// </summary>
		/// <param name="oOptions">DWF output options</param>
		/// <param name="objInventor">Inventor instance</param>
		/// <param name="objDoc">In try to convert the file name</param>
		/// <returns>
		/// Configuration success return DWF_OPTION_SETTING_SUCCESS,
		/// DWF_OPTION_SETTING_NOT_SUPPORTED on failure
		/// </returns>
		private long SetDWFOptions(ref NameValueMap oOptions, Inventor.Application objInventor, Document objDoc)
		{
			long lError = PublishResult.DWF_NO_OPERATION;
			//Get AppVersion information
			SoftwareVersion oVersion = objInventor.SoftwareVersion;
			int iMajorVer = oVersion.Major;
			int iMinorVer = oVersion.Minor;

			//To determine document type is 2D or 3D
			DocumentTypeEnum objDocType = objDoc.DocumentType;
			if(DocumentTypeEnum.kDrawingDocumentObject == objDocType)
			{
				//2D
				InvR2009Option_2D objInvR2009Op = null;
				objInvR2009Op = m_PublishOptionsManager.PublishOptions.ItemByID("DwfOptions.Inventor.R2009.2D") as InvR2009Option_2D;
				if(null == objInvR2009Op)
					lError = PublishResult.DWF_OPTION_SETTING_NOT_SUPPORTED;
				else
				{
					m_strFileType = objInvR2009Op.DWFType.ToLower();
					oOptions.Value["Publish_Mode"] = objInvR2009Op.PublishMode;
					oOptions.Value["Publish_All_Sheets"] = objInvR2009Op.AllSheets;
					oOptions.Value["Publish_3D_Models"] = objInvR2009Op.Include3DModel;
					oOptions.Value["Password_Protect"] = objInvR2009Op.PasswordProtect;
					oOptions.Value["Password"] = objInvR2009Op.Password;
					oOptions.Value["Enable_Measure"] = objInvR2009Op.EnableMeasure;
					oOptions.Value["Enable_Printing"] = objInvR2009Op.EnablePrint;
					oOptions.Value["Launch_Viewer"] = objInvR2009Op.DisplayInViewer;
					oOptions.Value["Include_Empty_Properties"] = objInvR2009Op.IncludeBlankProperties;
					oOptions.Value["Enable_Markups"] = objInvR2009Op.EnableMarkUps;
					oOptions.Value["Enable_Markup_Edits"] = objInvR2009Op.EnableMarkUpEdit;
					lError = PublishResult.DWF_OPTION_SETTING_SUCCESS;
				}
			}
			else if(DocumentTypeEnum.kPartDocumentObject == objDocType
				|| DocumentTypeEnum.kAssemblyDocumentObject == objDocType
				|| DocumentTypeEnum.kPresentationDocumentObject == objDocType)
			{
				//3D
				InvR2009Option_3D objApplicationOption = null;
				objApplicationOption = m_PublishOptionsManager.PublishOptions.ItemByID("DwfOptions.Inventor.R2009.3D") as InvR2009Option_3D;		
				if(null == objApplicationOption)
					lError = PublishResult.DWF_OPTION_SETTING_NOT_SUPPORTED;
				else
				{
					m_strFileType = objApplicationOption.DWFType.ToLower();
					oOptions.Value["Publish_Mode"] = objApplicationOption.PublishMode;
					oOptions.Value["Password_Protect"] = objApplicationOption.PasswordProtect; 
					oOptions.Value["Password"] = objApplicationOption.Password; 
					oOptions.Value["Publish_Component_Props"] = objApplicationOption.ComponentProperties;
					oOptions.Value["Publish_Mass_Props"] = objApplicationOption.MassProperties;
					oOptions.Value["Enable_Measure"] = objApplicationOption.EnableMeasure;
					oOptions.Value["Enable_Printing"] = objApplicationOption.EnablePrint;
					oOptions.Value["Enable_Markups"] = objApplicationOption.EnableMarkUps;
					oOptions.Value["Enable_Markup_Edits"] = objApplicationOption.EnableMarkUpEdit;
					oOptions.Value["BOM_Structured"] = objApplicationOption.BOMStructure;
					oOptions.Value["BOM_Parts_Only"] = objApplicationOption.BOMPartsOnly;
					oOptions.Value["Launch_Viewer"] = objApplicationOption.DisplayInViewer;
					oOptions.Value["Include_Empty_Properties"] = objApplicationOption.IncludeBlankProperties;
					oOptions.Value["Sheet_Metal_Flat_Pattern"] = objApplicationOption.SheetMetalFlatPattern;
					oOptions.Value["Sheet_Metal_Style_Information"] = objApplicationOption.SheetMetalStyleInformation;					
					oOptions.Value["Sheet_Metal_Part"] = true;
					oOptions.Value["Weldment_Preparation"] = objApplicationOption.WeldmentPreparation;
					oOptions.Value["Weldment_Symbol"] = objApplicationOption.WeldmentSymbols;                        
					oOptions.Value["Enable_Large_Assembly_Mode"] = objApplicationOption.LargeAssemblyMode; 					
					oOptions.Value["Facet_Quality"] = objApplicationOption.Resolution;

					//To determine the document is part or presentation, then able to
					//to configure or translate the presentation's sceneview
					if(DocumentTypeEnum.kPartDocumentObject == objDocType)
					{
						PartDocument oPartDocument = null;
						oPartDocument = objDoc as PartDocument;
						if(null != oPartDocument)
						{
							if(oPartDocument.ComponentDefinition.IsiPartFactory)
							{
								lError = Set_iParts(ref oOptions, objInventor, oPartDocument, objApplicationOption.IncludeAllMembers);
							}
						}
					}
					if(DocumentTypeEnum.kAssemblyDocumentObject == objDocType)
					{
						AssemblyDocument oAssemblyDoc = null;
						oAssemblyDoc = objDoc as AssemblyDocument;
						if(null != oAssemblyDoc)
						{
							//Configure optional views
							NameValueMap objDesignViews = objInventor.TransientObjects.CreateNameValueMap();
							if(objApplicationOption.IncludeDesignViews)
							{ 
								DesignViewRepresentations objDesignViewCollection = null;
								objDesignViewCollection = oAssemblyDoc.ComponentDefinition.RepresentationsManager.DesignViewRepresentations;
								for(int i=1; i<=objDesignViewCollection.Count; i++)
								{
									DesignViewRepresentation objView = objDesignViewCollection[i];
									if(DesignViewTypeEnum.kMasterDesignViewType == objView.DesignViewType
										|| DesignViewTypeEnum.kPublicDesignViewType == objView.DesignViewType)
									{
										NameValueMap objDesignView = null;
										objDesignView = objInventor.TransientObjects.CreateNameValueMap();
										objDesignView.Add("Name", objView.Name);
										string strKey = "Design_View" + i.ToString("D");
										objDesignViews.Value[strKey] = objDesignView;
									}
								}
							}
							oOptions.Value["Design_Views"] = objDesignViews;

							//Configure optional positional representation
							NameValueMap objPositionalReps = null;
							objPositionalReps = objInventor.TransientObjects.CreateNameValueMap();
							if(objApplicationOption.IncludePositionalReps)
							{
								PositionalRepresentations objPositionalRepresentations = null;
								objPositionalRepresentations = oAssemblyDoc.ComponentDefinition.RepresentationsManager.PositionalRepresentations;
								if(objPositionalRepresentations.Count > 1)
								{
									for(int i=1; i<=objPositionalRepresentations.Count; i++)
									{
										PositionalRepresentation  objRep = objPositionalRepresentations[i];
										NameValueMap objPositionalRep = null;
										objPositionalRep = objInventor.TransientObjects.CreateNameValueMap();
										objPositionalRep.Add("Name", objRep.Name);
										string strKey = "Positional_Representation" + i.ToString("D");
										objPositionalReps.Value[strKey] = objPositionalRep;
									}
								}
							}
							oOptions.Value["Positional_Representations"] = objPositionalReps;

							if(oAssemblyDoc.ComponentDefinition.IsiAssemblyFactory)
							{
								lError = Set_iAssemblies(ref oOptions, objInventor, oAssemblyDoc, objApplicationOption.IncludeAllMembers);
							}
						}
					}
					if(DocumentTypeEnum.kPresentationDocumentObject == objDocType)
					{
						//Configure optional animations
						if(objApplicationOption.IncludeAnimations)
						{
							PresentationDocument oPresentationDoc = null;
							oPresentationDoc = objDoc as PresentationDocument;
							if(null != oPresentationDoc)
							{
								NameValueMap objPresentations = objInventor.TransientObjects.CreateNameValueMap();
								PresentationExplodedViews objPresentationExplodedViews = null;
								objPresentationExplodedViews = oPresentationDoc.PresentationExplodedViews;
								for(int i=1; i<=objPresentationExplodedViews.Count; i++)
								{
									PresentationExplodedView objView = objPresentationExplodedViews[i];
									NameValueMap objPresentation = null;
									objPresentation = objInventor.TransientObjects.CreateNameValueMap();
									objPresentation.Add("Name", objView.Name);
									string strKey = "Presentation" + i.ToString("D");
									objPresentations.Value[strKey] = objPresentation;
								}
								oOptions.Value["Presentations"] = objPresentations;
							}
						}
						oOptions.Value["Animations"] = objApplicationOption.IncludeAnimations;
					}
					lError = PublishResult.DWF_OPTION_SETTING_SUCCESS;
				}
			}
			else
				lError = PublishResult.DWF_OPTION_SETTING_NOT_SUPPORTED;

			return lError;
		}
		/// <summary>
		/// Configure for iPart part file
		/// </summary>
		/// <param name="oOptions">Current publish configuration</param>
		/// <param name="oInventor">Inventor instance</param>
		/// <param name="oPartDoc">iPart part file document</param>
		/// <param name="bIncludeAllMembers">If is true, the output all iPart file members, 
		/// else only ouput the default row in the iPart file</param>
		/// <returns>
		/// Successful return DWF_OPTION_SETTING_SUCCESS,
		/// DWF_OPTION_SETTING_NOT_SUPPORTED on failure
		/// </returns>
		private long Set_iParts(ref NameValueMap oOptions, Inventor.Application  oInventor, PartDocument oPartDoc, bool bIncludeAllMembers)
		{
			long lError = PublishResult.DWF_OPTION_SETTING_SUCCESS;

			oOptions.Value["iPart_All_Members"] = bIncludeAllMembers;				
			oOptions.Value["iPart_3D_Models"] = bIncludeAllMembers;
			if(!bIncludeAllMembers)
			{
				iPartTableRow  oiPartRow = null;
				oiPartRow = oPartDoc.ComponentDefinition.iPartFactory.DefaultRow;
				if(null != oiPartRow)
				{
					string strMemberName = oiPartRow.MemberName;
					string strKey = "Member1";
					NameValueMap objiPart = null;
					objiPart = oInventor.TransientObjects.CreateNameValueMap();
					NameValueMap objiPartRow = null;
					objiPartRow = oInventor.TransientObjects.CreateNameValueMap();
					objiPartRow.Value["Name"] = strMemberName;
					objiPartRow.Value["3DModel"] = true;
					objiPart.Value[strKey] = objiPartRow;
					oOptions.Value["iParts"] = objiPart;
				}
				else
					lError = PublishResult.DWF_OPTION_SETTING_NOT_SUPPORTED;
			}
			return lError;
		}
		/// <summary>
		/// Configure for iAssembly part file.
		/// Ohter function description see Set_iParts function
		/// </summary>
		private long Set_iAssemblies(ref NameValueMap oOptions, Inventor.Application oInventor, AssemblyDocument oAssemblyDoc, bool bIncludeAllMembers)
		{
			long lError = PublishResult.DWF_OPTION_SETTING_SUCCESS;

			oOptions.Value["iAssembly_All_Members"] = bIncludeAllMembers;
			oOptions.Value["iAssembly_3D_Models"] = bIncludeAllMembers;
			if(!bIncludeAllMembers)
			{
				iAssemblyTableRow oiAssemblyRow = null;
				oiAssemblyRow = oAssemblyDoc.ComponentDefinition.iAssemblyFactory.DefaultRow;
				if(null != oiAssemblyRow)
				{
					string strMemberName = oiAssemblyRow.MemberName;
					string strKey = "Member1";
					NameValueMap objiAssemblies = null;
					objiAssemblies = oInventor.TransientObjects.CreateNameValueMap();
					NameValueMap objiAssemblyRow = null;
					objiAssemblyRow = oInventor.TransientObjects.CreateNameValueMap();
					objiAssemblyRow.Value["Name"] = strMemberName;
					objiAssemblyRow.Value["3DModel"] = true;
					objiAssemblies.Value[strKey] = objiAssemblyRow;
					oOptions.Value["iAssemblies"] = objiAssemblies;
				}
				else
					lError = PublishResult.DWF_OPTION_SETTING_NOT_SUPPORTED;
			}
			return lError;
		}
		/// <summary>
		/// Get the *.dwx file name
		/// </summary>
		private string GetVisualizationName(string strDestFileName)
		{
			string strVisualizationFileName = strDestFileName;
			int iPos = strDestFileName.LastIndexOf('.');
			if(iPos > strDestFileName.LastIndexOfAny(new char[] {'\\', '/'}))
			{
				strVisualizationFileName = strDestFileName.Substring(0, iPos + 1);
				strVisualizationFileName = strVisualizationFileName.Insert(strVisualizationFileName.LastIndexOf('.')+1, m_strFileType);
			}
			return strVisualizationFileName;
		}

		private void KeepOnePreviewFile(string strRemoveFileName)
		{
			if(strRemoveFileName.LastIndexOf("x") == strRemoveFileName.Length - 1)
			{
				strRemoveFileName = strRemoveFileName.Remove(strRemoveFileName.Length -1);
			}
			else
			{
				strRemoveFileName += "x";
			}

			if(File.Exists(strRemoveFileName))
			{
				File.Delete(strRemoveFileName);
			}
		}

		private bool CheckDWFTypeValid()
		{
			if(0 == string.Compare(m_strFileType, "DWF", true) ||
				0 == string.Compare(m_strFileType, "DWFx", true))
			{
				return true;
			}
			return false;
		}

		#endregion
	}
}
