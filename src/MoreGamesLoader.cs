/*
 * Reads cached cross-promotion offers from a binary file in the persistent data folder and shows
 * them. MoreGamesLoader.GetOffers parses the file into MoreGamesOffer objects, and
 * MoreGamesLoader.ShowWindow lists them all in a scrollable grid. MoreGamesBannerLoader shows one
 * random "popup" offer, or falls back to the quit popup. MoreGamesButtonClicker runs the
 * downloader when the file is missing, then toggles its target. A file that fails to parse is
 * deleted, so the next existence check treats it as missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class MoreGamesBoard {
    public string appId;
    public string name;
    public int priority;
    public string packageName;
}

public class MoreGamesBannerLoader : MonoBehaviour {
    public MoreGamesView View;

    public GameObject quitPopup;

    public void Start() {

    }

    public void OnDisable() {

    }

    public void OnEnable() {
        // GetOffers rereads the file on each call, so the banner reflects the file as it is at
        // enable time.
        List<MoreGamesOffer> offers = MoreGamesLoader.GetOffers();
        List<MoreGamesOffer> popUps = new List<MoreGamesOffer>();

        popUps.Clear();
        if (offers.Count > 0) {
            foreach (MoreGamesOffer item in offers) {
                // Only offers whose mode text is exactly "popup" qualify.
                if (item.mode == "popup")
                    popUps.Add(item);
            }
            if (popUps.Count > 0) {
                if (popUps.Count == 1) {
                    View.Init(popUps[0]);
                } else {
                    // Integer Random.Range excludes the upper bound: with 3 popups the index is 0,
                    // 1 or 2.
                    int index = UnityEngine.Random.Range(0, popUps.Count);
                    View.Init(popUps[index]);
                }
                return;
            }
        }
        // Reached when there is no file, no offer or no popup offer. The banner hides itself and
        // shows the quit popup instead.
        gameObject.SetActive(false);
        quitPopup.gameObject.SetActive(true);
    }
}


public class MoreGamesButtonClicker : MonoBehaviour {

    public GameObject target;
    public DownloadMoreGamesFile downloader;
    public bool state = true;

    /// <summary>
    /// Meant to run as a coroutine: with the cache file missing and a downloader set, it waits for
    /// the download before setting target to state.
    /// </summary>
    public IEnumerator OnClick() {
        if (!File.Exists(Application.persistentDataPath + "//moregames.bin")) {
            if (downloader != null) {
                yield return StartCoroutine(downloader.GetMoreGames());
            }
        }
        if (target != null) {
            NGUITools.SetActive(target, state);
        }
    }
}

    public class MoreGamesLoader : MonoBehaviour
    {
        public GameObject prefab;
        public UIDraggablePanel draggablePanel;
        public UIGrid grid;
        public GameObject noLabel;

        private void OnDisable()
        {
            ApplicationUtils.RemoveChildren(grid.gameObject);
        }

        /// <summary>
        /// Empties the grid, then adds one prefab instance per offer and initialises its
        /// MoreGamesView; with no offers it activates noLabel instead.
        /// </summary>
        public void ShowWindow()
        {
            OnDisable();
            ApplicationUtils.RemoveChildren(grid.gameObject);
            var offers = GetOffers();
            if (offers.Count == 0) {
                noLabel.SetActive(true);
            } else {
                foreach (var offer in offers) {
                    var go = NGUITools.AddChild(grid.gameObject, prefab);

                    var view = go.GetComponent<MoreGamesView>();
                    view.Init(offer);
                }
            }
            // The grid is repositioned even when empty; the scroll position is reset only when
            // there are items.
            grid.Reposition();
            if (offers.Count > 0)
                draggablePanel.ResetPosition();
        }

        /// <summary>
        /// A missing file yields an empty list; otherwise the whole file is parsed on every call.
        /// </summary>
        public static List<MoreGamesOffer> GetOffers() {
            var filePath = Application.persistentDataPath + "//moregames.bin";
            if (File.Exists(filePath))
                using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate)) {
                    using (BinaryReader reader = new BinaryReader(fileStream)) {
                        return LoadOffers(reader, filePath);
                    }
                } else
                return new List<MoreGamesOffer>();
        }

        private static List<MoreGamesOffer> LoadOffers(BinaryReader reader, string filePath) {
            var result = new List<MoreGamesOffer>();
            try {
                // Layout is an int record count, then per record an int field count followed by
                // that many fields, each an int byte length and then that many bytes.
                var length = ApplicationUtils.ReadJavaInt(reader);
                for (int i = 0; i < length; i++) {
                    var obj = new MoreGamesOffer();

                    var length1 = ApplicationUtils.ReadJavaInt(reader);
                    string[] value = new string[length1];
                    for (int j = 0; j < length1; j++) {
                        var length2 = ApplicationUtils.ReadJavaInt(reader);
                        var value1 = reader.ReadBytes(length2);
                        // Field 4 holds image bytes that LoadImage decodes into the texture,
                        // replacing the 4x4 placeholder size. Every other field is UTF-8 text, and
                        // value[4] stays null.
                        if (j == 4) {
                            obj.texture = new Texture2D(4, 4);
                            obj.texture.LoadImage(value1);
                        } else {
                            value[j] = Encoding.UTF8.GetString(value1);
                        }
                    }
                    // Fields are mapped by position from 0 to 9. A record with fewer than ten
                    // fields throws on indexing and ends parsing through the catch.
                    obj.id = value[0];
                    obj.title = value[1];
                    obj.mode = value[2];
                    // Fields 7, 8 and 9 are parsed only when non-empty, so an empty one leaves its
                    // member at the default; non-numeric text throws.
                    if (value[8].Length > 0)
                        obj.condition = int.Parse(value[8]);
                    if (value[9].Length > 0)
                        obj.conditional_value = int.Parse(value[9]);
                    obj.description = value[3];
                    obj.link2Market = value[5];
                    obj.link2Advert = value[6];
                    if (value[7].Length > 0)
                        obj.prize = int.Parse(value[7]);
                    result.Add(obj);
                }
            } catch (Exception e) {
                Debug.Log("problem reading:" + e);
                if (filePath != String.Empty)
                    File.Delete(filePath);
            }
            return result;
        }
    }
