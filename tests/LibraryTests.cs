/*
 * Exercises the Velmevik.UI controllers. Each test builds a UI Toolkit element tree and attaches
 * controllers through a SceneLoader, presetting their inspector fields by name. It then plays the
 * scene, drives the elements with events or direct value changes, and asserts on display styles,
 * classes, values and raised callbacks. Every test adds its elements and controllers before
 * calling Play and checks bindings only afterwards. Tests run one at a time because static state
 * is shared between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UIElements;
using Velmevik.UI;
using Xunit;

// The stand-in's statics and the game's static models are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velmevik.Tests
{
    /// <summary>
    /// Each test plays a scene of one document whose tree the test builds, with controllers bound
    /// to its named elements.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// One loader per test instance. xUnit creates a new instance for each fact, so no scene
        /// carries over between tests.
        /// </summary>
        private readonly SceneLoader _scene = new SceneLoader();
        /// <summary>
        /// The document that Element adds to, and that Add writes into each controller's
        /// "_document" field.
        /// </summary>
        private readonly UIDocument _document;

        public LibraryTests() {
            _document = _scene.Add<UIDocument>(new GameObject("Document"));
        }

        /// <summary>
        /// Puts the element under the document's root so a controller can find it by name, and
        /// returns it typed so the test can send it events and read its values directly.
        /// </summary>
        private T Element<T>(T element) where T : VisualElement {
            _document.rootVisualElement.Add(element);
            return element;
        }

        /// <summary>
        /// Creates a GameObject named after the view and a T on it, with "_document" and
        /// "_viewName" preset to match. Extra tuples are appended after these two, so a test can
        /// set further fields such as "_isActive".
        /// </summary>
        private T Add<T>(string viewName, params (string, object)[] inspector) where T : Component, new() =>
            _scene.Add<T>(new GameObject(viewName), [("_document", _document), ("_viewName", viewName), .. inspector]);

        [Fact]
        public void VisualElementControllerBindsHidesShowsAndStyles() {
            var panel = Element(new VisualElement { name = "panel" });
            // With "_isStartingShow" false, the panel is expected to be hidden (display None)
            // right after Play, before any ShowUI call.
            var controller = Add<VisualElementController>("panel", ("_isStartingShow", false));
            _scene.Play();

            Assert.Same(panel, controller.VisualElementView);
            Assert.Equal(DisplayStyle.None, panel.style.display);
            controller.ShowUI();
            Assert.Equal(DisplayStyle.Flex, panel.style.display);
            controller.HideUI();
            Assert.Equal(DisplayStyle.None, panel.style.display);
            controller.AddStyle("active");
            Assert.True(panel.ClassListContains("active"));
            controller.RemoveStyle("active");
            Assert.False(panel.ClassListContains("active"));
        }

        [Fact]
        public void MisconfiguredVisualElementControllerWarnsAndStaysUnbound() {
            Element(new VisualElement { name = "panel" });
            // Two controllers, each lacking one required field: the first has no document, the
            // second has no view name.
            var noDocument = _scene.Add<VisualElementController>(new GameObject("NoDocument"), ("_viewName", "panel"));
            var noName = _scene.Add<VisualElementController>(new GameObject("NoName"), ("_document", _document));
            // The warnings are expected on standard output during Play. The finally restores the
            // old writer even if Play throws, so later output does not land in this StringWriter.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { _scene.Play(); } finally { Console.SetOut(console); }

            // Each message is expected in the form "name (name): text", with the GameObject name
            // repeated.
            Assert.Contains("NoDocument (NoDocument): UIDocument is null!", output.ToString());
            Assert.Contains("NoName (NoName): ViewName is empty!", output.ToString());
            Assert.Null(noDocument.VisualElementView);
            Assert.Null(noName.VisualElementView);
        }

        /// <summary>
        /// Builds a self-contained window: its own GameObject with a separate UIDocument holding
        /// one element named after the window, a VisualElementController bound to it, and a
        /// UIController. The "_isStartActive" field sets the window's initial visibility, and the
        /// test reads the returned controller's VisualElement to check it.
        /// </summary>
        private UIController Window(string name, bool isStartActive) {
            var gameObject = new GameObject(name);
            var document = _scene.Add<UIDocument>(gameObject);
            document.rootVisualElement.Add(new VisualElement { name = name });
            _scene.Add<VisualElementController>(gameObject, ("_document", document), ("_viewName", name));
            return _scene.Add<UIController>(gameObject, ("_isStartActive", isStartActive));
        }

        [Fact]
        public void WindowsStartClosedAndSwitch() {
            var menu = Window("menu", true);
            var settings = Window("settings", false);
            _scene.Play();

            Assert.Equal(DisplayStyle.Flex, menu.VisualElement.style.display);
            Assert.Equal(DisplayStyle.None, settings.VisualElement.style.display);
            ((IUIWindow)menu).SwitchUI(settings);
            Assert.Equal(DisplayStyle.None, menu.VisualElement.style.display);
            Assert.Equal(DisplayStyle.Flex, settings.VisualElement.style.display);
        }

        [Fact]
        public void ButtonRaisesClickHoverAndLeave() {
            var view = Element(new Button { name = "ok" });
            var button = Add<ButtonController>("ok");
            _scene.Play();
            var raised = new List<string>();
            button.OnHover.AddListener(() => raised.Add("hover"));
            button.OnClick.AddListener(() => raised.Add("click"));
            button.OnLeave.AddListener(() => raised.Add("leave"));

            // Listeners attached after Play are expected to see hover, click and leave in the
            // order the events are sent.
            view.SendEvent(new MouseOverEvent());
            view.SendEvent(new ClickEvent());
            view.SendEvent(new MouseLeaveEvent());
            Assert.Equal(["hover", "click", "leave"], raised);
        }

        [Fact]
        public void InactiveButtonIgnoresClicksUntilActivated() {
            var view = Element(new Button { name = "ok" });
            // The button starts inactive, so the first click reaches no listener. Setting IsActive
            // to true later is enough to let the second click through.
            var button = Add<ButtonController>("ok", ("_isActive", false));
            _scene.Play();
            int clicks = 0;
            button.OnClick.AddListener(() => clicks++);

            view.SendEvent(new ClickEvent());
            Assert.Equal(0, clicks);
            button.IsActive = true;
            view.SendEvent(new ClickEvent());
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ToggleButtonFlipsOnClickAndItsStyleFollowsWhileEnabled() {
            var view = Element(new Button { name = "mute" });
            // "_changeStyleName" names the class that follows Value.
            var toggle = Add<ToggleButtonController>("mute", ("_changeStyleName", "on"));
            _scene.Play();
            var values = new List<bool>();
            toggle.OnChangeValue.AddListener(values.Add);

            view.SendEvent(new ClickEvent());
            Assert.True(toggle.Value);
            Assert.True(view.ClassListContains("on"));
            // While the component is disabled, a click still flips Value to false and raises it,
            // which is the second recorded entry, but the "on" class stays. After re-enabling, two
            // clicks give true then false, and the class is removed.
            toggle.enabled = false;
            view.SendEvent(new ClickEvent());
            Assert.True(view.ClassListContains("on"));
            toggle.enabled = true;
            view.SendEvent(new ClickEvent());
            view.SendEvent(new ClickEvent());
            Assert.False(view.ClassListContains("on"));
            Assert.Equal([true, false, true, false], values);
        }

        [Fact]
        public void LabelTakesTheCustomTextAndText() {
            var view = Element(new Label { name = "title", text = "Document" });
            // With "_useCustomLabel" true, the "_customLabel" text is expected to replace the
            // element's initial "Document" text at Play.
            var label = Add<LabelController>("title", ("_useCustomLabel", true), ("_customLabel", "Заголовок"));
            _scene.Play();

            Assert.Equal("Заголовок", view.text);
            label.Text = "Новый";
            Assert.Equal("Новый", view.text);
        }

        [Fact]
        public void TextFieldsReportValuesAndTextChanges() {
            var text = Element(new TextField { name = "name", label = "Document" });
            var number = Element(new IntegerField { name = "count" });
            var size = Element(new UnsignedIntegerField { name = "size" });
            // Field controllers for string, int and uint values. The int one is made read-only
            // through the inspector, and the string one gets a custom label.
            var textField = Add<StringTextFieldController>("name", ("_useCustomLabel", true), ("_customLabel", "Имя"));
            var intField = Add<IntTextFieldController>("count", ("_isReadOnly", true));
            var uintField = Add<UintTextFieldController>("size");
            _scene.Play();
            var counts = new List<int>();
            intField.OnChangeValue.AddListener(counts.Add);
            var texts = new List<string>();
            EventCallback<ChangeEvent<string>> onText = evt => texts.Add(evt.newValue);

            Assert.Equal("Имя", text.label);
            Assert.True(number.isReadOnly);
            // Setting the element's value directly is expected to update the controller's Value
            // and raise OnChangeValue once, with 5.
            number.value = 5;
            Assert.Equal(5, intField.Value);
            Assert.Equal([5], counts);
            // The opposite direction: writing the controller's Value sets the element's value.
            uintField.Value = 7;
            Assert.Equal(7u, size.value);
            // Only the change made while subscribed is recorded. "a" is captured, but "b" is not,
            // because it is set after the listener is removed.
            textField.AddChangeTextListener(onText);
            text.value = "a";
            textField.RemoveChangeTextListener(onText);
            text.value = "b";
            Assert.Equal(["a"], texts);
            textField.IsReadOnly = true;
            Assert.True(text.isReadOnly);
        }

        [Fact]
        public void ToggleReportsItsNewValue() {
            var view = Element(new Toggle { name = "sound" });
            var toggle = Add<ToggleController>("sound");
            _scene.Play();
            var values = new List<bool>();
            toggle.OnChangeValue.AddListener(values.Add);

            view.value = true;
            view.value = false;
            Assert.Equal([true, false], values);
        }

        [Fact]
        public void DropdownAddsAndSetsChoicesAndReportsRealChanges() {
            var view = Element(new DropdownField { name = "quality", label = "Document" });
            var dropdown = Add<DropdownFieldVisualElement>("quality", ("_useCustomLabel", true), ("_customLabel", "Качество"));
            _scene.Play();
            var values = new List<string>();
            dropdown.OnChangeValue.AddListener(values.Add);

            // Across these four calls only two reports are expected, High then Low, so
            // re-selecting an already current choice raises nothing. Choices keep their add order,
            // which makes IndexOf give 1 for "High" and -1 for a missing entry.
            dropdown.AddChoices("Low");
            dropdown.AddChoices("High", true);
            dropdown.SetChoice("High");
            dropdown.SetChoice("Low");
            Assert.Equal(["High", "Low"], values);
            Assert.Equal(["Low", "High"], view.choices);
            Assert.Equal("Качество", view.label);
            Assert.Equal(1, dropdown.IndexOf("High"));
            Assert.Equal(-1, dropdown.IndexOf("Ultra"));
        }

        [Fact]
        public void SliderReportsItsNewValue() {
            var view = Element(new SliderInt { name = "volume" });
            var slider = Add<SliderIntElementController>("volume");
            _scene.Play();
            var values = new List<int>();
            slider.OnChangeValue.AddListener(values.Add);

            // A single value change is reported once, with the new value.
            view.value = 3;
            Assert.Equal([3], values);
        }

        [Fact]
        public void TouchScrollFollowsThePointerItCaptures() {
            var view = Element(new ScrollView { name = "list" });
            var outside = Element(new VisualElement { name = "outside" });
            Add<ScrollViewElementController>("list", ("_useTouchScroll", true));
            _scene.Play();

            // Press at y 100 on the view, then move to y 70 over a different element. The offset
            // becomes (0, 30), the 30-unit drag, so the drag is followed off the view. After the
            // release, a press outside followed by a move to y 0 on the view would add 70 more if
            // a drag were still running; the offset staying at 30 shows it is not.
            view.SendEvent(new PointerDownEvent { pointerId = 1, position = new Vector2(0, 100) });
            outside.SendEvent(new PointerMoveEvent { pointerId = 1, position = new Vector2(0, 70) });
            Assert.Equal(new Vector2(0, 30), view.scrollOffset);
            outside.SendEvent(new PointerUpEvent { pointerId = 1, position = new Vector2(0, 70) });
            // Released: a press outside now stays outside and starts no drag.
            outside.SendEvent(new PointerDownEvent { pointerId = 1, position = new Vector2(0, 70) });
            view.SendEvent(new PointerMoveEvent { pointerId = 1, position = new Vector2(0, 0) });
            Assert.Equal(new Vector2(0, 30), view.scrollOffset);
        }

        [Fact]
        public void DragWithoutTouchScrollDoesNothing() {
            var view = Element(new ScrollView { name = "list" });
            Add<ScrollViewElementController>("list");
            _scene.Play();

            // Without "_useTouchScroll", the same 30-unit drag leaves the offset at zero.
            view.SendEvent(new PointerDownEvent { pointerId = 2, position = new Vector2(0, 100) });
            view.SendEvent(new PointerMoveEvent { pointerId = 2, position = new Vector2(0, 70) });
            Assert.Equal(new Vector2(0, 0), view.scrollOffset);
        }

        [Fact]
        public void ImageTakesTheCustomImageAndSetImage() {
            var custom = new Sprite();
            var other = new Sprite();
            var view = Element(new VisualElement { name = "icon" });
            // With "_useCustomImage" set, the custom sprite is expected as the background image's
            // sprite at Play. SetImage then replaces it.
            var image = Add<ImageVisualController>("icon", ("_useCustomImage", true), ("_customImage", custom));
            _scene.Play();

            Assert.Same(custom, view.style.backgroundImage.value.sprite);
            image.SetImage(other);
            Assert.Same(other, view.style.backgroundImage.value.sprite);
        }

        [Fact]
        public void CarouselBindsAtStartAndWrapsAtBothEnds() {
            var sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
            // The carousel gets no document here. The sprite list is expected to become Images as
            // the same instance. Listeners are attached before Play so that the initialization
            // event is counted, and it must fire exactly once.
            var carousel = _scene.Add<CarouselController>(new GameObject("Carousel"), ("_tempSpriteList", sprites));
            int initialized = 0;
            carousel.OnCarouselInitialized.AddListener(() => initialized++);
            var steps = new List<(int, int)>();
            carousel.OnNext.AddListener(evt => steps.Add((evt.OldIndex, evt.NewIndex)));
            carousel.OnPrevious.AddListener(evt => steps.Add((evt.OldIndex, evt.NewIndex)));
            _scene.Play();

            Assert.Equal(1, initialized);
            Assert.Same(sprites, carousel.Images);
            // With three sprites and a start at index 0: Previous wraps 0 to 2, Next wraps 2 to 0,
            // and Next goes 0 to 1. OnNext and OnPrevious feed one list, so the steps appear in
            // call order.
            carousel.Previous();
            carousel.Next();
            carousel.Next();
            Assert.Equal([(0, 2), (2, 0), (0, 1)], steps);
        }

        [Fact]
        public void TreeViewControllerExposesTheNamedTreeView() {
            // The controller is expected to expose the very TreeView instance named "tree".
            var view = Element(new TreeView { name = "tree" });
            var tree = Add<TreeViewController>("tree");
            _scene.Play();

            Assert.Same(view, tree.TreeViewList);
        }
    }
}
