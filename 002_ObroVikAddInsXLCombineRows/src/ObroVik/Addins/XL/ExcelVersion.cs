namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Excel versions by their major version number.
	/// </summary>
	public enum ExcelVersion
	{
		ecUnknown = 0,
		adxExcelVersion9 = 9,
		adxExcelVersion10 = 10,
		adxExcelVersion11 = 11,
		adxExcelVersion12 = 12,
		adxExcelVersion14 = 14
	}
}
