/// <summary>
/// Receives a Result&lt;T&gt; wrapping the outcome of a call.
/// </summary>
public delegate void Callback<T>(Result<T> result);

/// <summary>
/// Интерфейс, реализуя который можно передать произвольные данные в Callback функцию.
/// </summary>
public interface ICallbackArgument
{
	/// <summary>
	/// Получить параметры события.
	/// </summary>
	/// <returns>Параметры события.</returns>
	object GetData();
}
