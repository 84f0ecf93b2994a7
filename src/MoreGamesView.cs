/*
 * Displays one more-games offer with its texture, title and description, and makes the get button
 * open the offer's market link through Application.OpenURL.
 */
using UnityEngine;

public class MoreGamesView : MonoBehaviour
{
    [SerializeField]
    private GameObject getButton;

    [SerializeField]
    private UITexture texture;

    [SerializeField]
    private UILabel captionLabel;

    [SerializeField]
    private UILabel descriptionLabel;

    public void Init(MoreGamesOffer offer)
    {
        texture.mainTexture = offer.texture;
        var pos = texture.gameObject.transform.localPosition;
        // Keeps x and y but forces the texture's local z to -1.
        texture.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -1.0f);
        captionLabel.text = offer.title;
        descriptionLabel.text = offer.description;

        // Adds a handler without removing earlier ones; the lambda captures this particular
        // offer's link.
        UIEventListener.Get(getButton).onClick += 
            (GameObject go) => 
            {
                Application.OpenURL(offer.link2Market);
            };
    }
}
