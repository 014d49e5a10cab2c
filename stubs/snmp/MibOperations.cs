// Stand-in for the AdventNet SNMP API for .NET (namespace adventnet.snmp.mibs): loads MIB modules
// and finds the nearest node of an OID. A small parser of the modules' OID assignments
// ("name ... ::= { parent 1 2 }") does the work; names resolve across every loaded module.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using adventnet.snmp.snmp2;

namespace adventnet.snmp.mibs
{
    /// <summary>
    /// This stub's node holds only a label and an OID, unlike the AdventNet MibNode, which also
    /// gives syntax and access.
    /// </summary>
    public class MibNode
    {
        private readonly int[] oid;

        internal MibNode(string label, int[] oid)
        {
            this.label = label;
            this.oid = oid;
        }

        public string label;

        public int[] getOID() { return (int[])oid.Clone(); }
    }

    public class MibOperations
    {
        private static readonly Regex assignment = new Regex(
            @"(?<name>[a-zA-Z][\w-]*)\s+(OBJECT\s+IDENTIFIER|OBJECT-TYPE|MODULE-IDENTITY|OBJECT-IDENTITY|NOTIFICATION-TYPE|OBJECT-GROUP)\b(?:(?!::=|\bOBJECT-TYPE\b).)*::=\s*\{(?<value>[^}]*)\}",
            RegexOptions.Singleline);
        private static readonly Regex arc = new Regex(@"^(?:[a-zA-Z][\w-]*\((?<n>\d+)\)|(?<n>\d+))$");

        // name -> (parent name, arcs below it); "iso" is the only predefined root
        private readonly Dictionary<string, KeyValuePair<string, List<int>>> definitions = new Dictionary<string, KeyValuePair<string, List<int>>>();
        private Dictionary<string, MibNode> byOid;

        public void loadMibModule(string path)
        {
            string text = File.ReadAllText(path.Replace('\\', '/'));
            text = Regex.Replace(text, @"--[^\n]*", "");
            foreach (Match m in assignment.Matches(text))
            {
                string[] parts = m.Groups["value"].Value.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                List<int> arcs = new List<int>();
                string parent = parts[0];
                Match first = arc.Match(parent);
                if (first.Success && parent.Contains("("))
                {
                    parent = parent.Substring(0, parent.IndexOf('('));
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    arcs.Add(int.Parse(arc.Match(parts[i]).Groups["n"].Value));
                }
                definitions[m.Groups["name"].Value] = new KeyValuePair<string, List<int>>(parent, arcs);
            }
            byOid = null;
        }

        /// <summary>The deepest loaded node on the OID's path, or null.</summary>
        public MibNode getNearestNode(SnmpOID oid)
        {
            if (byOid == null)
            {
                Dictionary<string, MibNode> map = new Dictionary<string, MibNode>();
                foreach (string name in definitions.Keys)
                {
                    List<int> full = Resolve(name, 0);
                    if (full != null) map[string.Join(".", full)] = new MibNode(name, full.ToArray());
                }
                byOid = map;
            }
            int[] arcs = oid.ToIntArray();
            for (int n = arcs.Length; n > 0; n--)
            {
                MibNode node;
                if (byOid.TryGetValue(string.Join(".", Array.ConvertAll(arcs, a => a.ToString()), 0, n), out node)) return node;
            }
            return null;
        }

        private List<int> Resolve(string name, int depth)
        {
            if (name == "iso") return new List<int> { 1 };
            KeyValuePair<string, List<int>> def;
            if (depth > 64 || !definitions.TryGetValue(name, out def)) return null;
            List<int> parent = Resolve(def.Key, depth + 1);
            if (parent == null) return null;
            parent.AddRange(def.Value);
            return parent;
        }
    }
}
