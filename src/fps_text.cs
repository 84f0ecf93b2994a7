using UnityEngine;


/// <summary>
/// Show fps on screen
/// </summary>
public class fps_text : MonoBehaviour
{
    public GUIText gText;

    /// <summary>
    /// Return GUIText from gameObjekt. Gives erorr exception
    /// </summary>
    void Start()
    {
        if (gText == null)
        {
            // Falls back to a GUIText on the same object; if none is found, the exception stops
            // the script.
            gText = GetComponent<GUIText>();
        }
        if (gText == null)
            throw new System.Exception("Attach GUIText component");
    }

    /// <summary>
    /// Shows fps on screen
    /// </summary>
    void Update()
    {
        // The value is instant, taken from a single frame. Example: 0.016 s shows 62.
        gText.text = "fps: " + ((int)(1 / Time.deltaTime));
    }
}
