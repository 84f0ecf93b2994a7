/*
 * Holds a sibling UIImageButton pressed from a TBPress touch until that same finger lifts, raising
 * OnPress and OnRelease at each edge.
 */
using UnityEngine;
using System;

public class TBButton : MonoBehaviour {
    private TBPress press;
    private UIImageButton button;
    public Action<TBButton> OnPress = (_)=>{};
    public Action<TBButton> OnRelease = (_)=>{};

    private bool touched;
    private int index;
    private void Awake(){
        this.press = GetComponent<TBPress>();
        this.button = GetComponent<UIImageButton>();
    }
    public void OnEnable(){
        this.press.OnPress += this.OnTBPress;
        FingerGestures.OnFingerUp += this.OnFingerUp;
    }
    public void OnDisable(){
        this.press.OnPress -= this.OnTBPress;
        FingerGestures.OnFingerUp -= this.OnFingerUp;
    }
    private void OnTBPress( TBComponent evt ){
        // Presses while already held are ignored, so a second finger cannot take over the hold.
        if(this.touched){
            return;
        }
        this.touched = true;
        this.button.OnPress(true);
        if(evt == null){
            // With no event, only a finger-up reporting index -10 can release.
            this.index = -10;
        }else{
            this.index = evt.FingerIndex;
        }
        this.OnPress(this);
    }
    private void OnFingerUp( int index, Vector2 position, float delta ){
        // Lifts by other fingers leave the hold in place.
        if(this.index != index){
            return;
        }
        if(!this.touched){
            return;
        }
        this.touched = false;
        this.button.OnPress(false);
        this.OnRelease(this);
    }
}
