using Nova.SampleFrameWork.Utilities;
using ProgramInfo.Entity;
using ProgramInfo.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ProgramInfo
{
    /// <summary>
    /// Reads a firmware's ini and gives the labels of its function cells.
    /// </summary>
    public static class DetailsOperation
    {
        /// <summary>
        /// Reads [Program] into the result, [Function] into programFile.IniInfo.functions and
        /// [Chip] into programFile.ChipSupports. A missing section gives an empty list.
        /// </summary>
        public static DetailInfo GetDetails(ProgramFile programFile)
        {
            var ini = ReadIni(programFile.FileIniPath);
            var program = Section(ini, "Program").ToDictionary(p => p.Key, p => p.Value);
            string Value(string key) => program.TryGetValue(key, out var value) ? value : "";

            // 0x02000231,5=1,Chip version: address and bit, then enable and name.
            programFile.IniInfo = new IniInfo
            {
                functions = Section(ini, "Function").Select(p =>
                {
                    var address = p.Key.Split(',');
                    var value = p.Value.Split(new[] { ',' }, 2);
                    return new Function
                    {
                        Byte = address[0].Trim(),
                        Bit = byte.Parse(address[1]),
                        Enable = value[0].Trim() == "1",
                        NameEn = value.Length > 1 ? value[1].Trim() : ""
                    };
                }).ToList()
            };
            // IC5153=0x5153,1.2.0: name, then code and an optional version.
            programFile.ChipSupports = Section(ini, "Chip").Select(p =>
            {
                var value = p.Value.Split(',');
                return new IniChipInfo
                {
                    ChipName = p.Key,
                    ChipCode = value[0].Trim(),
                    ChipVersion = value.Length > 1 ? value[1].Trim() : null
                };
            }).ToList();

            return new DetailInfo
            {
                ProgarmName = Value("Name"),
                ProgarmVerStr = Value("Version"),
                ProgarmTypeStr = Value("Type"),
                ProgarmTypeName = Value("TypeName"),
                ProgarmDescribe = Value("Describe"),
                ProgarmTime = Value("Time")
            };
        }

        /// <summary>
        /// A cell's label: NameEn, else the default label of Resources.resx under "Byte_Bit", else "".
        /// A function that is not enabled gets a leading "_", which the grid shows grey.
        /// </summary>
        public static string GetLangResource(Function fun)
        {
            var text = string.IsNullOrEmpty(fun.NameEn)
                ? Resources.ResourceManager.GetString(fun.Byte + "_" + fun.Bit, Resources.Culture) ?? ""
                : fun.NameEn;
            return text.Length > 0 && !fun.Enable ? "_" + text : text;
        }

        /// <summary>
        /// Each section's key=value lines, in file order. Blank lines and ";" comments are skipped.
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, string>>> ReadIni(string path)
        {
            var ini = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);
            List<KeyValuePair<string, string>> section = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                var equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new List<KeyValuePair<string, string>>();
                    ini[line.Substring(1, line.Length - 2).Trim()] = section;
                }
                else if (section != null && !line.StartsWith(";") && equals > 0)
                {
                    section.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
                }
            }
            return ini;
        }

        private static List<KeyValuePair<string, string>> Section(Dictionary<string, List<KeyValuePair<string, string>>> ini, string name)
        {
            return ini.TryGetValue(name, out var section) ? section : new List<KeyValuePair<string, string>>();
        }
    }
}
