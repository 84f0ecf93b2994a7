namespace ServerActions
{
	/// <summary>
	/// Hands an IosPurchaseResult to a purchase callback.
	/// </summary>
	public class IosPurchasedArgument : ICallbackArgument
	{
		private IosPurchaseResult purchaseResult;

		public IosPurchasedArgument(IosPurchaseResult purchaseResult)
		{
			this.purchaseResult = purchaseResult;
		}

		public object GetData()
		{
			return this.purchaseResult;
		}
	}
}
