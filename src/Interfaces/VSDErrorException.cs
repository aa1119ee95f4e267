using System;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
	/// <summary>
	/// custom exception
	/// </summary>
	public class VSDErrorException : Exception
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="iMessage"></param>
		public VSDErrorException(string iMessage) : base(iMessage)
		{
		}
		
		/// <summary>
		/// constructor with NLS support
		/// </summary>
		/// <param name="iCatalog"></param>
		/// <param name="iMessage"></param>
		/// <param name="iArguments"></param>
		public VSDErrorException(string iCatalog, string iMessage, params object[] iArguments) : base (VSDGlobalResourceHandler.GetMessage(iCatalog, iMessage, iArguments))
		{
		}
	}
}
