/*
 * The tests build a Windows manager and window prefabs from bare GameObjects and register each
 * prefab in EngineHost.ResourceObjects under "Windows/" plus its type, which is the path the
 * manager is given for that type. They then step 0.1-second frames to follow the show tween on the
 * window camera, the routing of taps to callbacks, and the hiding and destruction of the window.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The window framework: Windows loads a window prefab from Resources, shows it with its animation
// tween, routes a prompt's taps to its callbacks and destroys the window after hiding.
public class WindowsTests
{
	// The scene's Windows object, with a Resources path for every window type.
	static void MakeWindows()
	{
		var go = new GameObject("Windows");
		// Windows stays inactive until windowAnimations and typesStrings are set, so it wakes with
		// them.
		go.SetActive(false);
		var windows = go.AddComponent<Windows>();
		windows.windowAnimations = new WindowAnimation[0];
		// One path per enum name, in enum order; Base becomes "Windows/Base", the same key
		// MakeWindowPrefab stores.
		windows.typesStrings = Array.ConvertAll(Enum.GetNames(typeof(Windows.Type)), name => "Windows/" + name);
		go.SetActive(true);
	}

	// A window prefab as the inspector holds it: camera, UI camera, tweener, settings.
	static Window MakeWindowPrefab(Windows.Type type, bool animate)
	{
		var go = new GameObject(type.ToString());
		go.AddComponent<Camera>();
		var window = go.AddComponent<Window>();
		window.uiCamera = go.AddComponent<UICamera>();
		window.root = go.transform;
		window.panels = new UIPanel[0];
		window.panelsInner = new UIPanel[0];
		// At a show speed of 0.5 and 0.1-second frames, the first test sees the camera size
		// between 0.75 and 0.99 after one frame and exactly 1 after six.
		window.settings = new Window.Settings {
			animate = animate, showSpeed = 0.5f, hideSpeed = 0.5f,
			animationTweener = go.AddComponent<ME.Tweener>(),
			windowAnimations = new WindowAnimation[] { go.AddComponent<WindowAnimationCameraRect>() },
			windowEvents = new WindowEvent[0], windowModules = new Window.Settings.WindowModuleInit[0], events = new TBComponent[0] };
		EngineHost.ResourceObjects["Windows/" + type] = go;
		return window;
	}

	static TBTap AddButton(Window window, EventHandlerType type)
	{
		var tap = new GameObject(type.ToString()).AddComponent<TBTap>();
		tap.type = type;
		tap.transform.parent = window.transform;
		// The events array is replaced rather than grown in place; the first button added is
		// events[0], which the prompt test taps as PromptYes.
		window.settings.events = window.settings.events.Append(tap).ToArray();
		return tap;
	}

	static UILabel AddLabel(Window window)
	{
		var label = new GameObject("Label").AddComponent<UILabel>();
		label.transform.parent = window.transform;
		return label;
	}

	static Window ShowMessageBox()
	{
		var prefab = MakeWindowPrefab(Windows.Type.Base, true);
		// With hideOnNullEvent set, the close button of type None hides the box.
		prefab.settings.hideOnNullEvent = true;
		var box = prefab.gameObject.AddComponent<MessageBox>();
		box.CloseButton = AddButton(prefab, EventHandlerType.None);
		box.CaptionLabel = AddLabel(prefab);
		box.TextLabel = AddLabel(prefab);
		box.CloseButtonText = AddLabel(prefab);
		prefab.settings.windowEvents = new WindowEvent[] { box };

		WindowsExt.ShowMessageBox("Caption", "No connection", "OK");
		return Windows.GetLastWindow();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame(0.1f);
	}

	[Fact]
	public void MessageBoxTweensInOverFramesAndHidesOnItsButton()
	{
		EngineHost.Reset();
		MakeWindows();
		var window = ShowMessageBox();
		var shown = false;
		window.OnShowEnd += w => shown = true;

		Assert.Equal(1, Windows.GetCountCreated());
		Assert.Equal("No connection", window.GetComponent<MessageBox>().TextLabel.text);
		EngineHost.Frame(0.1f);
		Assert.InRange(window.camera.orthographicSize, 0.75f, 0.99f);
		Assert.False(shown);
		Frames(5);
		Assert.Equal(1f, window.camera.orthographicSize);
		Assert.True(shown);

		window.GetComponent<MessageBox>().CloseButton.RaiseTap(0, Vector2.zero, 1);
		// The created count falls to 0 on the tap, while the window object lives on until the hide
		// tween's frames have passed.
		Assert.Equal(0, Windows.GetCountCreated());
		EngineHost.Frame(0.1f);
		Assert.True(window.camera.rect.width < 1f);
		Assert.True(window);
		Frames(5);
		Assert.False(window);
	}

	[Fact]
	public void PromptAnswerReachesItsCallbackAndTheWindowBelowGetsTapsBack()
	{
		EngineHost.Reset();
		MakeWindows();
		var box = ShowMessageBox();
		var prompt = MakeWindowPrefab(Windows.Type.Quit, false);
		// A static depth keeps the prompt's prefab camera depth, which is why a window opened
		// after it still stacks above the box.
		prompt.settings.depthIsStatic = true;
		AddButton(prompt, EventHandlerType.PromptYes);
		AddButton(prompt, EventHandlerType.PromptNo);
		string answer = null;

		var window = Windows.ShowPrompt(Windows.Type.Quit, w => { answer = "yes"; w.Hide(); }, w => answer = "no");
		// While the prompt is above it, the box's UI camera is off; it comes back on once the
		// prompt is gone.
		Assert.False(box.uiCamera.enabled);
		((TBTap)window.settings.events[0]).RaiseTap(0, Vector2.zero, 1);

		Assert.Equal("yes", answer);
		EngineHost.Frame(0.1f);
		Assert.False(window);
		Assert.True(box.uiCamera.enabled);
		Assert.Same(box, Windows.GetLastWindow());
		// The prompt kept its prefab's camera depth and gave back no step: the next window opens above.
		var next = ShowMessageBox();
		Assert.True(next.camera.depth > box.camera.depth);
		next.Hide();
		box.Hide();
		Frames(6);
	}
}
