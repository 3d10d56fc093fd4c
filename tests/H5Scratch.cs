using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Tests
{
    public class H5Scratch
    {
        readonly ITestOutputHelper o; public H5Scratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Missions()
        {
            Game.Start("Level");
            PlayerPrefs.SetInt("Tutorial", 1);
            for (int seed = 1; seed <= 12; seed++)
            {
                UnityEngine.Random.InitState(seed);
                Game.Run("load Level", "wait 0.1");
                o.WriteLine(seed + ": " + string.Join(" ", ClothesManager.resultItems.Select(i => i.name + "/" + i.itemLockType)) + "  cats " + string.Join("", ClothesManager.resultCategories));
            }
            o.WriteLine(string.Join("\n", Game.Errors().Take(3)));
        }
    }
}
