/*
 * Defines AutoCAD-family publish settings that are stored as XML elements, plus
 * PublishOptionsManager, which loads them. Each per-release subclass constructor fills in default
 * values and stamps a category ID. The manager reads "Publish Options.xml" from a given folder, or
 * from Autodesk\VaultCommon under the user's application-data folder. When no file exists it
 * writes one filled with defaults, and when loading fails it keeps those defaults in memory only.
 * ACADOptionsReader wraps one manager: a caller first sets the application version with
 * SetAppVersion, then asks for the common publish options or a page setup. Each request builds a
 * category ID from the version, and for page setups the page type, and finds the matching item by
 * that ID. The option objects are plain get/set holders with no validation, so values read from
 * the file pass through unchanged.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


namespace DWFGenerator.DWFLibrary.Utils
{
    #region "AutoCad Settings CLASS Defenition"

    /// <summary>
    /// Base for AutoCAD page setup settings. Each protected field backs one property that
    /// XmlSerializer writes as a child element of the same name, and subclass constructors assign
    /// their defaults straight to these fields rather than through the setters.
    /// </summary>
    public class ACADCommonPageSetupOption : PublishOption
    {
        protected string                m_strQuality;
        protected string                m_strWhatToPlot;
        protected bool                  m_bPlotObjectLineWeights;
        protected bool                  m_bHidePaperspaceObjects;
        protected bool                  m_bPlotwithPlotStyles;
        protected bool                  m_FitTopaper;
        /// <summary>
        /// Paper sizes are kept as text tokens such as "ISO_A4_(210.00_x_297.00_MM)", with separate
        /// metric and inch fields, so both a millimetre and an inch default travel together.
        /// </summary>
        protected string                m_strPaperSizeinmm;     
        protected string                m_strPaperSizeinInch;  
        protected bool                  m_bPlotUpside_down;
        protected bool                  m_bPlotPaperspaceLast;
        protected string                m_strPlotStyleTable;
        protected string                m_strShadePlot;
        protected string                m_strDrawingOrientation;
        protected bool                  m_bCentertheplot;
        protected bool                  m_bIncludeModelSpace;
        protected bool                  m_bIncludeLayouts;
        /// <summary>
        /// This field is declared here, but only the 2009 subclasses expose it through a serialized
        /// property. The 2008 and 2007 constructors never set it, so it stays at the bool default
        /// of false.
        /// </summary>
        protected bool                  m_bScaleLineWeights;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances. Here the
        /// fields stay null or false until a subclass constructor or the deserializer fills them.
        /// </summary>
        public ACADCommonPageSetupOption()
        {
        }
        /// <summary>
        /// Form Unqualified writes the element without a namespace, for example
        /// &lt;Quality&gt;Normal&lt;/Quality&gt;. The same attribute is on each serialized property
        /// in this file.
        /// </summary>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Quality
        {
            get { return m_strQuality; }
            set
            {
                // No check is made, so any string, including null, is stored and later written
                // back to the file as is.
                m_strQuality = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string WhatToPlot
        {
            get { return m_strWhatToPlot; }
            set
            {
                m_strWhatToPlot = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PlotObjectLineWeights
        {
            get { return m_bPlotObjectLineWeights; }
            set
            {
                m_bPlotObjectLineWeights = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool HidePaperspaceObjects
        {
            get { return m_bHidePaperspaceObjects; }
            set
            {
                m_bHidePaperspaceObjects = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PlotwithPlotStyles
        {
            get { return m_bPlotwithPlotStyles; }
            set
            {
                m_bPlotwithPlotStyles = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool FitTopaper
        {
            // The backing field lacks the type prefix that the other fields carry, but it is read
            // and written the same way.
            get { return m_FitTopaper; }
            set
            {
                m_FitTopaper = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PaperSizeinmm
        {
            get { return m_strPaperSizeinmm; }
            set
            {
                m_strPaperSizeinmm = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PlotUpside_down
        {
            get { return m_bPlotUpside_down; }
            set
            {
                m_bPlotUpside_down = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PlotPaperspaceLast
        {
            get { return m_bPlotPaperspaceLast; }
            set
            {
                m_bPlotPaperspaceLast = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PlotStyleTable
        {
            get { return m_strPlotStyleTable; }
            set
            {
                m_strPlotStyleTable = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PaperSizeinInch
        {
            get { return m_strPaperSizeinInch; }
            set
            {
                m_strPaperSizeinInch = value;
            }
        }
         [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ShadePlot
        {
            get { return m_strShadePlot; }
            set
            {
                m_strShadePlot = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DrawingOrientation
        {
            get { return m_strDrawingOrientation; }
            set
            {
                m_strDrawingOrientation = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Centertheplot
        {
            get { return m_bCentertheplot; }
            set
            {
                m_bCentertheplot = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IncludeModelSpace
        {
            get { return m_bIncludeModelSpace; }
            set
            {
                m_bIncludeModelSpace = value;
            }
        }
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IncludeLayouts
        {
            get { return m_bIncludeLayouts; }
            set
            {
                m_bIncludeLayouts = value;
            }
        }
    }

    /// <summary>
    /// AutoCAD 2009 page setup defaults. It plots the layout at normal quality, fit to paper,
    /// landscape and centred, with model space and layouts included. It also exposes
    /// ScaleLineWeights, which the 2008 and 2007 classes do not.
    /// </summary>
    public class ACADPageSetupOption_AutoCAD2009 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_AutoCAD2009()
        {
            // ID is inherited from PublishOption. GetPageSetupOption finds this object by this
            // exact category constant, so both places must use the same value.
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2009;
            // The fields are assigned directly; since the setters only assign, the result matches
            // setting the properties.
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
            m_bScaleLineWeights = false;
        }

        /// <summary>
        /// Exposes the base-class field m_bScaleLineWeights, so the ScaleLineWeights element exists
        /// only for the 2009 page setup types.
        /// </summary>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ScaleLineWeights
        {
            get { return m_bScaleLineWeights; }
            set
            {
                m_bScaleLineWeights = value;
            }
        }
    }

    /// <summary>
    /// Mechanical 2009 defaults are the same as the AutoCAD 2009 ones; only the category ID
    /// differs, and that ID keeps the two apart when looked up.
    /// </summary>
    public class ACADPageSetupOption_Mechanical2009 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Mechanical2009()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2009;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
            m_bScaleLineWeights = false;
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ScaleLineWeights
        {
            get { return m_bScaleLineWeights; }
            set
            {
                m_bScaleLineWeights = value;
            }
        }
    }

    /// <summary>
    /// Electrical 2009 defaults differ from AutoCAD 2009 in two fields: WhatToPlot is "Extents" and
    /// layouts are excluded.
    /// </summary>
    public class ACADPageSetupOption_Electrical2009 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Electrical2009()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_ELECTRICAL2009;
            m_strQuality = "Normal";
            // "Extents" here, where the AutoCAD and Mechanical classes use "Layout".
            m_strWhatToPlot = "Extents";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            // Only model space is included; the AutoCAD and Mechanical defaults set this to true.
            m_bIncludeLayouts = false;
            m_bScaleLineWeights = false;
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ScaleLineWeights
        {
            get { return m_bScaleLineWeights; }
            set
            {
                m_bScaleLineWeights = value;
            }
        }
    }

    /// <summary>
    /// AutoCAD 2008 defaults match AutoCAD 2009 apart from the ID and the missing ScaleLineWeights
    /// property. The inherited field stays false and has no element of its own.
    /// </summary>
    public class ACADPageSetupOption_AutoCAD2008 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_AutoCAD2008()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2008 ;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
        }
    }

    /// <summary>
    /// Mechanical 2008 defaults are the same as AutoCAD 2008 apart from the category ID.
    /// </summary>
    public class ACADPageSetupOption_Mechanical2008 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Mechanical2008()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2008;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
        }
    }

    /// <summary>
    /// Electrical 2008 defaults use the same two differences as Electrical 2009: "Extents" and no
    /// layouts.
    /// </summary>
    public class ACADPageSetupOption_Electrical2008 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Electrical2008()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_ELECTRICAL2008;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Extents";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;            
            m_bIncludeLayouts = false;
         }
    }

    /// <summary>
    /// AutoCAD 2007 defaults, identical in values to the 2008 class apart from the category ID.
    /// </summary>
    public class ACADPageSetupOption_AutoCAD2007 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_AutoCAD2007()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2007 ;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
        }
    }

    /// <summary>
    /// Mechanical 2007 defaults, identical in values to AutoCAD 2007 apart from the category ID.
    /// </summary>
    public class ACADPageSetupOption_Mechanical2007 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Mechanical2007()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2007;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Layout";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = true;
        }
    }

    /// <summary>
    /// Electrical 2007 defaults, again plotting extents with layouts excluded.
    /// </summary>
    public class ACADPageSetupOption_Electrical2007 : ACADCommonPageSetupOption
    {
        public ACADPageSetupOption_Electrical2007()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_ELECTRICAL2007;
            m_strQuality = "Normal";
            m_strWhatToPlot = "Extents";
            m_bPlotObjectLineWeights = false;
            m_bHidePaperspaceObjects = false;
            m_bPlotwithPlotStyles = false;
            m_FitTopaper = true;
            m_strPaperSizeinmm = "ISO_A4_(210.00_x_297.00_MM)";
            m_bPlotUpside_down = false;
            m_bPlotPaperspaceLast = true;
            m_strPlotStyleTable = "";
            m_strPaperSizeinInch = "ANSI_B_(11.00_x_17.00_Inches)";
            m_strShadePlot = "AsDisplayed";
            m_strDrawingOrientation = "Landscape";
            m_bCentertheplot = true;
            m_bIncludeModelSpace = true;
            m_bIncludeLayouts = false;
        }
    }
    
    /// <summary>
    /// Base for publish-wide settings: layer info, log file path, plot stamp and layout
    /// initialization. Per-release subclasses only set defaults and an ID, except that the 2009
    /// class adds DWFType.
    /// </summary>
    public class ACADCommonPublishOption : PublishOption
    {
        protected bool                             m_bIncludeLayerInfo;
        /// <summary>
        /// Every subclass in this file defaults this to an empty string.
        /// </summary>
        protected string                           m_strLogFilePath;
        protected bool                             m_bPlotStampOn;
        protected bool                             m_bInitializeLayouts;

        public ACADCommonPublishOption()
        {
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IncludeLayerInfo
        {
            get { return m_bIncludeLayerInfo; }
            set
            {
                m_bIncludeLayerInfo = value;
            }
        }
        
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LogFilePath
        {
            get { return m_strLogFilePath; }
            set
            {
                m_strLogFilePath = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PlotStampOn
        {
            get { return m_bPlotStampOn; }
            set
            {
                m_bPlotStampOn = value;
            }
        }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool InitializeLayouts
        {
            get { return m_bInitializeLayouts; }
            set
            {
                m_bInitializeLayouts = value;
            }
        }
    }
    
    /// <summary>
    /// 2009 common publish settings. Unlike the page setup classes, this constructor sets its
    /// defaults through the properties and also sets DWFType.
    /// </summary>
    public class ACADCommonPublishOption2009 : ACADCommonPublishOption
    {
        public ACADCommonPublishOption2009()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2009;
            IncludeLayerInfo = false;
            LogFilePath = "";
            PlotStampOn = false;
            InitializeLayouts = true;
            DWFType = "DWFx";
        }

        /// <summary>
        /// Backed by m_strDWFType, which is not declared in this file and so comes from
        /// PublishOption. Among these classes only this one exposes it as an element.
        /// </summary>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DWFType
        {
            get { return m_strDWFType; }
            set
            {
                m_strDWFType = value;
            }
        }
    }

    /// <summary>
    /// 2008 common publish defaults: same values as 2009 except that DWFType is not set here.
    /// </summary>
    public class ACADCommonPublishOption2008 : ACADCommonPublishOption
    {
        public ACADCommonPublishOption2008()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2008;
            IncludeLayerInfo = false;
            LogFilePath = "";
            PlotStampOn = false;
            InitializeLayouts = true; 
        }
    }

    /// <summary>
    /// 2007 common publish defaults, with the same values as the 2008 class and its own category
    /// ID.
    /// </summary>
    public class ACADCommonPublishOption2007 : ACADCommonPublishOption
    {
        public ACADCommonPublishOption2007()
        {
            ID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2007;
            IncludeLayerInfo = false;
            LogFilePath = "";
            PlotStampOn = false;
            InitializeLayouts = true;
        }
    }
    #endregion

    #region PublishOptionsManager
    /// <summary>
    /// Internal class, since it has no access modifier. It owns the single PublishOptions object,
    /// which is loaded or defaulted once in the constructor and then read through the
    /// PublishOptions property.
    /// </summary>
    class PublishOptionsManager
    {
        /// <summary>
        /// A successful DeserializeObject replaces this object outright. Otherwise the instance
        /// made in the constructor keeps it, and its Items get filled with defaults.
        /// </summary>
        private PublishOptions          m_PublishOptions = null;

        /// <summary>
        /// strOptionFilePath names a directory, not a file, and must not be null because its Length
        /// is read. The file name inside that directory is fixed below.
        /// </summary>
        public PublishOptionsManager(string strOptionFilePath)
        {
            m_PublishOptions = new PublishOptions();
            bool bFlag = false;
            string strDirPath;
            // An empty string selects Autodesk\VaultCommon under the roaming application-data
            // folder.
            if (strOptionFilePath.Length == 0)
            {
                strDirPath = Environment.GetFolderPath(
                                         Environment.SpecialFolder.ApplicationData)+
                                         @"\Autodesk\VaultCommon";
            }
            else
            {
                strDirPath = strOptionFilePath;
            }
            // This runs outside the try block, so a failure to create the folder (for example,
            // access denied) escapes the constructor instead of falling back to defaults.
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(strDirPath))
            {
                Directory.CreateDirectory(strDirPath );
            }
            string strFileName = @"Publish Options.xml";
            // The folder and file name are joined with a literal backslash, giving a Windows path
            // of the form <dir>\Publish Options.xml.
            string strFilePath = strDirPath + @"\" + strFileName;

            // Any exception is swallowed here. bFlag then stays false, so the finally block loads
            // defaults.
            try
            {
                if (File.Exists(strFilePath))
                {
                    // If an existing file cannot be read, the defaults are used in memory only,
                    // and the file on disk is left as it was.
                    bFlag = DeserializeObject(strFilePath);
                }
                else
                {                    
                    // With no file present, the defaults are built, written to disk and kept in
                    // memory.
                    bFlag = CreatePublishOptionsFile(strFilePath);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // After construction, Items holds either the file's contents or the built-in
                // defaults. If file creation succeeded but writing failed, the defaults are simply
                // rebuilt a second time.
                if (bFlag == false)
                {
                    InitilizePublishOptionsFileFormat();
                }
            }
        }

        /// <summary>
        /// Read-only reference. Callers can change the items it holds and persist them with
        /// SerializeObject.
        /// </summary>
        public PublishOptions PublishOptions
        {
            get { return m_PublishOptions; }
        }

        /// <summary>
        /// Writes the whole current PublishOptions to strFileName. Returns true only after a
        /// complete write, and false when nothing is loaded or any exception occurs.
        /// </summary>
        public bool SerializeObject(string strFileName)
        {
            bool bFlag = false;

            try
            {
                if (m_PublishOptions != null)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(PublishOptions));

                    // Append is false, so an existing file is replaced, not extended.
                    TextWriter textWriter = new StreamWriter(strFileName, false);
                    xmlSerializer.Serialize(textWriter, m_PublishOptions);
                    textWriter.Close();
                    bFlag = true;
                }
                else
                {
                    bFlag = false;
                }
            }
            catch (Exception)
            {
                bFlag = false;
            }

            return bFlag;
        }

        /// <summary>
        /// Loads strFileName into m_PublishOptions. On any exception (missing file, locked file,
        /// malformed XML) it returns false and leaves the previous object in place, because the
        /// assignment never runs.
        /// </summary>
        public bool DeserializeObject(string strFileName)
        {
            bool bFlag = false;

            try
            {
                // FileMode.Open throws when the file does not exist; the catch below turns that
                // into a false return.
                using (FileStream fileStream = new FileStream(strFileName, FileMode.Open))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(PublishOptions));
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // A DOCTYPE in the file is skipped instead of rejected. With the resolver set
                    // to null, no external entities or resources are fetched while reading.
                    readerSettings.DtdProcessing = DtdProcessing.Ignore;
                    readerSettings.XmlResolver = null;
                    XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings);
                    m_PublishOptions = xmlSerializer.Deserialize(xmlReader) as PublishOptions;
                }
                bFlag = true;
            }
            catch (Exception)
            {
                bFlag = false;
            }

            return bFlag;
        }

        /// <summary>
        /// Builds the default option set of thirteen items: Inventor 2009 and 2008 in 2D and 3D,
        /// then, for each of AutoCAD 2009, 2008 and 2007, a common publish option plus AutoCAD and
        /// Mechanical page setups. It replaces any Items already present.
        /// </summary>
        private void InitilizePublishOptionsFileFormat()
        {
            InvR2009Option_2D InvR2009_2DOption = new InvR2009Option_2D();
            InvR2009Option_3D InvR2009_3DOption = new InvR2009Option_3D();
            InvR2008Option_2D InvR2008_2DOption = new InvR2008Option_2D();
            InvR2008Option_3D InvR2008_3DOption = new InvR2008Option_3D();

            ACADCommonPublishOption2009         objACADCommonPublishOption2009     = new ACADCommonPublishOption2009();
            ACADPageSetupOption_AutoCAD2009     objACADPageSetupOption_AutoCAD2009 = new ACADPageSetupOption_AutoCAD2009();
            ACADPageSetupOption_Mechanical2009  objACADPageSetupOption_Mechanical2009 = new ACADPageSetupOption_Mechanical2009();

            ACADCommonPublishOption2008         objACADCommonPublishOption2008 = new ACADCommonPublishOption2008();
            ACADPageSetupOption_AutoCAD2008     objACADPageSetupOption_AutoCAD2008 = new ACADPageSetupOption_AutoCAD2008();
            ACADPageSetupOption_Mechanical2008  objACADPageSetupOption_Mechanical2008 = new ACADPageSetupOption_Mechanical2008();

            ACADCommonPublishOption2007         objACADCommonPublishOption2007 = new ACADCommonPublishOption2007();
            ACADPageSetupOption_AutoCAD2007     objACADPageSetupOption_AutoCAD2007 = new ACADPageSetupOption_AutoCAD2007();
            ACADPageSetupOption_Mechanical2007  objACADPageSetupOption_Mechanical2007 = new ACADPageSetupOption_Mechanical2007();

            // XmlSerializer writes array elements in order, so this order is the order of the
            // items in a newly created file.
            PublishOption[] items = { InvR2009_2DOption,
                                      InvR2009_3DOption,
                                      InvR2008_2DOption,
                                      InvR2008_3DOption,
                                      objACADCommonPublishOption2009,
                                      objACADPageSetupOption_AutoCAD2009,
                                      objACADPageSetupOption_Mechanical2009,
                                      objACADCommonPublishOption2008,
                                      objACADPageSetupOption_AutoCAD2008,
                                      objACADPageSetupOption_Mechanical2008,
                                      objACADCommonPublishOption2007,
                                      objACADPageSetupOption_AutoCAD2007,
                                      objACADPageSetupOption_Mechanical2007
            };
            
            m_PublishOptions.Items = items;
        }

        /// <summary>
        /// Creates or truncates the file, closes it, then fills it through SerializeObject.
        /// Exceptions from File.Create are not caught here; they reach the constructor's catch,
        /// which then falls back to defaults.
        /// </summary>
        private bool CreatePublishOptionsFile(string strFileName)
        {
            bool bFlag = false;
            FileStream fileStream = File.Create(strFileName);
            fileStream.Close();

            InitilizePublishOptionsFileFormat();
            bFlag = SerializeObject(strFileName);
            return bFlag;
        }
    }
    #endregion

    /// <summary>
    /// Public entry point. Construct it with the option folder, or an empty string for the default
    /// folder, call SetAppVersion, then read the options for that release.
    /// </summary>
    public class ACADOptionsReader
    {
        /// <summary>
        /// Stays 0 until SetAppVersion is called. Only 2007, 2008 and 2009 are mapped to IDs by the
        /// getters.
        /// </summary>
        private int     m_iAppVersion;
        private PublishOptionsManager m_optionsManager = null;
        public ACADOptionsReader(string strOptionFilePath)
        {
            m_optionsManager = new PublishOptionsManager(strOptionFilePath);
        }

        #region Public Interfaces to set app version and return options from option file

        /// <summary>
        /// Stores the value unchecked. It must be called before either getter, since both choose
        /// their ID from this version.
        /// </summary>
        public void SetAppVersion(int iAppVersion)
        {
            m_iAppVersion = iAppVersion;
        }

        /// <summary>
        /// Maps the version to the matching Common category ID and looks that item up. With an
        /// unmapped version, strID stays empty, and that empty ID is what gets passed to ItemByID.
        /// </summary>
        public ACADCommonPublishOption GetPublishCommonOptions()
        {
            string strID = string.Empty;

            switch (m_iAppVersion)
            {
               case 2009:
                   strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2009;
                   break;
               case 2008:
                   strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2008;
                   break;
               case 2007:
                   strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_COMMON2007;
                   break;
            }

            // The as cast yields null when the item found is not an ACADCommonPublishOption,
            // rather than throwing.
            ACADCommonPublishOption objACADPublishOption = m_optionsManager.PublishOptions.ItemByID(strID) as ACADCommonPublishOption;

            return objACADPublishOption;
        }
        /// <summary>
        /// Page type 1 selects the AutoCAD page setup and 2 selects Mechanical. For example,
        /// SetAppVersion(2008) followed by GetPageSetupOption(2) looks up
        /// "DwfOptions.AutoCAD.Mechanical2008". Any other page type or version leaves the ID empty.
        /// </summary>
        public ACADCommonPageSetupOption GetPageSetupOption(int nPageType)
        {
            string strID = string.Empty;
            switch (nPageType)
            {
                case 1:
                    if (2009 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2009;
                    }
                    else if (2008 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2008;
                    }
                    else if (2007 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_AutoCAD2007;
                    }
                    break;
                case 2:
                    if (2009 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2009;
                    }
                    else if (2008 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2008;
                    }
                    else if (2007 == m_iAppVersion)
                    {
                        strID = OptionCategoryID.DWF_OPTIONS_AUTOCAD_MECHANICAL2007;
                    }
                    break;
            }

            // As in GetPublishCommonOptions, a found item of another type comes back as null
            // through the as cast.
            ACADCommonPageSetupOption objPageSetupOption = m_optionsManager.PublishOptions.ItemByID(strID) as ACADCommonPageSetupOption;
            return objPageSetupOption;
        }
        #endregion
    }
}
