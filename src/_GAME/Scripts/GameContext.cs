/*
 * Global context giving the path of the local remote-config JSON file under streaming assets.
 */
using System.IO;
using UnityEngine;

namespace _GAME.Scripts
{
    public class GameContext
    {
        public static GameContext Ins { get; } = new GameContext();

        public string localConfigPath => Path.Combine(Application.streamingAssetsPath, LocalFile.RemoteConfig + ".json");
    }
}
