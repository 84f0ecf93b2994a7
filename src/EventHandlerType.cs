/// <summary>
/// What a tap component does in a window; Windows answers a prompt by PromptYes and PromptNo.
/// </summary>
public enum EventHandlerType
{
	None,
	PromptYes,
	PromptNo
}
