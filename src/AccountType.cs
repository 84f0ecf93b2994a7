// ReSharper disable InconsistentNaming
/// <summary>
/// Типы привязки аккаунтов
/// </summary>
/// <remarks>
/// При добавлении нового типа, необходимо добавить его в хранимую процедуру IsFriendAccountType.
/// </remarks>
public enum AccountType
{
	ANONYMOUS = 0,
	REGISTERED = 1,
	SINA_WEIBO = 2,
	QQ = 3,
	QQ_WEIBO = 4,
	ND91 = 5,
	/// <summary>
	/// TYPE1 is 11 and each following member adds 1, so TYPE10 is 20; values 6 to 10 are not
	/// assigned.
	/// </summary>
	TYPE1 = 11,
	TYPE2,
	TYPE3,
	TYPE4,
	TYPE5,
	TYPE6,
	TYPE7,
	TYPE8,
	TYPE9,
	TYPE10,
}
