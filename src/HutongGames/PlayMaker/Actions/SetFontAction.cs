/*
 * Finishes the moment its state is entered, so the state machine does not wait on it; Reset,
 * OnUpdate and OnExit do nothing.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("Sets actual Atlas to atlas alias")]
    [ActionCategory(ActionCategory.GUIElement)]
    public class SetFontAction : FsmStateAction
    {
        public string FontAliasName;
        public string FontName;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
        }
    }
}
