using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Tests
{
    public class H9Scratch
    {
        readonly ITestOutputHelper o; public H9Scratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Probe()
        {
            Game.Start("MainScene");
            PlayerPrefs.SetInt("Tutorial", 1);
            Random.InitState(3);
            Game.Run("load Level", "wait 1", "click PlayContinueMissionButton", "wait 1", "click HatCategory", "click hat4");
            Player.SendNative("ZenvirixAndroidInApps", "InAppBought", "unlock_all_items#0");
            Game.Run("wait 0.1", "key Escape");
            int n = Debug.messages.Count;
            Game.Run("click PopUpShop/ButtonClose", "click hat4", "wait 0.5");
            o.WriteLine(string.Join("\n", Debug.messages.Skip(n)));
            o.WriteLine(Example.Host.Show(Game.Find("Hat")));
            o.WriteLine(ClothesManager.instance.CheckHowManuHits() + " / " + ClothesManager.resultItems.Count + " " + string.Join(",", ClothesManager.resultItems.Select(i => i.name)));
        }
    }
}
