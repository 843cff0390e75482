using Xunit;

public class UpgradeTests
{
    [Fact]
    public void UpgradePageOpensOnTankOneAndTheFreeCoinAdPaysForTheUnlock()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("upgrade");
            Assert.Contains("text=Lv.1", Fresh.Cmd("show levelTxt"));
            Assert.Contains("interactable=False", Fresh.Cmd("show upgradeBt"));
            Fresh.Cmd("click getBt");
            Fresh.Cmd("wait 1");
            Assert.Contains("text=300", Fresh.Cmd("show CoinCountText"));
            Fresh.Cmd("click upgradeBt");
            Assert.Contains("text=Lv.2", Fresh.Cmd("show levelTxt"));
            Assert.Contains("text=200", Fresh.Cmd("show CoinCountText"));
        });
    }
}
