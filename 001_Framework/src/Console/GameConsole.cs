using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Console
{
    /// <summary>
    /// Named commands, grouped by category, run from a typed line: "Set Language fr" runs the
    /// command "Set Language" with "fr".
    /// </summary>
    public static class GameConsole
    {
        private static readonly Dictionary<string, Action<string>> _commands = new();

        public static bool IsInitialized { get; private set; }


        public static void Initialize()
        {
            IsInitialized = true;
        }


        public static void AddCallback(string category, string name, Action<string> callback, string description)
        {
            _commands[name] = callback;
        }


        /// <summary>
        /// The longest command name that starts the line wins; the rest, trimmed, is its argument.
        /// Returns false when no command matches.
        /// </summary>
        public static bool Execute(string line)
        {
            line = (line ?? "").Trim();
            string found = null;
            foreach (var name in _commands.Keys)
                if ((line == name || line.StartsWith(name + " ")) && (found == null || name.Length > found.Length))
                    found = name;
            if (found == null)
            {
                Debug.LogWarning($"[GameConsole] Unknown command '{line}'");
                return false;
            }
            _commands[found](line.Substring(found.Length).Trim());
            return true;
        }
    }
}
