/*
 * Looks up a Facebook profile by id, follows its picture.data fields and downloads the picture
 * into the assigned UITexture. Any error, missing field or silhouette placeholder leaves the
 * current texture as it was.
 */
using UnityEngine;

public class FBTexture : MonoBehaviour
{
	public UITexture texture;
	public Texture2D defaultTexture;

	FBUser user;

	public void DownloadTexture(string id)
	{
		ApplyTexture(id);
	}

	void ApplyTexture(string facebookId)
	{
		FBUtil.GetUserById(facebookId, (res) =>
		{
			if (!string.IsNullOrEmpty(res.Error))
			{
				return;
			}

			var result = res.Text;

			var fields = new CustomDataTypes.JSON();

			fields.serialized = result;
			if (fields == null)
			{
				return;
			}

			var data = fields.ToJSON("picture");
			if (data == null)
			{
				return;
			}

			var urlInfo = data.ToJSON("data");
			if (urlInfo == null)
			{
				return;
			}

			var isSilhouette = urlInfo.ToBoolean("is_silhouette");
			// No need for silhouette.
			if (isSilhouette)
			{
				return;
			}

			var url = urlInfo.ToString("url");

			FBUtil.GetTexture(url, texture => 
			{
				// The null check covers a texture destroyed before the download returns; assigning
				// the texture already shown is skipped.
				if (this.texture != null && this.texture.mainTexture != texture)
				{
					this.texture.mainTexture = texture;
				}
			});
		});
	}
}
