using System;
using System.Windows.Forms;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
	/// <summary>
	/// helper class to define a standard display for message
	/// </summary>
	public class VSDMessaging
	{
		// by default only display message box but do not raise exception
		private static bool _useExceptions = false;
		
		/// <summary>
		/// hide product name resource
		/// </summary>
		private static string ProductName
		{
			get
			{
				// Used as every box's caption; read from the catalog on each call, and null if the
				// key is missing.
				return VSDGlobalResourceHandler.GetMessage("VSDPlatformMsg", "ProductName");
			}
		}
		
		/// <summary>
		/// gets or sets a boolean value
		/// use false value for debug non automated mode, use true for unitary test automated mode
		/// </summary>
		public static bool UseExceptions
		{
			set { _useExceptions = value; }
			get { return _useExceptions; }
		}
		
		/// <summary>
		/// raise an exception with the specified message or display the message in an OK simple mode
		/// </summary>
		/// <param name="iMessage"></param>
		public static void ShowMessage (string iMessage)
		{
			// In exception mode nothing is shown; tests get the text as a VSDErrorException.
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				MessageBox.Show(iMessage, ProductName);
			}
		}
		
		/// <summary>
		/// raise an exception with the specified message catalog and indentifier or display the message
		/// in an OK simple mode
		/// </summary>
		/// <param name="iCatalog"></param>
		/// <param name="iMessage"></param>
		/// <param name="iArguments"></param>
		public static void ShowNLSMessage (string iCatalog, string iMessage, params object[] iArguments)
		{
			// If the key is missing the message is null, and the box or exception carries no text.
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);

			ShowMessage(message);
		}
		
		/// <summary>
		/// raise an exception with the specified message or display the message in an OK simple mode
		/// </summary>
		/// <param name="iParentWnd"></param>
		/// <param name="iMessage"></param>
		public static void ShowMessage (IWin32Window iParentWnd, string iMessage)
		{
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				MessageBox.Show(iParentWnd, iMessage, ProductName);
			}
		}
		
		/// <summary>
		/// raise an exception with the specified message catalog and indentifier or display the message
		/// in an OK simple mode
		/// </summary>
		/// <param name="iParentWnd"></param>
		/// <param name="iCatalog"></param>
		/// <param name="iMessage"></param>
		/// <param name="iArguments"></param>
		public static void ShowNLSMessage (IWin32Window iParentWnd, string iCatalog, string iMessage, params object[] iArguments)
		{
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);
			
			ShowMessage(iParentWnd, message);
		}
		
		/// <summary>
		/// raise an exception with the specified message or display the message in an Yes / No simple mode
		/// </summary>
		/// <param name="iMessage"></param>
		/// <param name="iDefaultValue"></param>
		public static DialogResult ShowYesNoMessage (string iMessage, DialogResult iDefaultValue)
		{
			// Any default other than Yes selects No.
			MessageBoxDefaultButton defaultButton;
			
			// In exception mode the question is never answered; callers get an exception instead
			// of a result.
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				if (iDefaultValue == DialogResult.Yes)
					defaultButton = MessageBoxDefaultButton.Button1;
				else
					defaultButton = MessageBoxDefaultButton.Button2;	
				return MessageBox.Show(iMessage, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
			}
		}
		
		public static DialogResult ShowNLSYesNoMessage (string iCatalog, string iMessage, DialogResult iDefaultValue, params object[] iArguments)
		{
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);

			return ShowYesNoMessage(message, iDefaultValue);
		}
		
		/// <summary>
		/// raise an exception with the specified message or display the message in an Yes / No simple mode
		/// </summary>  
		/// <param name="iParentWnd"></param>
		/// <param name="iMessage"></param>
		/// <param name="iDefaultValue"></param>
		public static DialogResult ShowYesNoMessage (IWin32Window iParentWnd, string iMessage, DialogResult iDefaultValue)
		{
			MessageBoxDefaultButton defaultButton;
			
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				if (iDefaultValue == DialogResult.Yes)
					defaultButton = MessageBoxDefaultButton.Button1;
				else
					defaultButton = MessageBoxDefaultButton.Button2;	
				return MessageBox.Show(iParentWnd, iMessage, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
			}
		}
		
		public static DialogResult ShowNLSYesNoMessage (IWin32Window iParentWnd, string iCatalog, string iMessage, DialogResult iDefaultValue, params object[] iArguments)
		{
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);

			return ShowYesNoMessage(iParentWnd, message, iDefaultValue);
		}
		
		
		/// <summary>
		/// raise an exception with the specified message or display the message in an Yes / No / Cancel mode
		/// </summary>
		/// <param name="iMessage"></param>
		/// <param name="iDefaultValue"></param>
		public static DialogResult ShowYesNoCancelMessage (string iMessage, DialogResult iDefaultValue)
		{
			MessageBoxDefaultButton defaultButton;
			
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				// Any default other than Yes or No selects Cancel.
				if (iDefaultValue == DialogResult.Yes)
					defaultButton = MessageBoxDefaultButton.Button1;
				else if (iDefaultValue == DialogResult.No)
					defaultButton = MessageBoxDefaultButton.Button2;
				else
					defaultButton = MessageBoxDefaultButton.Button3;	

				return MessageBox.Show(iMessage, ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, defaultButton);
			}
		}
		
		public static DialogResult ShowNLSYesNoCancelMessage (string iCatalog, string iMessage, DialogResult iDefaultValue, params object[] iArguments)
		{
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);

			return ShowYesNoCancelMessage(message, iDefaultValue);
		}
		
		/// <summary>
		/// raise an exception with the specified failure or display an internal error message
		/// </summary>
		/// <param name="ex"></param>
		public static void ShowFailureMessage (Exception ex)
		{
			// In exception mode the full exception text, stack trace included, becomes the message
			// of a plain Exception.
			if (_useExceptions)
			{
				throw new Exception(ex.ToString());
			}
			else
			{
				// The user sees only a generic catalog message; the details of ex are not shown.
				MessageBox.Show(VSDGlobalResourceHandler.GetMessage("VSDPlatformMsg", "InternalErrorOccured"), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// raise an exception with the specified message or display the message as an error in an OK simple mode
		/// </summary>
		/// <param name="iMessage"></param>
		public static void ShowErrorMessage (string iMessage)
		{
			if (_useExceptions)
			{
				throw new VSDErrorException(iMessage);
			}
			else
			{
				MessageBox.Show(iMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// raise an exception with the specified message catalog and indentifier or display the message
		/// as an error in an OK simple mode
		/// </summary>
		/// <param name="iCatalog"></param>
		/// <param name="iMessage"></param>
		/// <param name="iArguments"></param>
		public static void ShowNLSErrorMessage (string iCatalog, string iMessage, params object[] iArguments)
		{
			string message = VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments);

			ShowErrorMessage(message);
		}
	}
}
