/*
 * Plain data holder for one cross-promotion offer, pairing a texture with its text and number
 * fields; ToString joins every field except the texture with spaces, over two lines.
 */
using UnityEngine;

public class MoreGamesOffer
{
    public Texture2D texture;

    public string id;
    public string title;
    public string mode;
    public int condition;
    public int conditional_value;
    public int prize;
    public string description;
    public string link2Market;
    public string link2Advert;

    public override string ToString()
    {
        return id + " " + title + " " + mode + " " + condition + " " + conditional_value + "\n"
            + prize + " " + description + " " + link2Advert + " " + link2Market;
    }
}
