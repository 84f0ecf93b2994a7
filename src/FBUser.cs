/*
 * Holds a Facebook user's id, names and picture URL, filled from a decoded profile Hashtable or
 * directly from values. GetTexture loads a cached PNG from persistentDataPath when one exists;
 * otherwise it downloads the picture and asks FBUtil to cache it. Either way the result goes to
 * UserTextureCallback. StartDownloading fetches the profile by id and re-initialises this user
 * before raising UserUpdatedCallback.
 */
using System;
using System.Collections;
using System.IO;
using DataModel.DataSpace;
using UnityEngine;
using Unibill.Impl;

public class FBUser
{
	public string ID { get; private set; }

	/// <summary>
	/// Keeps the localized player name until a first_name field or a constructor replaces it.
	/// </summary>
	string name = Localization.Localize("playerName");

	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	string last_name = string.Empty;

	public string Last_name
	{
		get { return last_name; }
		set { last_name = value; }
	}

	public string TextureURL { get; private set; }

	/// <summary>
	/// Cache file name per user, e.g. id 123 gives fb_texture_123.png; the id-only constructor
	/// leaves it null.
	/// </summary>
	readonly string saveTexture;

	public FBUser(Hashtable data)
	{
		Initialize(data);
		saveTexture = string.Format("fb_texture_{0}.png", ID);
	}

	public FBUser(string id, string name, string url)
	{
		ID = id;
		Name = name;
		TextureURL = url;

		saveTexture = string.Format("fb_texture_{0}.png", ID);
	}

	public FBUser(string id)
	{
		ID = id;
	}

	public event Action<FBUser> UserUpdatedCallback;

	public event Action<Texture2D> UserTextureCallback;

	public void GetTexture()
	{
		// A missing URL or a .gif picture sends null to listeners instead of downloading.
		if (TextureURL == null || Path.GetExtension(TextureURL) == ".gif")
		{
			InvokeTextureCallback(null);
			return;
		}

		string texturePath = Path.Combine(Application.persistentDataPath, saveTexture);
		if (File.Exists(texturePath))
		{
			// load stored texture
			FacebookController.Instance.Download("file://" + texturePath, InvokeTextureCallback);
		}
		else
		{
			FBUtil.GetTexture(TextureURL, OnTextureDownloaded);
		}
	}

	void OnTextureDownloaded(Texture2D texture)
	{
		if (texture != null)
		{
			FBUtil.AddTexture(TextureURL, texture, saveTexture);
		}

		InvokeTextureCallback(texture);
	}

	void InvokeTextureCallback(Texture2D texture)
	{
		if (UserTextureCallback != null)
		{
			UserTextureCallback(texture);
		}
	}

	public void StartDownloading()
	{
		FBUtil.GetUserById(ID, GetData);
	}

	public void GetData(FBResult result)
	{
		if (result.Error != null)
		{
			return;
		}

		var hash = MiniJSON.jsonDecode(result.Text) as Hashtable;
		Initialize(hash);

		Debug.Log(ID + " " + TextureURL);
		if (UserUpdatedCallback != null)
		{
			UserUpdatedCallback(this);
		}
	}

	void Initialize(Hashtable data)
	{
		object value;
		// id is cast to string, while uid can be any type and is converted with ToString; if
		// neither key exists, ID keeps its earlier value.
		if (data.TryGetValue("id", out value))
		{
			ID = (string)value;
		}
		else
		{
			if (data.TryGetValue("uid", out value))
			{
				ID = value.ToString();
			}
		}

		if (data.TryGetValue("first_name", out value))
		{
			Name = (string)value;
		}

		if (data.TryGetValue("last_name", out value))
		{
			Last_name = (string)value;
		}

		// pic_square wins over the nested picture.data.url form.
		if (data.TryGetValue("pic_square", out value))
		{
			TextureURL = (string)value;
		}
		else
		{
			if (data.TryGetValue("picture", out value))
			{
				data = (Hashtable)value;
				if (data.TryGetValue("data", out value))
				{
					data = (Hashtable)value;
					if (data.TryGetValue("url", out value))
					{
						TextureURL = (string)value;
					}
				}
			}
		}
	}
}
