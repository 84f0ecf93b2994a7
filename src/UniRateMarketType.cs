/// <summary>
/// Lists two app stores: Google Play and the Amazon Appstore.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore
}
