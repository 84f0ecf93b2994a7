/*
 * Window module that writes the window's title into its header label. It falls back to fixed text
 * when the title is null or empty.
 */
using UnityEngine;

public class ModuleHeader : WindowModule {

    public UILabel header;

    public override string GetName() {

        return "Header";

    }

    public override void OnInit() {

        var text = this.GetWindow().GetTitle();
        if (string.IsNullOrEmpty(text) == true) text = "Window has no title";
        this.header.text = text;

    }

}
