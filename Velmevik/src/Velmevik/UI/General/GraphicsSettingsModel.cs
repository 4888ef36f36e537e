/*
 * Keeps a draft and an applied copy of one five-field struct, both filled from QualitySettings and
 * Screen when the class is first touched. The Set methods edit only the draft. ApplySettings sends
 * the draft to the engine and copies it over the applied one, ResetSettings copies the other way,
 * and HasUnsavedChanges compares the two. The Available lists and the name properties query the
 * engine afresh on every read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Velmevik.UI.General
{
    /// <summary>
    /// The graphics settings that the settings window shows and edits. They are read from the
    /// engine on first use; changes stay in CurrentSettings until ApplySettings hands them to the
    /// engine, and ResetSettings takes them back to the applied ones.
    /// </summary>
    public static class GraphicsSettingsModel
    {
        /// <summary>
        /// Because this is a struct, assignment copies all five fields, and the default Equals
        /// compares them by value.
        /// </summary>
        public struct GraphicsSettings
        {
            public int QualityLevel;
            public int ResolutionWidth;
            public int ResolutionHeight;
            /// <summary>
            /// Position in AvailableMonitors. IndexOf gives -1 when the window's display equals
            /// none of the listed ones.
            /// </summary>
            public int MonitorIndex;
            public bool IsFullScreen;
        }

        private static GraphicsSettings _currentSettings;
        private static GraphicsSettings _appliedSettings;

        static GraphicsSettingsModel()
        {
            _appliedSettings = new GraphicsSettings
            {
                QualityLevel = QualitySettings.GetQualityLevel(),
                ResolutionWidth = Screen.width,
                ResolutionHeight = Screen.height,
                MonitorIndex = AvailableMonitors.IndexOf(Screen.mainWindowDisplayInfo),
                IsFullScreen = Screen.fullScreen
            };
            // This is a copy, so the draft starts equal to the applied settings and
            // HasUnsavedChanges starts false.
            _currentSettings = _appliedSettings;
        }

        /// <summary>
        /// Returns a copy of the draft, which changes only through the Set methods.
        /// </summary>
        public static GraphicsSettings CurrentSettings => _currentSettings;

        public static List<string> AvailableQualityLevels => QualitySettings.names.ToList();

        /// <summary>
        /// The engine lists a size once for each refresh rate; the window lists it once.
        /// </summary>
        public static List<Resolution> AvailableResolutions =>
            Screen.resolutions.GroupBy(r => (r.width, r.height)).Select(g => g.First()).ToList();

        public static List<DisplayInfo> AvailableMonitors
        {
            get
            {
                var monitors = new List<DisplayInfo>();
                Screen.GetDisplayLayout(monitors);
                return monitors;
            }
        }

        /// <summary>
        /// QualityLevel is an index into the names. For example, level 1 of Low, Medium, High gives
        /// Medium.
        /// </summary>
        public static string CurrentQualityLevelName => AvailableQualityLevels[_currentSettings.QualityLevel];

        public static string CurrentMonitorName => AvailableMonitors[_currentSettings.MonitorIndex].name;

        /// <summary>
        /// Setting a field and then setting it back counts as no change.
        /// </summary>
        public static bool HasUnsavedChanges => !_currentSettings.Equals(_appliedSettings);

        public static void SetQualityLevel(int qualityLevel) => _currentSettings.QualityLevel = qualityLevel;

        public static void SetResolution(int width, int height)
        {
            _currentSettings.ResolutionWidth = width;
            _currentSettings.ResolutionHeight = height;
        }

        public static void SetMonitorIndex(int monitorIndex) => _currentSettings.MonitorIndex = monitorIndex;

        public static void SetFullScreenMode(bool isFullScreen) => _currentSettings.IsFullScreen = isFullScreen;

        public static void ApplySettings()
        {
            QualitySettings.SetQualityLevel(_currentSettings.QualityLevel);
            Screen.SetResolution(_currentSettings.ResolutionWidth, _currentSettings.ResolutionHeight, _currentSettings.IsFullScreen);
            Screen.MoveMainWindowTo(AvailableMonitors[_currentSettings.MonitorIndex], new Vector2Int(0, 0));
            // Done last, so the applied copy records what was just sent to the engine.
            _appliedSettings = _currentSettings;
        }

        public static void ResetSettings() => _currentSettings = _appliedSettings;
    }
}
