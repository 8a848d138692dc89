// Stand-in for the maker's ChipCommon library. The versions it knows come from ChipVersions.txt
// beside the host program, one line a version: code in hex, type, main, sub, build
// ("0x2153,0,2,1,0"). With no file it knows none.
using ChipCommon.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ChipCommon.Helper
{
    public static class ChipVersionHelper
    {
        public static List<ChipVersionInfo> GetChipVersionsByCode(int code, int type)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChipVersions.txt");
            if (!File.Exists(path))
            {
                return new List<ChipVersionInfo>();
            }
            return File.ReadAllLines(path)
                .Select(line => line.Split(','))
                .Where(p => p.Length == 5 && Convert.ToInt32(p[0].Trim(), 16) == code && int.Parse(p[1]) == type)
                .Select(p => new ChipVersionInfo { MainVer = int.Parse(p[2]), SubVer = int.Parse(p[3]), BuildVer = int.Parse(p[4]) })
                .ToList();
        }

        public static string GetVersionStr(ChipVersionInfo version)
        {
            return version == null ? "" : $"{version.MainVer}.{version.SubVer}.{version.BuildVer}";
        }
    }
}
