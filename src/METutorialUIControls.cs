/*
 * Singleton holding HUD objects that tutorial scripts show, hide or point arrows at. Awake stores
 * the latest instance. The nitro properties go through MEControlManager.touchPanel on each call,
 * so the touch panel and its linked nitro button must exist when they are read.
 */
using UnityEngine;

public class METutorialUIControls : MonoBehaviour
{
    public GameObject pauseButton;
    public GameObject pauseContinueButton;
    public GameObject sensitivityControl;
    public GameObject bonusLabel;
    public GameObject comboObject;
    public GameObject wheelIcon;
    public GameObject copOneStar;
    public GameObject copTwoStars;
    public GameObject copThreeStars;
    public GameObject copStarsRoot;
    public GameObject controlsContainer;
    public UILabel controlsText;
    public UILabel sensitivityText;

    public GameObject nitroButton
    {
        get
        {
            // Returns the parent of the linked nitro button, not the button itself.
            return MEControlManager.touchPanel.linkedNitroButton.transform.parent.gameObject;
        }
    }

    /// <summary>
    /// This exists only to return gameobject otherwise unreacheable for tutorial.
    /// </summary>
    public GameObject nitroButtonAnchor
    {
        get
        {
            return MEControlManager.touchPanel.linkedNitroButton.GetComponent<NitroButton>().fillSprite.gameObject;
        }
    }

    public static METutorialUIControls instance { get; private set; }

    void Awake()
    {
        instance = this;
    }
}
