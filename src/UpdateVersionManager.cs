/*
 * Displays update or resource-error texts and disables the back button when a reason other than
 * None is given. A static reason set before this component starts is shown on Start. Instance lets
 * code call Show later. Any reason other than Update gets the resources-error texts.
 */
using UnityEngine;
// Show a GameObject when need to update client
public class UpdateVersionManager : MonoBehaviour 
{
    [SerializeField] private GameObject go;
    [SerializeField] private UILabel caption;
    [SerializeField] private UILabel label;
    public static Reason reason = Reason.None;

    // Singleton
    public static UpdateVersionManager Instance { get; private set; }
    void Awake() { Instance = this; }
    void OnDestroy() { Instance = null; }

    void Start() {
        Show(reason);
    }
    
    public void Show(Reason reason)
    {
        if (reason == Reason.None) return;

        WindowsStack.disableBackButton = true;
        
        caption.text = Localization.Localize(reason == Reason.Update ? "criticalUpdateCaption" : "resourcesErrorCaption");
        label.text = Localization.Localize(reason == Reason.Update ? "criticalUpdateLabel" : "resourcesErrorLabel");

		go.SetActive(true);
	}
}
