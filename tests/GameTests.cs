/*
 * Finds elements by name across the scene's documents, presses buttons by sending a ClickEvent and
 * picks values by setting a field's value. It then checks which windows show, the dialog's text,
 * the engine's state and GraphicsSettingsModel's unsaved flag. xUnit builds a new instance, and so
 * a new scene, for each test, but the engine's static state and the settings model carry over
 * between tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using Velmevik.Example;
using Velmevik.General;
using Velmevik.UI.General;
using Xunit;

namespace Velmevik.Tests
{
    /// <summary>
    /// Each test plays the example's game scene and clicks and picks in it as a user would. The
    /// engine and the models are shared, so every test ends with nothing unsaved.
    /// </summary>
    public class GameTests
    {
        private readonly GameScene _scene = new GameScene();

        /// <summary>
        /// Takes the match from the first document, in window order, that has one. First throws
        /// when no document has it, and the cast throws when it is another type.
        /// </summary>
        private T Element<T>(string name) where T : VisualElement =>
            (T)_scene.Documents.Select(document => document.rootVisualElement.Q(name)).First(element => element != null);

        private void Click(string button) => Element<Button>(button).SendEvent(new ClickEvent());

        /// <summary>
        /// Open means displayed as Flex; None means closed.
        /// </summary>
        private bool IsOpen(VisualElement window) => window.style.display == DisplayStyle.Flex;

        /// <summary>
        /// Returns the first choice unlike the current value. For example, Medium among Low,
        /// Medium, High gives Low. A single choice makes First throw.
        /// </summary>
        private static string Other(DropdownField list) => list.choices.First(choice => choice != list.value);

        [Fact]
        public void ExitAsksAndQuitsOnlyOnAccept() {
            int quits = 0;
            Action onQuit = () => quits++;
            // The event is static, so the handler is removed in finally to keep it out of later
            // tests.
            Application.quitting += onQuit;
            try {
                Click("exit-button");
                Assert.True(IsOpen(_scene.Confirmation.VisualElement));
                Assert.Equal("Вы уверены, что хотите выйти и перейти на рабочий стол?", Element<Label>("confirmation-message").text);
                Click("reject-button");
                Assert.False(IsOpen(_scene.Confirmation.VisualElement));
                // Rejecting closes the dialog without raising quitting.
                Assert.Equal(0, quits);

                Click("exit-button");
                Click("accept-button");
                Assert.Equal(1, quits);
            } finally {
                Application.quitting -= onQuit;
            }
        }

        [Fact]
        public void SettingsShowTheMachineAndApplyChangesToTheEngine() {
            Click("settings-button");
            var quality = Element<DropdownField>("quality-list");
            var display = Element<DropdownField>("display-list");
            var resolution = Element<DropdownField>("resolution-list");
            var fullScreen = Element<Toggle>("full-screen-toggle");
            Assert.True(IsOpen(_scene.Settings.VisualElement));
            Assert.False(IsOpen(_scene.Menu.VisualElement));
            // Checked against the engine rather than fixed values, since an earlier test may have
            // applied other settings.
            Assert.Equal(QualitySettings.names, quality.choices);
            Assert.Equal(QualitySettings.names[QualitySettings.GetQualityLevel()], quality.value);
            Assert.Equal(["1. Monitor A", "2. Monitor B"], display.choices);
            Assert.Equal($"{Screen.width}x{Screen.height}", resolution.value);
            Assert.Equal(Screen.fullScreen, fullScreen.value);

            // Each set sends the field's ChangeEvent, as a user's pick would. The next assertion
            // shows the picks reached the draft.
            quality.value = Other(quality);
            display.value = Other(display);
            resolution.value = Other(resolution);
            fullScreen.value = !fullScreen.value;
            Assert.True(GraphicsSettingsModel.HasUnsavedChanges);
            Click("apply-button");
            // Applying leaves the shared model clean for the tests after this one.
            Assert.False(GraphicsSettingsModel.HasUnsavedChanges);
            Assert.Equal(quality.value, QualitySettings.names[QualitySettings.GetQualityLevel()]);
            // Rebuilds the choice from its position. For example, "2. Monitor B" is index 1, which
            // gives 2 and the engine's monitor name.
            Assert.Equal(display.value, $"{display.choices.IndexOf(display.value) + 1}. {Screen.mainWindowDisplayInfo.name}");
            Assert.Equal(resolution.value, $"{Screen.width}x{Screen.height}");
            Assert.Equal(fullScreen.value, Screen.fullScreen);
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksFirst() {
            Click("settings-button");
            var quality = Element<DropdownField>("quality-list");
            string applied = quality.value;
            quality.value = Other(quality);

            // With a change pending, closing asks first instead of closing.
            Click("close-button");
            Assert.Equal("Вы уверены, что хотите выйти без сохранения?", Element<Label>("confirmation-message").text);
            Click("reject-button");
            // Rejecting keeps the settings window open and the draft unchanged.
            Assert.True(IsOpen(_scene.Settings.VisualElement));
            Assert.False(IsOpen(_scene.Confirmation.VisualElement));
            Assert.True(GraphicsSettingsModel.HasUnsavedChanges);

            Click("close-button");
            Click("accept-button");
            // Accepting discards the draft and returns to the menu.
            Assert.False(GraphicsSettingsModel.HasUnsavedChanges);
            Assert.False(IsOpen(_scene.Settings.VisualElement));
            Assert.False(IsOpen(_scene.Confirmation.VisualElement));
            Assert.True(IsOpen(_scene.Menu.VisualElement));
            Click("settings-button");
            // The reopened list shows the applied level, not the discarded pick.
            Assert.Equal(applied, quality.value);
        }

        [Fact]
        public void ClosingWithNothingUnsavedClosesAtOnce() {
            Click("settings-button");
            Click("close-button");
            Assert.False(IsOpen(_scene.Settings.VisualElement));
            Assert.False(IsOpen(_scene.Confirmation.VisualElement));
            Assert.True(IsOpen(_scene.Menu.VisualElement));
        }

        [Fact]
        public void DisabledDialogIgnoresRequests() {
            // The scene has been played, so this sends OnDisable to the component. The request
            // after it must neither open the dialog nor set its text.
            _scene.Confirmation.enabled = false;
            СonfirmationModel.InitiationСonfirmation("Продолжить?");
            Assert.False(IsOpen(_scene.Confirmation.VisualElement));
            Assert.NotEqual("Продолжить?", Element<Label>("confirmation-message").text);
        }

        [Fact]
        public void HandlersGivenWithARequestRunOnce() {
            int accepted = 0, rejected = 0;
            СonfirmationModel.InitiationСonfirmation("Продолжить?", () => accepted++, () => rejected++);
            Assert.Equal("Продолжить?", Element<Label>("confirmation-message").text);
            Click("accept-button");
            // Direct calls after the dialog has closed must not run either handler again.
            _scene.Confirmation.Accept();
            _scene.Confirmation.Reject();
            Assert.Equal(1, accepted);
            Assert.Equal(0, rejected);
            Assert.False(IsOpen(_scene.Confirmation.VisualElement));
        }
    }
}
