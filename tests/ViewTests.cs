/*
 * Checks that each loose XAML view holds every element name and resource key its C# code looks up.
 * Lookups scans the sources of both parts with regular expressions, finds where views are loaded
 * and ties each FindName or Resources lookup to the nearest load before it. Views lists those
 * views together with all XAML files in the parts' res folders. The theory loads each view and
 * compares its declared names and keys with the wanted set. Resource keys carry a "key " prefix to
 * keep them apart from element names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace CalriLix.Tests
{
    public class ViewTests
    {
        static readonly XNamespace Wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] Parts = { "001_CalriLixCobramon", "002_CalriLix" };
        /// <summary>
        /// Static initializers run in order, so RepoRoot is set before Lookups uses it.
        /// </summary>
        static readonly string RepoRoot = Root();
        static readonly Dictionary<string, HashSet<string>> LookedUp = Lookups();

        static string Root()
        {
            // CodeBase: the runner may load a shadow copy from elsewhere.
            string dir = Path.GetDirectoryName(new System.Uri(typeof(ViewTests).Assembly.CodeBase).LocalPath);
            // Walks up until the solution file is found; if no folder holds it, GetDirectoryName
            // ends at null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "CalriLix.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static string ViewOf(Match load)
        {
            // Group 1 is the expression before the + and group 2 the file name, so a load of
            // CobraConfig.Path + "A.xaml" maps to 002_CalriLix/res/A.xaml.
            return (load.Groups[1].Value == "CobraConfig.Path" ? "002_CalriLix" : "001_CalriLixCobramon") + "/res/" + load.Groups[2].Value;
        }

        // View (part/res/file) -> the names and keys its code looks up, read from every source that
        // loads it: CobraConfig.Path is the ConfigDll's res folder, any other path the monitor's.
        static Dictionary<string, HashSet<string>> Lookups()
        {
            var views = new Dictionary<string, HashSet<string>>();
            foreach (string part in Parts)
                foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, part, "src"), "*.cs", SearchOption.AllDirectories))
                {
                    // Whole-line comments are removed so commented-out loads and lookups are not
                    // counted.
                    string code = Regex.Replace(File.ReadAllText(file), @"(?m)^\s*//.*$", "");
                    var loads = Regex.Matches(code, @"([\w.]+)\s*\+\s*""(\w+\.xaml)""").Cast<Match>().ToList();
                    if (loads.Count == 0)
                        continue;
                    // Each loaded view gets an entry even if its code looks nothing up.
                    foreach (Match load in loads)
                        if (!views.ContainsKey(ViewOf(load)))
                            views[ViewOf(load)] = new HashSet<string>();
                    foreach (Match m in Regex.Matches(code, @"FindName\(""(\w+)""(\s*\+\s*\(i \+ 1\))?|Resources\[""(\w+)""\]"))
                    {
                        // A lookup belongs to the last load before it in the file, or to the first
                        // load when it comes before all of them.
                        Match load = loads.LastOrDefault(l => l.Index < m.Index) ?? loads[0];
                        var names = views[ViewOf(load)];
                        string name = m.Groups[1].Success ? m.Groups[1].Value : "key " + m.Groups[3].Value;
                        if (!m.Groups[2].Success)
                        {
                            names.Add(name);
                            continue;
                        }
                        // A name built in a loop ("TxSubMap" + (i + 1)) stands for each of the loop's numbers.
                        int count = int.Parse(Regex.Matches(code.Substring(0, m.Index), @"\bi\s*<\s*(\d+)").Cast<Match>().Last().Groups[1].Value);
                        for (int i = 1; i <= count; ++i)
                            names.Add(name + i);
                    }
                }
            return views;
        }

        public static IEnumerable<object[]> Views()
        {
            // Views referenced by code are merged with every XAML file on disk, so a referenced
            // view that is missing fails its exists check and an unreferenced file is still
            // parsed.
            var views = new SortedSet<string>(LookedUp.Keys);
            foreach (string part in Parts)
                if (Directory.Exists(Path.Combine(RepoRoot, part, "res")))
                    foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, part, "res"), "*.xaml"))
                        views.Add(part + "/res/" + Path.GetFileName(file));
            return views.Select(v => new object[] { v });
        }

        static bool InResources(XElement element)
        {
            // Only the nearest resources scope or template decides, so a name inside a template
            // within resources counts as declared.
            XElement scope = element.Ancestors().FirstOrDefault(e => e.Name.LocalName.EndsWith(".Resources")
                || e.Name.LocalName == "ResourceDictionary" || e.Name.LocalName.EndsWith("Template"));
            return scope != null && !scope.Name.LocalName.EndsWith("Template");
        }

        [Theory]
        [MemberData(nameof(Views))]
        public void ViewHoldsEveryNameItsCodeLooksUp(string view)
        {
            string path = Path.Combine(RepoRoot, view);
            Assert.True(File.Exists(path), view + " is missing");
            XElement root = XDocument.Load(path).Root;
            Assert.Equal(Wpf, root.Name.Namespace);
            Assert.Null(root.Attribute(X + "Class"));
            // A name in a resource dictionary (not inside a template there) cannot be found.
            var declared = new HashSet<string>(root.DescendantsAndSelf().Attributes()
                .Where(a => a.Name == X + "Key" || (a.Name == X + "Name" || a.Name == "Name") && !InResources(a.Parent))
                .Select(a => (a.Name == X + "Key" ? "key " : "") + a.Value));
            HashSet<string> wanted;
            // A view no code looks up has no entry and wanted stays null; it is then checked
            // against an empty set and only has to load and pass the root checks.
            LookedUp.TryGetValue(view, out wanted);
            // Missing names are sorted so the failure message is the same on every run.
            string[] missing = (wanted ?? new HashSet<string>()).Except(declared).OrderBy(n => n).ToArray();
            Assert.True(missing.Length == 0, view + " lacks " + string.Join(", ", missing));
        }
    }
}
