/*
 * Message box window that shows a caption, a body text and a close-button label.
 * WindowsExt.ShowMessageBox packs the three strings into a WindowsTexts and shows a Base window
 * with it. OnInit receives that object and copies each string to its label.
 */
using UnityEngine;
using System;

public class MessageBox : WindowEvent {

    public TBTap CloseButton;
    public UILabel CloseButtonText;


    public UILabel CaptionLabel;
    public UILabel TextLabel;

    MessageBox.WindowsTexts windowTexts;

    public class WindowsTexts
    {
        public string Caption;
        public string Text;
        public string CloseButtonText;
    }
    public override void OnInit(System.Object fromObject) {

        // fromObject must be a WindowsTexts, because the as cast gives null for any other object.
        windowTexts = fromObject as WindowsTexts;
        CaptionLabel.text = windowTexts.Caption;
        TextLabel.text = windowTexts.Text;
        CloseButtonText.text = windowTexts.CloseButtonText;

    }

    public override void OnHideEnd(Window window) {

    }

    public void Close(TBTap a) {

    }
}
public static class WindowsExt
{
    public static void ShowMessageBox(string caption,string text, string closeButtonText)
    {
        MessageBox.WindowsTexts windowsTexts = new MessageBox.WindowsTexts();
        windowsTexts.Caption = caption;
        windowsTexts.Text = text;
        windowsTexts.CloseButtonText = closeButtonText;
        Windows.Show(Windows.Type.Base, windowsTexts);
    }
}
