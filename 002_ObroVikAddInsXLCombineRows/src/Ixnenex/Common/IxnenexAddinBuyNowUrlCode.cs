namespace Ixnenex.Common
{
	/// <summary>
	/// The add-ins whose licence check opens the purchase page.
	/// </summary>
	public enum IxnenexAddinBuyNowUrlCode
	{
		CombineRows
	}
}
