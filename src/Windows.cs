/*
 * Central registry and factory for windows. Show and ShowPrompt load a prefab by the type's index
 * into typesStrings and add it to a static list. Each new window gets the next camera depth and z
 * position, turns off UI events on the window beneath, and may register its camera for input
 * before Init and Show run. A window leaves the list when hiding starts. On destroy its depth step
 * is given back and the last remaining window gets UI events again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ME;
using System.Reflection;

[ExecuteInEditMode]
public class Windows : MonoBehaviourExt {

    /// <summary>
    /// Each value's integer is an index into typesStrings, the Resources path for that window, so
    /// the order of values must match that array.
    /// </summary>
    public enum Type {

        TopPanel,
        BottomPanel,
        Base,
        BuyMission,
        CompleteMission,
        GetFuel,
        GoldStore,
        NewLevel,
        NoGold,
        Quit
    }

    public WindowAnimation[] windowAnimations;
    public string[] typesStrings;
    public Tweener tweener;

    public static Windows instance;

    /// <summary>
    /// Depth rises by depthStep for each non-static window created and falls by the same amount on
    /// destroy, so the first window gets 20.5.
    /// </summary>
    float currentDepth = 20;
    float depthStep = 0.5f;

    /// <summary>
    /// Each window is placed 100 further along z, starting at 1100, and this value is not decreased
    /// here.
    /// </summary>
    float zPosition = 1000;
    float zPositionStep = 100;

    /// <summary>
    /// Live windows in creation order, and the last entry is treated as the top window.
    /// </summary>
    static System.Collections.Generic.List<Window> windows = new System.Collections.Generic.List<Window>();



    public void Awake() {

        // Only the first Windows instance registers. Animations are initialised only in play mode,
        // because the class also runs in the editor.
        if (instance != null)
            return;

        instance = this;

        if (Application.isPlaying) {

            foreach (WindowAnimation wA in windowAnimations) {
                if (wA.IsSupported()) wA.OnInit(transform);
            }

        }

    }

    public static WindowModule InitModule(Window window, WindowModule module, float depth) {

        var newModule = Instantiate<WindowModule>(module);
        newModule.SetParent(window.root);

        newModule.transform.localPosition = new Vector3(0f, 0f, depth);

        return newModule;

    }

    static float GetNextDepth() {
        instance.currentDepth += instance.depthStep;
        return instance.currentDepth;
    }

    static Vector3 GetNextPosition() {
        instance.zPosition += instance.zPositionStep;
        return new Vector3(0f, 0f, instance.zPosition);
    }

    public static int GetCountCreatedWithPostEffect() {

        // Counts windows that animate and have a supported post-effect animation. The break makes
        // each window count at most once.
        int count = 0;
        foreach (var window in windows) {
            if (window.settings.animate == false) continue;
            foreach (var wA in window.settings.windowAnimations) {
                if (wA.IsSupported() == false) continue;
                if (wA.IsPostEffect()) {
                    ++count;
                    break;
                }
            }
        }
        return count;

    }

    public static int GetCountCreated() {
        return windows.Count;
    }

    public static Window GetWindow(int index) {

        if (index < 0 || windows.Count <= index) return null;
        return windows[index];

    }

    public static Window GetWindowWithPostEffect(int index, Window exclude = null) {

        // Applies the same filter as GetCountCreatedWithPostEffect, skipping exclude. An
        // out-of-range index returns null.
        var windows_tmp = new System.Collections.Generic.List<Window>();
        foreach (var window in Windows.windows) {

            if (exclude != null && exclude == window) continue;

            if (window.settings.animate == false) continue;
            foreach (var wA in window.settings.windowAnimations) {
                if (wA.IsSupported() == false) continue;
                if (wA.IsPostEffect()) {
                    windows_tmp.Add(window);
                    break;
                }
            }

        }

        if (index < 0 || windows_tmp.Count <= index) return null;
        return windows_tmp[index];

    }

    public static Window GetLastWindow() {

        // Requires at least one registered window.
        return windows[GetCountCreated() - 1];

    }

    public static float GetDepthStep() {

        return instance.depthStep;

    }

    public static void OnWindowHideStart(Window window) {

        // After this, a hiding window no longer counts as the top window or as a post-effect
        // window.
        windows.Remove(window);

    }

    public static void OnWindowDestroy(MonoBehaviourExt obj) {

        var window = obj as Window;
        if (window != null) {

            // Gives back the depth step taken for this window in OnWindowCreate (none for a
            // window with static depth).
            if (window.settings.depthIsStatic == false) {
                instance.currentDepth -= instance.depthStep;
            }
            window.OnDestroyEvent -= OnWindowDestroy;
            
            if (window.settings.registerCameraEvents == true) {
                UnregisterCamera(window.camera);
            }
            
            // The last list entry gets its UI events back. When the list is empty,
            // OnAllWindowsClosed runs instead.
            int count = windows.Count;
            if (count == 0) {

                OnAllWindowsClosed();

            } else {

                var topWindow = windows[count - 1];
                topWindow.TurnOnUIEvents();

            }

        }

        window = null;
        obj = null;


    }

    public static void OnWindowCreate(Window window, System.Object fromObject) {

        if (window.settings.depthIsStatic == false) {

            window.camera.depth = GetNextDepth();

        }
        window.transform.position = Windows.GetNextPosition();

        // CreateInstance has already added the new window, so the window beneath it is at count -
        // 2. For example, with three windows, index 1 loses UI events.
        int count = Windows.GetCountCreated();
        Window prevWindow = null;
        if (count > 1) prevWindow = Windows.GetWindow(count - 2);
        if (prevWindow != null) {
            prevWindow.TurnOffUIEvents();
        }

        if (window.settings.registerCameraEvents == true) {
            RegisterCamera(window.camera);
        }

    }

    public static void OnAllWindowsClosed() {

    }

    public static void UnregisterCamera(global::UnityEngine.Camera camera) {

        TBInputManager.RemoveCamera(camera);

    }

    public static void RegisterCamera(global::UnityEngine.Camera camera) {

        TBInputManager.AddCamera(camera);

    }

    public static Window Show(Type type) {

        return Show(type, null);

    }

    public static Window Show(Type type, System.Object fromObject) {

        // The window joins the list before OnWindowCreate so that the window beneath can be found.
        // DontDestroyOnLoad keeps it across scene loads.
        var window = CreateInstance(type);
        DontDestroyOnLoad(window);
        Windows.OnWindowCreate(window, fromObject);
        window.Init(type, fromObject);

        window.Show();

        return window;

    }

    static Window Instantiate_INTERNAL(Type type) {

        // Loads the prefab for this type from Resources and clones it.
        return MonoBehaviourExt.Instantiate<Window>(Resources.Load<Window>(instance.typesStrings[(int)type]));

    }

	private static Window CreateInstance(Type type) {
        
        Window window = Instantiate_INTERNAL(type);
        window.OnDestroyEvent += OnWindowDestroy;
        windows.Add(window);

        return window;

	}

    public static Window ShowPrompt(Type type, System.Action<Window> onYes, System.Action<Window> onNo) {

        return ShowPrompt(type, null, onYes, onNo);

    }

    public static Window ShowPrompt(Type type, UnityEngine.Object fromObject, System.Action<Window> onYes, System.Action<Window> onNo) {

        Window window = CreateInstance(type);
        DontDestroyOnLoad(window);
        Windows.OnWindowCreate(window, fromObject);
        window.Init(type, fromObject);
        // Stores the yes and no callbacks on the window. OnPromptEvent raises the matching one
        // when the window reports a prompt event.
        window.RegisterEvent(EventHandlerType.PromptYes, onYes);
        window.RegisterEvent(EventHandlerType.PromptNo, onNo);

        window.OnEvent += OnPromptEvent;

        window.Show();

        return window;

    }

    static void OnPromptEvent(Window window, TBComponent comp) {

        // Events other than PromptYes and PromptNo are ignored, and an unregistered event is not
        // raised.
        if (comp.type == EventHandlerType.PromptYes) {

            var eventRef = window.GetEvent(comp.type);
            if (eventRef != null) eventRef.Raise();

        }

        if (comp.type == EventHandlerType.PromptNo) {
            
            var eventRef = window.GetEvent(comp.type);
            if (eventRef != null) eventRef.Raise();

        }

    }

}
