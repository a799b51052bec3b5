using System;
using System.Diagnostics;
using System.Windows.Forms;

using Inventor;

namespace DWFGenerator.DWFLibrary.Utils
{
	/// <summary>
	/// Summary description for PublishResult.
	/// </summary>
	public static class PublishResult
	{
		/// <summary>
		/// No publish operation
		/// </summary>
		public const long DWF_NO_OPERATION							= -1;
		/// <summary>
		///  successful publishing 
		/// </summary>
		public const long DWF_EXPORT_SUCCESS						= 0x0L;
		/// <summary>
		///  Failed publishing 
		/// </summary>
		public const long DWF_EXPORT_FAILED							= 0x1L;
		/// <summary>
		///  Connected to Inventor 
		/// </summary>
		public const long DWF_CONNECTED								= 0x2L;
		/// <summary>
		/// Disconnected from Inventor
		/// </summary>
		public const long DWF_DISCONNECTED							= 0x4L;
		public const long DWF_DISCONNECT_GETACTIVE_FAILED			= 0x8L;
		public const long DWF_DISCONNECT_LAUNCH_FAILED				= 0x10L;
		/// <summary>
		///  Failed connecting to Inventor 
		/// </summary>
		public const long DWF_INIT_FAILED							= 0x20L;
		public const long DWF_EXIT_FAILED							= 0x40L;
		/// <summary>
		///  Option setting was successful 
		/// </summary>
		public const long DWF_OPTION_SETTING_SUCCESS				= 0x80L;
		/// <summary>
		///  The publish options are not supported in the current Inventor 
		/// </summary>
		public const long DWF_OPTION_SETTING_NOT_SUPPORTED			= 0x100L;
		/// <summary>
		///  Failed to open the document 
		/// </summary>
		public const long DWF_OPEN_DOCUMENT_FAILED					= 0x200L;
		public const long DWF_PARAMETER_ERRORS						= 0x400L;
		/// <summary>
		///  Publish type configuration error 
		/// </summary>
		public const long DWF_TYPE_ERROR							= 0x800L;

		[Conditional("DEBUG")]
		public static void ErrorMessage(Exception e)
		{
			MessageBox.Show(e.Message, e.Source, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}
}
