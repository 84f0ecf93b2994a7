using System;

/// <summary>
/// Интерфейс, реализуя который можно получить доступ к списку обратных вызовов изнутри класса.
/// </summary>
public interface ICallbackControllerItem
{
	/// <summary>
	/// Получить доступ к обратному вызову по его идентификатору.
	/// </summary>
	/// <param name="key">Идентификатор обратного вызова.</param>
	Action<ICallbackArgument> GetCallback(int key);

	/// <summary>
	/// Получить доступ к последнему обратному вызову по категории вызова.
	/// </summary>
	/// <param name="key">Категория вызова.</param>
	Action<ICallbackArgument> GetLastCallback(string key);

	/// <summary>
	/// Добавить обратных вызов.
	/// </summary>
	/// <param name="callback">Обратных вызов.</param>
	/// <param name="key">Категория вызова.</param>
	/// <param name="onError">Обратных вызов в случае ошибки сервера.</param>
	/// <returns>Идентификатор обратного вызова.</returns>
	int AddCallback(Action<ICallbackArgument> callback, string key, Action onError);

	/// <summary>
	/// Получить обратных вызов в случае ошибки сервера.
	/// </summary>
	/// <param name="key">Идентификатор обратного вызова.</param>
	/// <returns></returns>
	Action GetErrorCallback(int key);
}
