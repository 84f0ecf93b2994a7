/// <summary>
/// The outcome of an operation: a value, or the error text when it failed.
/// </summary>
public class Result<T>
{
	public string Error;
	public T Value;

	public Result()
	{
	}

	public Result(string error)
	{
		this.Error = error;
	}

	public Result(T value)
	{
		this.Value = value;
	}

	public bool Succeed
	{
		get { return this.Error == null; }
	}

	public bool Failed
	{
		get { return !this.Succeed; }
	}
}
