/*
 * Fills the graphics dropdowns and the fullscreen toggle from GraphicsSettingsModel, passes each
 * user change back to the model, and on finishing asks before discarding unsaved changes. Start
 * fills the lists once and then attaches the change listeners. OpenWindow selects the model's
 * current values again each time the window is shown. Resolution and display choices are stored
 * under the same labels the dropdowns show, so a picked label leads back to its value.
 */
using Velmevik.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Velmevik.UI.General
{
    public class SettingsViewModel : UIController
    {
        [Header("Graphics")]
        [SerializeField] private DropdownFieldVisualElement _qualityList;

        [SerializeField] private DropdownFieldVisualElement _displayList;

        [SerializeField] private DropdownFieldVisualElement _resolutionList;

        [SerializeField] private ToggleController _fullScreenModeButton;

        [Header("Events")]

        [SerializeField] private UnityEvent _onClose = new UnityEvent();

        public UnityEvent OnClose => _onClose;

        /// <summary>
        /// Keys are labels such as "1920x1080". Each must be unique, because Dictionary.Add rejects
        /// a repeated key.
        /// </summary>
        private Dictionary<string, Resolution> _resolutions = new Dictionary<string, Resolution>();

        /// <summary>
        /// Keys carry a one-based number, as in "1. name", so monitors that share a name still get
        /// distinct keys.
        /// </summary>
        private Dictionary<string, DisplayInfo> _displays = new Dictionary<string, DisplayInfo>();

        private const string CONFIRMATION_MESSAGE = "Вы уверены, что хотите выйти без сохранения?"; 

        protected override void Start()
        {
            base.Start();
            // The lists are filled before the listeners below are attached, so choosing the
            // initial values here cannot push a change back into the model.
            ConfigureQualitySettings();
            ConfigureResolutionSettings();
            ConfigureDisplaySettings();
            _fullScreenModeButton.ToggleButton.value = GraphicsSettingsModel.CurrentSettings.IsFullScreen;
            _qualityList.OnChangeValue.AddListener(SetQuality);
            _displayList.OnChangeValue.AddListener(SetDisplay);
            _resolutionList.OnChangeValue.AddListener(SetResolution);
            _fullScreenModeButton.OnChangeValue.AddListener(SetFullScreenMode);
        }

        /// <summary>
        /// Reselects what the model currently holds, so any reset made since the last opening shows
        /// up.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            _qualityList.SetChoice(GraphicsSettingsModel.CurrentQualityLevelName);
            // Must match the label format built in ConfigureResolutionSettings: width 1920 and
            // height 1080 give "1920x1080".
            _resolutionList.SetChoice($"{GraphicsSettingsModel.CurrentSettings.ResolutionWidth}x{GraphicsSettingsModel.CurrentSettings.ResolutionHeight}");
            // MonitorIndex is zero-based but labels count from 1, so index 0 on a monitor named
            // Main gives "1. Main".
            _displayList.SetChoice($"{GraphicsSettingsModel.CurrentSettings.MonitorIndex + 1}. {GraphicsSettingsModel.CurrentMonitorName}");
            _qualityList.SetChoice(GraphicsSettingsModel.CurrentQualityLevelName);
            _fullScreenModeButton.ToggleButton.value = GraphicsSettingsModel.CurrentSettings.IsFullScreen;
        }

        private void ConfigureQualitySettings()
        {
            List<string> choices = GraphicsSettingsModel.AvailableQualityLevels;
            foreach (var q in choices)
            {
                _qualityList.AddChoices(q);
            }
            _qualityList.SetChoice(GraphicsSettingsModel.CurrentQualityLevelName);
        }

        private void ConfigureResolutionSettings()
        {
            List<Resolution> choices = GraphicsSettingsModel.AvailableResolutions;
            foreach (var r in choices)
            {
                string s = $"{r.width}x{r.height}";
                _resolutions.Add(s, r);
                _resolutionList.AddChoices(s);
            }
            _resolutionList.SetChoice($"{GraphicsSettingsModel.CurrentSettings.ResolutionWidth}x{GraphicsSettingsModel.CurrentSettings.ResolutionHeight}");
        }

        private void ConfigureDisplaySettings()
        {
            List<DisplayInfo> choices = GraphicsSettingsModel.AvailableMonitors;
            // Counts monitors in list order, so a label's number minus one equals the index that
            // SetDisplay later sends.
            int i = 0;
            foreach (var r in choices)
            {
                string s = $"{i + 1}. {r.name}";
                _displays.Add(s, r);
                _displayList.AddChoices(s);
                i++;
            }
            _displayList.SetChoice($"{GraphicsSettingsModel.CurrentSettings.MonitorIndex + 1}. {GraphicsSettingsModel.CurrentMonitorName}");
        }

        private void SetQuality(string qualityName)
        {
            // Sends the name's position in the dropdown as the level, which works because choices
            // were added in AvailableQualityLevels order.
            GraphicsSettingsModel.SetQualityLevel(_qualityList.IndexOf(qualityName));
        }

        private void SetDisplay(string display)
        {
            // Uses the dropdown position rather than _displays, relying on the choices having been
            // added in AvailableMonitors order.
            GraphicsSettingsModel.SetMonitorIndex(_displayList.IndexOf(display));
        }

        private void SetResolution(string resolution)
        {
            // A label that ConfigureResolutionSettings never added throws KeyNotFoundException
            // here.
            GraphicsSettingsModel.SetResolution(_resolutions[resolution].width, _resolutions[resolution].height);
        }

        private void SetFullScreenMode(bool fullScreen)
        {
            GraphicsSettingsModel.SetFullScreenMode(fullScreen);
        }

        public void FinishSetup()
        {

            // With nothing unsaved, the window closes at once.
            if (!GraphicsSettingsModel.HasUnsavedChanges)
            {
                _onClose?.Invoke();
                return;
            }
                // Delegates run in subscription order, so on accept the reset runs first and
                // FinishSetup then checks again. On reject the model drops both handlers and the
                // settings are left unchanged.
                Velmevik.General.СonfirmationModel.OnAccept += ResetValues;
                Velmevik.General.СonfirmationModel.OnAccept += FinishSetup;
                Velmevik.General.СonfirmationModel.InitiationСonfirmation(CONFIRMATION_MESSAGE);
        }

        /// <summary>
        /// Serves as the accept action of the discard confirmation in FinishSetup.
        /// </summary>
        public void ResetValues()
        {
            GraphicsSettingsModel.ResetSettings();
        }

        /// <summary>
        /// Commits the model's current settings; nothing in this class calls it.
        /// </summary>
        public void AcceptValues()
        {
            GraphicsSettingsModel.ApplySettings();
        }
    }
}
