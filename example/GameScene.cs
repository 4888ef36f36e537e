// Plays the part of Unity: the game's scene and the machine it runs on, set in Unity's stand-in.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using Velmevik.General;
using Velmevik.UI;
using Velmevik.UI.General;

namespace Velmevik.Example
{
    /// <summary>
    /// The game's scene, built in code as the scene and its UI documents would hold it: the main
    /// menu, the settings window and the confirmation dialog, wired as the inspector would wire
    /// them. Creating it plays it.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// Records each component with its inspector values. Nothing runs until Play, the
        /// constructor's last step.
        /// </summary>
        private readonly SceneLoader _loader = new SceneLoader();
        /// <summary>
        /// Holds one document per window in build order: menu, settings, confirmation. Program and
        /// the tests look for elements in these.
        /// </summary>
        private readonly List<UIDocument> _documents = new List<UIDocument>();

        public IReadOnlyList<UIDocument> Documents => _documents;
        public UIController Menu { get; }
        public ExitPanel ExitPanel { get; }
        public SettingsViewModel Settings { get; }
        public СonfirmationViewModel Confirmation { get; }

        /// <summary>The machine the game runs on and the project's quality levels, set once.</summary>
        static GameScene() {
            // A static constructor runs once per process, so every later scene, such as one per
            // test, starts from whatever quality and screen state earlier ones applied.
            QualitySettings.names = new[] { "Low", "Medium", "High" };
            // Index 1 is Medium in the names above.
            QualitySettings.SetQualityLevel(1);
            Screen.monitors = new[] { new DisplayInfo { name = "Monitor A" }, new DisplayInfo { name = "Monitor B" } };
            Screen.resolutions = new[] {
                new Resolution { width = 1280, height = 720 },
                new Resolution { width = 1600, height = 900 },
                new Resolution { width = 1920, height = 1080 }
            };
            Screen.SetResolution(1920, 1080, true);
            // The main window starts on Monitor A, the first monitor GetDisplayLayout reports.
            Screen.MoveMainWindowTo(Screen.monitors[0], new Vector2Int(0, 0));
        }

        public GameScene() {
            UIDocument menu = Window("main-menu",
                new Button { name = "settings-button", text = "Настройки" },
                new Button { name = "exit-button", text = "Выход" });
            // The menu's controller shares the game object of the menu's document.
            Menu = _loader.Add<UIController>(menu.gameObject);
            ExitPanel = _loader.Add<ExitPanel>(new GameObject("ExitPanel"));
            // The lambda reads Settings only when clicked, so it can name Settings before the
            // property is assigned below.
            Control<ButtonController>(menu, "settings-button", ("_onClick", Calls(() => ((IUIWindow)Menu).SwitchUI(Settings))));
            // ExitPanel is set on the line above, so the method group binds to that instance now.
            Control<ButtonController>(menu, "exit-button", ("_onClick", Calls(ExitPanel.ExitApplication)));

            UIDocument settings = Window("settings-window",
                new DropdownField { name = "quality-list", label = "Качество" },
                new DropdownField { name = "display-list", label = "Монитор" },
                new DropdownField { name = "resolution-list", label = "Разрешение" },
                new Toggle { name = "full-screen-toggle", label = "Полный экран" },
                new Button { name = "apply-button", text = "Применить" },
                new Button { name = "close-button", text = "Закрыть" });
            // Play sets these private fields by name. A name that matches no serialized field is
            // ignored, and the field is left to the loader's empty default.
            Settings = _loader.Add<SettingsViewModel>(settings.gameObject,
                ("_isStartActive", false),
                ("_qualityList", Control<DropdownFieldVisualElement>(settings, "quality-list")),
                ("_displayList", Control<DropdownFieldVisualElement>(settings, "display-list")),
                ("_resolutionList", Control<DropdownFieldVisualElement>(settings, "resolution-list")),
                ("_fullScreenModeButton", Control<ToggleController>(settings, "full-screen-toggle")),
                ("_onClose", Calls(() => ((IUIWindow)Settings).SwitchUI(Menu))));
            // Settings is assigned by now, so these method groups bind directly.
            Control<ButtonController>(settings, "apply-button", ("_onClick", Calls(Settings.AcceptValues)));
            Control<ButtonController>(settings, "close-button", ("_onClick", Calls(Settings.FinishSetup)));

            UIDocument confirmation = Window("confirmation-window",
                new Label { name = "confirmation-message" },
                new Button { name = "accept-button", text = "Принять" },
                new Button { name = "reject-button", text = "Отмена" });
            Confirmation = _loader.Add<СonfirmationViewModel>(confirmation.gameObject,
                ("_isStartActive", false),
                ("_confirmationMessageLabel", Control<LabelController>(confirmation, "confirmation-message")));
            Control<ButtonController>(confirmation, "accept-button", ("_onClick", Calls(Confirmation.Accept)));
            Control<ButtonController>(confirmation, "reject-button", ("_onClick", Calls(Confirmation.Reject)));

            // Play gives every component its values first, then sends Awake, OnEnable and Start,
            // each in the order the components were added above.
            _loader.Play();
        }

        /// <summary>A window's game object: its document, whose tree holds the window's element, and the window's controller.</summary>
        private UIDocument Window(string name, params VisualElement[] elements) {
            var gameObject = new GameObject(name);
            UIDocument document = _loader.Add<UIDocument>(gameObject);
            // The window element bears the window's name, so Q from the document's root finds it
            // by that name.
            var window = new VisualElement { name = name };
            foreach (VisualElement element in elements) window.Add(element);
            document.rootVisualElement.Add(window);
            _documents.Add(document);
            // Added after the document, so Play reaches the document first.
            _loader.Add<VisualElementController>(gameObject, ("_document", document), ("_viewName", name));
            return document;
        }

        /// <summary>
        /// Every control gets its own game object named after its element. The spread puts
        /// _document and _viewName before any extra inspector values.
        /// </summary>
        private T Control<T>(UIDocument document, string viewName, params (string, object)[] inspector) where T : Component, new() =>
            _loader.Add<T>(new GameObject(viewName), [("_document", document), ("_viewName", viewName), .. inspector]);

        /// <summary>
        /// One listener, standing for a call that the inspector would hold.
        /// </summary>
        private static UnityEvent Calls(UnityAction call) {
            var calls = new UnityEvent();
            calls.AddListener(call);
            return calls;
        }
    }
}
