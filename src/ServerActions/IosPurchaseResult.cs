namespace ServerActions
{
	/// <summary>
	/// The server's answer to a registered purchase and the gold it was for.
	/// </summary>
	public struct IosPurchaseResult
	{
		public bool result;

		public int gold;
	}
}
