/*
 * Refreshes a cached "more games" file through coroutines, starting only on the start screen.
 * GetMoreGames reads the stored version string from PlayerPrefs. It then downloads the current
 * version string, which overwrites that PlayerPrefs entry. The file is downloaded into
 * persistentDataPath only when the old and new strings differ. A network error ends the running
 * coroutine without writing anything.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class DownloadMoreGamesFile : MonoBehaviour
{
    private string ver;
    public string url = "http://more-games.example/86.bin";
    public string file_name = "moregames.bin";
    
    IEnumerator GetMoreGamesVersion()
    {
        var www = new WWW("http://more-games.example/version.bin");
        yield return www;
        if (www.error != null)
        {
            yield break;
        }

        PlayerPrefs.SetString("MoreGamesVersion", System.Text.Encoding.UTF8.GetString(www.bytes));
    }

    IEnumerator GetMoreGamesFile(string fileName, string fileUrl)
    {
        var f =  Application.persistentDataPath + "//moregames.bin";

        var www = new WWW("http://more-games.example/86.bin");
         
        yield return www;
        if (www.error != null) { yield break; }

        // FileMode.Create replaces any earlier cached file completely.
        using (FileStream fs = new FileStream(f, FileMode.Create))
        using (BinaryWriter writer = new BinaryWriter(fs))
        {
            writer.Write(www.bytes);
            writer.Close();
        }
    }

    public IEnumerator GetMoreGames()
    {
        string oldVersoin = string.Empty;
        string newVersion = string.Empty;

        if (PlayerPrefs.HasKey("MoreGamesVersion"))
        {
            oldVersoin = PlayerPrefs.GetString("MoreGamesVersion");
        }

        // A missing cached file clears the old version, so unless the server version is also
        // empty, the comparison below triggers a fresh download.
        if(!File.Exists(Application.persistentDataPath + "//moregames.bin" ))
        {
            oldVersoin = string.Empty;
        }

        yield return StartCoroutine(GetMoreGamesVersion());

        if (PlayerPrefs.HasKey("MoreGamesVersion"))
        {
            newVersion = PlayerPrefs.GetString("MoreGamesVersion");
        }

        if (oldVersoin != newVersion)
        {
            yield return StartCoroutine(GetMoreGamesFile(Application.persistentDataPath + "//moregames.bin", "http://more-games.example/86.bin"));
        }
    }

    public void Start()
    {
        if(Application.loadedLevelName == "startScreen")
        {
            StartCoroutine(GetMoreGames());
        }
    }
}
