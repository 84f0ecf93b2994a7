// ReSharper disable InconsistentNaming
/// <summary>
/// Ошибки авторизации.
/// </summary>
public static class ErrorCodes
{
	/// <summary>
	/// Ошибки авторизации.
	/// </summary>
	public enum LoginError
	{
		/// <summary>
		/// Нет подключения к серверу.
		/// </summary>
		NoConnection,
		/// <summary>
		/// Пользователь не существует.
		/// </summary>
		NoUser,
		/// <summary>
		/// Пользователь с таким логином уже существует.
		/// </summary>
		UserExists,
		/// <summary>
		/// Неправильный e-mail.
		/// </summary>
		InvalidEmail,
		/// <summary>
		/// Требуется перерегистрация.
		/// </summary>
		Other
	}
}
