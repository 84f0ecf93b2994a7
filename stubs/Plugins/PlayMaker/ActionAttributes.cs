// Stand-in for PlayMaker's action attributes (ActionCategory, Tooltip, RequiredField,
// CheckForComponent): editor hints that only describe the action.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// This stub holds only two categories; PlayMaker's own enum has many more, such as Animation.
	/// </summary>
	public enum ActionCategory
	{
		Audio,
		GUIElement,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public readonly ActionCategory Category;

		public ActionCategoryAttribute(ActionCategory category)
		{
			Category = category;
		}
	}

	public sealed class TooltipAttribute : Attribute
	{
		public readonly string Text;

		public TooltipAttribute(string text)
		{
			Text = text;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public readonly Type Type;

		public CheckForComponentAttribute(Type type)
		{
			Type = type;
		}
	}
}
