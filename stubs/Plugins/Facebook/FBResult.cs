// Stand-in for the Facebook SDK's FBResult: the answer to a request, its text or its error.
public class FBResult
{
	public string Text { get; private set; }

	public string Error { get; private set; }

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}
