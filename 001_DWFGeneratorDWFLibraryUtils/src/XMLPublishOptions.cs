/*
 * Holds the string constants and XML enum mappings shared by the publish option classes. These are
 * the category IDs that option constructors stamp on themselves and that ACADOptionsReader uses to
 * look them up, a set of option key names, and two enums whose XML text differs from their member
 * names.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary>
    /// Each ID follows the pattern "DwfOptions.&lt;product&gt;.&lt;release or kind&gt;". An option
    /// constructor and its lookup refer to the same constant, so renaming a value changes both
    /// sides together.
    /// </summary>
    static class OptionCategoryID
    {
        /// <summary>
        /// Private prefix strings. The public IDs below spell out their full text as literals, so
        /// editing a prefix does not change them.
        /// </summary>
        private const string DWF_OPTIONS_INVENTOR                       = @"DwfOptions.Inventor.";
        public const string DWF_OPTIONS_INVENTOR_R2009_2D               = @"DwfOptions.Inventor.R2009.2D";
        public const string DWF_OPTIONS_INVENTOR_R2009_3D               = @"DwfOptions.Inventor.R2009.3D";
        public const string DWF_OPTIONS_INVENTOR_R2008_2D               = @"DwfOptions.Inventor.R2008.2D";
        public const string DWF_OPTIONS_INVENTOR_R2008_3D               = @"DwfOptions.Inventor.R2008.3D";
        public const string DWF_OPTIONS_INVENTOR_R11_2D                 = @"DwfOptions.Inventor.R11.2D";
        public const string DWF_OPTIONS_INVENTOR_R11_3D                 = @"DwfOptions.Inventor.R11.3D";
        public const string DWF_OPTIONS_INVENTOR_R11DWF_2D              = @"DwfOptions.Inventor.R11dwf.2D";
        public const string DWF_OPTIONS_INVENTOR_R11DWF_3D              = @"DwfOptions.Inventor.R11dwf.3D";
        private const string DWF_OPTIONS_AUTOCAD                        = @"DwfOptions.AutoCAD.";
        /// <summary>
        /// There are four AutoCAD IDs per release: the AutoCAD, Mechanical and Electrical page
        /// setups, and the Common publish settings.
        /// </summary>
        public const string DWF_OPTIONS_AUTOCAD_AutoCAD2009                    = @"DwfOptions.AutoCAD.AutoCAD2009";                
        public const string DWF_OPTIONS_AUTOCAD_MECHANICAL2009		   = @"DwfOptions.AutoCAD.Mechanical2009";
        public const string DWF_OPTIONS_AUTOCAD_ELECTRICAL2009         = @"DwfOptions.AutoCAD.Electrical2009";
        public const string DWF_OPTIONS_AUTOCAD_COMMON2009             = @"DwfOptions.AutoCAD.Common2009";
        public const string DWF_OPTIONS_AUTOCAD_AutoCAD2008            = @"DwfOptions.AutoCAD.AutoCAD2008";
        public const string DWF_OPTIONS_AUTOCAD_MECHANICAL2008         = @"DwfOptions.AutoCAD.Mechanical2008";
        public const string DWF_OPTIONS_AUTOCAD_ELECTRICAL2008         = @"DwfOptions.AutoCAD.Electrical2008";
        public const string DWF_OPTIONS_AUTOCAD_COMMON2008             = @"DwfOptions.AutoCAD.Common2008";
        public const string DWF_OPTIONS_AUTOCAD_AutoCAD2007             = @"DwfOptions.AutoCAD.AutoCAD2007";
        public const string DWF_OPTIONS_AUTOCAD_MECHANICAL2007          = @"DwfOptions.AutoCAD.Mechanical2007";
        public const string DWF_OPTIONS_AUTOCAD_ELECTRICAL2007          = @"DwfOptions.AutoCAD.Electrical2007";
        public const string DWF_OPTIONS_AUTOCAD_COMMON2007              = @"DwfOptions.AutoCAD.Common2007";
    }
    /// <summary>
    /// Option key names written as text, using underscores between words.
    /// </summary>
    static class OptionName
    {
        public const string PUBLISH_MODE = @"Publish_Mode";
        public const string PUBLISH_ALL_SHEETS = @"Publish_All_Sheets";
        public const string PUBLISH_3D_MODELS = @"Publish_3D_Models";
        public const string PASSWORD_PROTECT = @"Password_Protect";
        public const string PASSWORD = @"Password";
        public const string PUBLISH_COMPONENT_PROPS = @"Publish_Component_Props";
        public const string PUBLISH_MASS_PROPS = @"Publish_Mass_Props";
        public const string ENABLE_MEASURE = @"Enable_Measure";
        public const string ENABLE_PRINTING = @"Enable_Printing";
        public const string LAUNCH_VIEWER = @"Launch_Viewer";
        public const string SHEET_METAL_PART = @"Sheet_Metal_Part";
        public const string SHEET_METAL_FLAT_PATTERN = @"Sheet_Metal_Flat_Pattern";
        public const string SHEET_METAL_STYLE_INFORMATION = @"Sheet_Metal_Style_Information";
        public const string WELDMENT_PREPARATION = @"Weldment_Preparation";
        public const string WELDMENT_SYMBOL = @"Weldment_Symbol";
        public const string PROPERTIES = @"Properties";
        public const string INCLUDE_EMPTY_PROPERTIES = @"Include_Empty_Properties";
        public const string BOM_STRUCTURE = @"BOM_Structured";
        public const string BOM_PARTS_ONLY = @"BOM_Parts_Only";
        public const string DESIGN_VIEWS = @"Design_Views";
        public const string DESIGN_VIEW = @"Design_View";
        public const string POSITIONAL_REPRESENTATIONS = @"Positional_Representations";
        public const string POSITIONAL_REPRESENTATION = @"Positional_Representation";
        public const string ANIMATIONS = @"Animations";
        public const string IASSEMBLY_ALL_MEMBERS = @"iAssembly_All_Members";
        public const string IASSEMBLY_3D_MODELS = @"iAssembly_3D_Models";
        public const string IASSEMBLIES = @"iAssemblies";
        public const string IPART_ALL_MEMBERS = @"iPart_All_Members";
        public const string IPART_3D_MODELS = @"iPart_3D_Models";
        public const string IPARTS = @"iParts";
        public const string ENABLE_MARKUPS = @"Enable_Markups";
        public const string ENABLE_MARKUP_EDITS = @"Enable_Markup_Edits";
        public const string NAME = @"Name";
        public const string _3DMODEL = @"3DModel";
        public const string MEMBER = @"Member";
        public const string ENABLE_LARGE_ASSEMBLY_MODE = @"Enable_Large_Assembly_Mode";
        /// <summary>
        /// The constant is named RESOLUTION, but its text is "Facet_Quality", the same as the enum
        /// name below.
        /// </summary>
        public const string RESOLUTION = @"Facet_Quality";
    }

    // Enum to specify what to publish in 3D Dwf
    public enum PublishModel
    {
        /// <summary>
        /// XmlSerializer writes enum values by name, so this member appears in XML as "Basic"
        /// rather than as its member name or its number.
        /// </summary>
        [XmlEnum(Name = "Basic")]
        BasicDWFPublish = 0xf501,
        [XmlEnum(Name = "Complete")]
        CompleteDWFPublish = 0xf502,
        [XmlEnum(Name = "Custom")]
        CustomDWFPublish = 0xf503,

    }

    //Specify resolution
    public enum Facet_Quality
    {
        /// <summary>
        /// The same applies here: in XML the three values are written as "Low", "Medium" and
        /// "High".
        /// </summary>
        [XmlEnum(Name = "Low")]
        LowFacetQuality = 0x10f01,
        [XmlEnum(Name = "Medium")]
        MediumFacetQuality = 0x10f02,
        [XmlEnum(Name = "High")]
        HighFacetQuality = 0x10f03,

    }
}
