/*
 * Hides the owning window when CloseButton is tapped. The tap handler is attached in OnInit and
 * detached once hiding ends.
 */
using UnityEngine;

public class CloseWindow : WindowEvent {

    public TBTap CloseButton;

    public override void OnInit() {

        this.CloseButton.OnTap += this.Close;

    }

    public override void OnHideEnd(Window window) {

        this.CloseButton.OnTap -= this.Close;

    }

    public void Close(TBTap a) {

        this.GetWindow().Hide();

    }
}
