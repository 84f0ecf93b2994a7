/*
 * String helpers: reading a text resource's contents, combining paths, reversing strings and
 * string builders, and formatting integers into space-separated groups of three digits.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Utils
{
    public static class TextAssetExtension
    {
        /// <summary>
        /// Copies the text, then unloads the asset; a missing resource gives null and the text
        /// access throws.
        /// </summary>
        public static string GetText(this String path)
        {
            var asset = (TextAsset) Resources.Load(path, typeof (TextAsset));
            string result = asset.text;
            Resources.UnloadAsset(asset);
            return result;
        }
        
        public static String AssetPath(this String filename, String dir)
        {
            return Path.Combine(dir, filename);
        }

        /// <summary>
        /// Within each statement, text still refers to the value from before that statement. For
        /// "abc", the first statement gives "bca" and the second gives "cba".
        /// </summary>
        public static String Reverse(this String text)
        {
            if (text.Length <= 1) { return text; }
            Int32 halfLenght = text.Length / 2;
            for (int i = 0; i < halfLenght; ++i)
            {
                text = text
                    .Insert(text.Length - i, text.Substring(i, 1)).Remove(i, 1);

                text = text
                    .Insert(i, text.Substring(text.Length - (i + 2), 1)).Remove(text.Length - (i + 1), 1);
            }
            return text;
        }

        /// <summary>
        /// Swaps mirrored characters in place, so "abcd" becomes "dcba"; the middle character of an
        /// odd length stays where it is.
        /// </summary>
        public static void Reverse(this StringBuilder text)
        {
            if (text.Length <= 1) { return; }
            Int32 halfLenght = text.Length / 2;
            for (int i = 0; i < halfLenght; ++i)
            {
                Int32 index = text.Length - (i + 1);
                Char temp = text[i];
                Char tempEnd = text[index];
                text[i] = tempEnd;
                text[index] = temp;
            }
        }

        public static String PrettifyNumber(this String text)
        {
            StringBuilder builder = new StringBuilder();
            Int32 count = 0;
            for (int i = text.Length - 1; i >= 0; --i)
            {
                builder.Append(text[i]);
                count = (count + 1) / 3;
                if (count == 0)
                {
                    builder.Append(' ');
                }
            }
            builder.Reverse();
            return text;
        }

        /// <summary>
        /// Appends digits lowest first with a space after every third one when more remain, then
        /// reverses, so 1234567 gives "1 234 567". Negative numbers skip the loop and produce an
        /// empty string.
        /// </summary>
        public static string ToNumericString(this Int32 number)    // without text symbols
        {
            var sb = new System.Text.StringBuilder();
            int i = 0;
            if (number == 0) { sb.Append(number); }
            while (number > 0)
            {
                sb.Append(number % 10);
                number = number / 10;
                if (++i == 3 && number > 0)
                {
                    sb.Append(' ');
                    i = 0;
                }
            }
            sb.Reverse();
            return sb.ToString();
        }
    }
}
