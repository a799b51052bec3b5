/*
 * Shows a Windows message box whose text and icon come from one argument string, with its caption
 * taken from the headline variable. DotNetRead splits the argument at the first space into a
 * message key and an optional icon name. It resolves the key through the inherited Substitute with
 * a "#" prefix, falling back to the bare key, and maps the icon name via TranslateMsgBoxIcon.
 */
using System;
using System.Windows.Forms;

using EltaVel;

namespace DWFMarkup
{
	[PSPClassAttribute("Exposed PSP class")]
	public class NetMessageBox : CCustomerNetModuleBase
	{
		public NetMessageBox()
		{
		}

	    [PSPMethodAttribute("PSP Method")]
		public int DotNetRead(string arg)
		{
			char cDelimiter = ' ';
            string strArguments = arg.Trim();

            // The count of 2 keeps everything after the first space together, so "KEY ICON_ERROR
            // x" gives an icon part of "ICON_ERROR x", which matches no case and yields Asterisk.
            string[] strArray = strArguments.Split(new char[] { cDelimiter }, 2);

			string strMsgCaption = string.Empty;
            int iRes = Substitute("$COMPASS_Headline_0", ref strMsgCaption);

            string strMessage = string.Empty;
            String strText = "#";
            strText += strArray[0];
            iRes = Substitute(strText, ref strMessage);

            // If the text is unchanged after Substitute, the key is shown as written; for example,
            // "#Hello" staying "#Hello" displays "Hello".
            if (strText.CompareTo(strMessage) == 0)
            {
                strMessage = strArray[0];
            }

            // Turns each literal "@(\n)" marker in the text into a real line break.
            strMessage = strMessage.Replace("@(\\n)", "\n");

            // Fix for 5054599: Messagebox defaults to "Asterisk" type if no parameter given.
            MessageBoxIcon visIcon = MessageBoxIcon.Asterisk;
            if (strArray.Length == 2 && strArray[1].Trim().Length > 0)
            {
                visIcon = TranslateMsgBoxIcon(strArray[1]);
            }

            System.Windows.Forms.MessageBox.Show(strMessage, strMsgCaption,
                MessageBoxButtons.OK, visIcon);
            
			// Only the second Substitute result is returned; the headline lookup's code is
			// overwritten.
			return iRes;
		}

        //Following method transforms incoming msgbox icon parameter
        //into a windows message box icon.
        private MessageBoxIcon TranslateMsgBoxIcon(string strIcon)
        {
            MessageBoxIcon visIcon = MessageBoxIcon.Asterisk;

            // look up all options, no case sensitivity
            switch (strIcon.Trim().ToUpper()) 
            {
                case "ICON_WARNING":
                    visIcon = MessageBoxIcon.Warning;
                    break;
                case "ICON_ERROR":
                    visIcon = MessageBoxIcon.Error;
                    break;
                case "ICON_QUESTION":
                    visIcon = MessageBoxIcon.Question;
                    break;
                case "ICON_ASTERISK":
                    visIcon = MessageBoxIcon.Asterisk;
                    break;

                // fallbacks for additional options which 
                // can be used by user; these are the
                // "old Windows-style" values kept
                // for compatibility
                case "ICON_EXCLAMATION":
                    visIcon = MessageBoxIcon.Exclamation;
                    break;
                case "ICON_HAND":
                    visIcon = MessageBoxIcon.Hand;
                    break;
                case "ICON_NONE":
                    visIcon = MessageBoxIcon.None;
                    break;
                case "ICON_STOP":
                    visIcon = MessageBoxIcon.Hand; //use the closest icon possible
                    break;
                case "ICON_INFORMATION":
                    visIcon = MessageBoxIcon.Asterisk;
                    break;
              
                default:
                    visIcon = MessageBoxIcon.Asterisk;
                    break;

            }

            return visIcon;
        }
    }
}
