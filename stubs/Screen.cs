// Stand-in for Unity (UnityEngine): the engine's quality level and screen, keeping the state a
// real engine keeps. The quality level names, monitors and resolutions are the host's (the
// project's settings and the machine): the host sets them, and the stand-in has none of its own.
// It is not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public struct DisplayInfo
    {
        public string name;
    }

    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y) {
            this.x = x;
            this.y = y;
        }
    }

    public class AsyncOperation { }

    public static class QualitySettings
    {
        private static int _qualityLevel;

        /// <summary>The project's quality levels; set by the host.</summary>
        public static string[] names { get; set; } = new string[0];

        public static int GetQualityLevel() => _qualityLevel;

        public static void SetQualityLevel(int index) => _qualityLevel = index;
    }

    public static class Screen
    {
        /// <summary>The machine's monitors, which GetDisplayLayout reports; set by the host.</summary>
        public static DisplayInfo[] monitors { get; set; } = new DisplayInfo[0];

        /// <summary>The resolutions the screen supports; set by the host.</summary>
        public static Resolution[] resolutions { get; set; } = new Resolution[0];

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        public static DisplayInfo mainWindowDisplayInfo { get; private set; }

        public static void GetDisplayLayout(List<DisplayInfo> displayLayout) {
            displayLayout.Clear();
            displayLayout.AddRange(monitors);
        }

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        /// <summary>Moves the main window to the monitor; the position within it is not kept.</summary>
        public static AsyncOperation MoveMainWindowTo(in DisplayInfo display, Vector2Int position) {
            mainWindowDisplayInfo = display;
            return new AsyncOperation();
        }
    }
}
