/*
 * Shows an FBUser's name and picture in a label, an input field and a texture. Initialize moves
 * the texture subscription to the new user. For null or FBUtil.NoUser it shows the placeholder
 * name with defaultTexture, and it highlights the controller's own user. When an input field is
 * present, the account user name is shown instead of the Facebook name, and OnSaveUsername writes
 * edits back to the account.
 */
using UnityEngine;

public class FBUserView : MonoBehaviour
{
    [SerializeField]
    public UILabel nameLabel;

    [SerializeField]
    UIInput inputLabel;

    public UITexture texture;
    [SerializeField]
    Texture2D defaultTexture;

    [SerializeField]
    GameObject highlight;

    FBUser user;

    public void Initialize(FBUser user)
    {
        Unsubscribe(this.user);
        this.user = user;

        if (user == null || user == FBUtil.NoUser)
        {
            Set(FBUtil.NoUser.Name, defaultTexture);
            return;
        }

        if (highlight != null)
        {
            if (user == FacebookController.Instance.User)
            {
                highlight.SetActive(true);
            }
            else
            {
                highlight.SetActive(false);
            }
        }

        user.UserTextureCallback += OnDownloaded;
        user.GetTexture();

        if (inputLabel != null)
        {
            Set(DataOwnerSample.DataModel.Account.userName);
        }
        else
        {
            Set(user.Name);
        }
    }

    public void Start()
    {
        // Shows the account name when the view is editable or Initialize has not yet set a user.
        if (inputLabel != null || user == null)
        {
            Set(DataOwnerSample.DataModel.Account.userName);
        }
    }

    public void OnSaveUsername(string text)
    {
        // An empty entry falls back to the current account name, so the name can never be cleared.
        if (string.IsNullOrEmpty(text))
        {
            text = DataOwnerSample.DataModel.Account.userName;
        }

        DataOwnerSample.DataModel.Account.userName = text;
        Set(text);

		MEStatistic.Settings.ChangeName();
    }

    void Unsubscribe(FBUser user)
    {
        if (user != null)
        {
            user.UserTextureCallback -= OnDownloaded;
        }

        // Assigning the parameter leaves the user field unchanged.
        user = null;
    }

    void OnDestroy()
    {
        Unsubscribe(user);
    }

    void Set(string text, Texture2D tex = null)
    {
        if (nameLabel != null)
        {
            nameLabel.text = text;
        }

        if (inputLabel != null)
        {
            inputLabel.text = text;
        }

        if (tex != null)
        {
            OnDownloaded(tex);
        }
    }

    void OnDownloaded(Texture2D tex)
    {
        // The handler unsubscribes itself on the first delivery, so each GetTexture call updates
        // the texture once; a null texture falls back to defaultTexture.
        Unsubscribe(user);
        if (texture != null && texture.mainTexture != tex)
        {
            if (tex != null)
            {
                texture.mainTexture = tex;
            }
            else if (defaultTexture != null)
            {
                texture.mainTexture = defaultTexture;
            }
        }
    }
}
