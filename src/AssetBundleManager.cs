using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour
{
    private bool isDownloading;
    private readonly Queue<AssetInfo> downloadQueue = new Queue<AssetInfo>();

    private readonly Dictionary<string, AssetBundle> bundleSet = new Dictionary<string, AssetBundle>();

    public static AssetBundleManager Instance { get; private set; }

    public void AddToDownload(AssetInfo info)
    {
        downloadQueue.Enqueue(info);
        DownloadNext();
    }

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    private void Update()
    {
        DownloadNext();
    }

    private void DownloadNext()
    {
        if (isDownloading || downloadQueue.Count == 0)
            return;
        isDownloading = true;
        AssetInfo asset = downloadQueue.Dequeue();
        Download(asset);
    }

    private void Download(AssetInfo asset)
    {
        string key = asset.folder + "/" + asset.assetName;
        UnityEngine.Object loadedAsset = Resources.Load(key);
        if (loadedAsset != null)
        {
            asset.SetLoadedObject(loadedAsset);
            CompleteDownloading();
            return;
        }

        if (bundleSet.ContainsKey(asset.url))
        {
            LoadBundle(bundleSet[asset.url], asset);
            return;
        }
        

        StartCoroutine(DownloadAssetBundle(asset));
    }

    private void CompleteDownloading()
    {
        isDownloading = false;
    }

    private void LoadBundle(AssetBundle bundle, AssetInfo asset)
    {
        if (bundle != null)
        {
            UnityEngine.Object loadedAsset = bundle.Load(asset.assetName);
            asset.SetLoadedObject(loadedAsset);
        }
        CompleteDownloading();
    }

    private IEnumerator DownloadAssetBundle(AssetInfo asset)
    {
        AssetBundle bundle = null;

        while (bundle == null)
        {
            var www = WWW.LoadFromCacheOrDownload(asset.url, asset.version);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("www error: " + www.error);
                break;
            }

            bundle = www.assetBundle;
        }

        if (bundle != null && !bundleSet.ContainsKey(asset.url))
        {
            bundleSet.Add(asset.url, bundle);
        }

        LoadBundle(bundle, asset);
    }
}

public class AssetInfo
{
    public readonly string url;
    public readonly string folder;
    public readonly string assetName;
    public readonly int version;

    public UnityEngine.Object loadedAsset;

    public enum KeepType
    {
        untracked
    }

    public AssetInfo(string folder, string assetName, KeepType keepType) : this(folder, assetName)
    {
    }

    public AssetInfo(string folder, string assetName, int version = 1)
    {
        folder = folder.TrimEnd('/');
        this.folder = folder;
        this.assetName = assetName;
        this.version = version;

#if UNITY_ANDROID
        string platformName = "android_";
#elif UNITY_IOS
        string platformName = "ios_";
#else
        string platformName = string.Empty;
#endif
        url = "ftp://assets-fileserver.example/vynils/" + platformName + folder + ".unity3d";
    }

    public event Action<UnityEngine.Object> DownloadCallback;

    public void SetLoadedObject(UnityEngine.Object obj)
    {
        loadedAsset = obj;
        InvokeDownloadCallback(obj);
    }

    public virtual void InvokeDownloadCallback(UnityEngine.Object obj)
    {
        Action<UnityEngine.Object> handler = DownloadCallback;
        if (handler != null) handler(obj);
    }
}
