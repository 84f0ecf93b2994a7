/*
 * Window module that hides its window when the background is tapped while the module is active.
 * The handler is detached first, so later taps are ignored.
 */
using UnityEngine;

public class ModuleClose : WindowModule {

    public TBTap backgroundTap;

    public override string GetName() {

        return "BackgroundClose";

    }

    public override void OnInit() {

        this.backgroundTap.OnTap += OnBackgroundTap;

    }

    void OnBackgroundTap(TBComponent evt) {

        if (this.IsActive() == false) return;

        this.backgroundTap.OnTap -= OnBackgroundTap;

        this.GetWindow().Hide();

    }

}
