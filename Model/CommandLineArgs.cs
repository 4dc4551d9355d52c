using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Model
{
    public class CommandLineArgsMatchEventArgs : EventArgs
    {
        public CommandLineArgsMatchEventArgs(string switchName, string value)
        {
            Switch = switchName;
            Value = value;
        }

        public string Switch { get; private set; }

        /// <summary>
        /// The text after the first ':' of "/name:value", or "" for a bare switch.
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    /// Matches command-line switches: an argument counts as a switch when it starts with one of
    /// the prefix patterns; its name (up to the first ':') selects the registered handler.
    /// </summary>
    public class CommandLineArgs
    {
        private readonly Dictionary<string, Action<CommandLineArgsMatchEventArgs>> _handlers =
            new Dictionary<string, Action<CommandLineArgsMatchEventArgs>>();

        public CommandLineArgs()
        {
            PrefixRegexPatternList = new List<string>();
        }

        public bool IgnoreCase { get; set; }

        public List<string> PrefixRegexPatternList { get; private set; }

        public void RegisterSpecificSwitchMatchHandler(string switchName, Action<CommandLineArgsMatchEventArgs> handler)
        {
            _handlers[switchName] = handler;
        }

        public void ProcessCommandLineArgs(string[] args)
        {
            foreach (string arg in args)
            {
                foreach (string prefix in PrefixRegexPatternList)
                {
                    Match match = Regex.Match(arg, "^(?:" + prefix + ")([^:]+)(?::(.*))?$", RegexOptions.Singleline);
                    if (!match.Success)
                    {
                        continue;
                    }
                    foreach (var handler in _handlers)
                    {
                        if (string.Compare(handler.Key, match.Groups[1].Value, IgnoreCase) == 0)
                        {
                            handler.Value(new CommandLineArgsMatchEventArgs(handler.Key, match.Groups[2].Value));
                        }
                    }
                    break;
                }
            }
        }
    }
}
