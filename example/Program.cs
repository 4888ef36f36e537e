// Plays the part of Unity: runs the game's scene and turns typed commands into a user's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

namespace Velmevik.Example
{
    /// <summary>
    /// Prints the displayed screen, then reads lines until input ends or the application quits. For
    /// each command it acts on a displayed element and prints again after every accepted one.
    /// </summary>
    public static class Program
    {
        public static void Main() {
            bool quit = false;
            // Application.Quit only raises this event, so the loop watches the flag to stop.
            Application.quitting += () => quit = true;
            var scene = new GameScene();
            Console.WriteLine("Commands: click NAME, set NAME VALUE.");
            Print(scene);

            string line;
            while (!quit && (line = Console.ReadLine()) != null) {
                // Splits into at most three words, so a value with spaces stays whole. For
                // example, "set display-list 1. Monitor A" gives the value "1. Monitor A".
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                // A name not on the screen leaves FirstOrDefault's default tuple, whose element is
                // null.
                VisualElement element = words.Length > 1 ? Displayed(scene).FirstOrDefault(e => e.element.name == words[1]).element : null;
                if (words[0] == "click" && words.Length == 2 && element is Button)
                    element.SendEvent(new ClickEvent());
                else if (words[0] == "set" && words.Length == 3 && element is DropdownField dropdown && dropdown.choices.Contains(words[2]))
                    dropdown.value = words[2];
                else if (words[0] == "set" && words.Length == 3 && element is Toggle toggle && bool.TryParse(words[2], out bool value))
                    toggle.value = value;
                else {
                    bool known = words[0] == "click" || words[0] == "set";
                    Console.WriteLine(known ? $"Nothing on the screen takes that: {line.Trim()}" : $"Unknown command: {words[0]}");
                    // Nothing changed, so the screen is not printed again.
                    continue;
                }
                Print(scene);
            }
            Console.WriteLine(quit ? "The application has quit." : "End of input.");
        }

        /// <summary>Each element on the screen, that is, shown with all its parents, with its depth.</summary>
        private static IEnumerable<(VisualElement element, int depth)> Displayed(GameScene scene) =>
            scene.Documents.SelectMany(document => Displayed(document.rootVisualElement, 0));

        private static IEnumerable<(VisualElement, int)> Displayed(VisualElement element, int depth) {
            // A hidden element hides its whole subtree. An element comes before its children, and
            // each document root is at depth 0.
            if (element.style.display == DisplayStyle.None) return Enumerable.Empty<(VisualElement, int)>();
            return element.Children().SelectMany(child => Displayed(child, depth + 1)).Prepend((element, depth));
        }

        private static void Print(GameScene scene) {
            Console.WriteLine("--- screen ---");
            // Nameless elements, the document roots among them, are skipped, so the windows at
            // depth 1 print with no indent.
            foreach (var (element, depth) in Displayed(scene).Where(e => e.element.name != null))
                Console.WriteLine(new string(' ', 2 * (depth - 1)) + element switch {
                    DropdownField dropdown => $"{dropdown.name}: {dropdown.label}: {dropdown.value} [{string.Join(" | ", dropdown.choices)}]",
                    Toggle toggle => $"{toggle.name}: {toggle.label}: {toggle.value}",
                    TextElement text => $"{text.name}: {text.text}",
                    _ => element.name
                });
        }
    }
}
