// ReSharper disable InconsistentNaming
///<summary>
/// Ответ пользователя для popup
/// </summary>
public enum Answer
{
	/// <summary>
	/// Без разницы, нажали ли кнопку "Да" или "Нет"
	/// </summary>
	Undefined = 0,
	/// <summary>
	/// Нажали кнопку "Да"
	/// </summary>
	Yes = 1,
	/// <summary>
	/// Нажали кнопку "Нет"
	/// </summary>
	No = 2
}
