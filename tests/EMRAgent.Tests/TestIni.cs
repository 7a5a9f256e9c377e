using System;
using System.IO;
using System.Linq;
using EMRAgent.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EMRAgent.Tests
{
    /// <summary>
    /// Writes the program's EMRAgent.ini beside the test assembly and reloads Configs from it.
    /// Each entry is "Section:Key=Value"; a later entry of the same key wins.
    /// </summary>
    public static class TestIni
    {
        public static string PathOf(string fileName = "EMRAgent.ini") => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

        public static void Load(params string[] entries)
        {
            var lines = entries
                .GroupBy(e => e.Substring(0, e.IndexOf('='))).Select(g => g.Last())
                .Select(e => new { Section = e.Substring(0, e.IndexOf(':')), Entry = e.Substring(e.IndexOf(':') + 1) })
                .GroupBy(e => e.Section)
                .SelectMany(g => new[] { $"[{g.Key}]" }.Concat(g.Select(e => e.Entry)));
            File.WriteAllLines(PathOf(), lines);
            Configs.GetConfigs();
        }
    }
}
