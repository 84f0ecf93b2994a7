/*
 * Window event component whose init, hide-end and close callbacks have empty bodies.
 */
using UnityEngine;

public class BuyMission : WindowEvent {

    public override void OnInit() {
    }
    public override void OnHideEnd(Window window) {

    }

    public void Close(TBTap a) {
    }
}
