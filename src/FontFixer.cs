/*
 * On enable, asks the assigned dynamic font to render these Latin and Cyrillic letters,
 * punctuation and digits into its texture ahead of use; without a font it does nothing.
 */
using UnityEngine;

public class FontFixer : MonoBehaviour
{
    public Font font;

    private void OnEnable()
    {
        if (font == null)
            return;

        font.RequestCharactersInTexture("QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm,.?!()1234567890ЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮйцукенгшщзхъфывапролджэячсмитьбю");
    }
}
