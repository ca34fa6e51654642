using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Utility
{
    /// <summary>
    /// The Resources folders under the game's root folder (e.g. "Assets") that hold the given folder.
    /// </summary>
    public static List<string> LoadAllPrefabsForLookup(string folder, string root)
    {
        string rootPath = Path.Combine(Path.GetDirectoryName(Application.dataPath), root);
        return Directory.GetDirectories(rootPath, "Resources", SearchOption.AllDirectories)
            .Where(directory => Directory.Exists(Path.Combine(directory, folder)))
            .ToList();
    }
}
