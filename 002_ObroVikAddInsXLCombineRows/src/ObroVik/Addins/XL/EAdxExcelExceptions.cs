using System;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// An error of an add-in's run.
	/// </summary>
	public class EAdxExcelAddinException : Exception
	{
		public EAdxExcelAddinException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// A refusal that is shown to the user as a warning.
	/// </summary>
	public class EAdxExcelAddinWarning : EAdxExcelAddinException
	{
		public EAdxExcelAddinWarning(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// The run was stopped on purpose; nothing is shown.
	/// </summary>
	public class EAdxExcelAddinAbortException : EAdxExcelAddinException
	{
		public EAdxExcelAddinAbortException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// An error of the Excel utilities; ErrorCode 3 means that the range is not valid.
	/// </summary>
	public class EAdxExcelUtilsException : EAdxExcelAddinException
	{
		public const int InvalidRange = 3;

		public EAdxExcelUtilsException(string message, int errorCode)
			: base(message)
		{
			ErrorCode = errorCode;
		}

		public int ErrorCode { get; private set; }
	}
}
