using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the player on a scene with a fresh data folder, as a new user would.</summary>
    static class Scene
    {
        public static string Start(string scene, double pace = 0)
        {
            var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Player.Pace = pace;
            Player.Start(scene, data);
            return data;
        }
    }
}
