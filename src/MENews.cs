/*
 * Shows a scrollable list of news once the shared news array holds entries, and rebuilds that list
 * whenever the data owner raises its newsChanged flag. Update polls each frame: the first time the
 * array is non-empty it shows the root container and calls Init. Init destroys the previous rows
 * and creates one MENewsUIItem per entry, each anchored under the one before. Static helpers build
 * a NewsItem from a JSON record and save or load raw news text in a cached string.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;


public class MENews : MonoBehaviourExt {
	[System.Serializable]
	public class NewsItem {
		public string header;
		public string text;
		public string date;
		public string link;
	    public string button;

		public NewsItem(CustomDataTypes.JSON json) {
			header = json.ToString("header");
			text = json.ToString("text");
			date = json.ToString("date");
			link = json.ToString("link");
            button = json.ToString("button");
		}

	    public NewsItem(string header, string text, string date, string link, string button)
	    {
	        this.header = header;
	        this.text = text;
	        this.date = date;
	        this.link = link;
	        this.button = button;
	    }

	}

    private NewsItem[] items;

    public GameObject rootContainer;
    public WUIDraggablePanel dragPanel;
	public Transform container;
	public MENewsUIItem source;

    public UIPanel panelContainer;

	private List<GameObject> uiItems = new List<GameObject>();

    bool isInited = false;

	public void Start(){
        // The root stays hidden until Update finds at least one news entry.
        rootContainer.SetActive(false);
	}

    void OnLocalize(Localization loc)
    {
        // Each time localization is applied, a news check is requested from the server.
        ServerActions.ServerActions.NewsCheck(string.Empty);
    }

	public void Update(){
        if(!isInited)
        {
            items = DataOwnerSample.Instance.news;
            if(items != null && items.Length > 0)
            {
                rootContainer.SetActive(true);
                Init();
                isInited = true;
                // The flag is cleared after building, so a change signalled before the first build
                // causes no second rebuild.
                DataOwnerSample.Instance.newsChanged = false;
            }    
        }
        else
        {
            if (DataOwnerSample.Instance.newsChanged)
            {
                // With isInited cleared, the next frame re-reads the array and calls Init again.
                isInited = false;
            }
        }
	}

	public void Init(){
		// Old rows are destroyed first, so that repeated Init calls do not stack copies.
		foreach(GameObject o in uiItems){
			Destroy(o);
		}
		uiItems.Clear();
		MENewsUIItem prevItem = null;
		int i = 0;
		foreach(NewsItem item in items){
			MENewsUIItem ni = Instantiate(source);
			// Names are zero-padded to five digits, for example Item00001 and Item00002, so they
			// sort in creation order.
			ni.gameObject.name = "Item" + (++i).ToString("00000");
			ni.SetParent(container);
			// Passing the previous row lets each row anchor itself below it.
			ni.Init(item, prevItem, dragPanel, panelContainer);
			uiItems.Add(ni.gameObject);
			prevItem = ni;
		}
        dragPanel.SetValue(Vector2.zero, false);
        dragPanel.UpdateContent();
        // i ends as the row count, so with 3 rows the coroutine waits 4 frames, then 2 seconds,
        // then measures the content again after the anchored rows have repositioned.
        StartCoroutine(UpdateContent(i + 1));
	}

    IEnumerator UpdateContent(int count)
    {
        for(int i = 0; i<count; i++)
        {
            // Yielding a plain value waits one frame.
            yield return false;
        }
        yield return new WaitForSeconds(2f);
        dragPanel.UpdateContent();
    }

	public static MENews.NewsItem ParseData(CustomDataTypes.JSON json){
		return new MENews.NewsItem(json);
	}

	public static void SaveToCache(string content){
		// content must be non-null, and whitespace-only text is not saved; otherwise the trimmed
		// text replaces the cached value.
		if(!string.IsNullOrEmpty(content.Trim())){
			CheatToolkit.SetString("MENews.cache", content.Trim());
		}
	}

	public static string LoadFromCache(){
		// Returns an empty string when nothing has been cached.
		return CheatToolkit.GetString("MENews.cache", string.Empty);
	}
}
