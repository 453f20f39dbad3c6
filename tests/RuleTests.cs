/*
 * Checks number formatting, price steps and the saved key table by calling the game's static
 * helpers directly, with no scene loaded. The tests that call new Play() do so only for its side
 * effects: the statics go back to their first values and an empty prefs file is opened, so prices
 * and the Database start as on a first start.
 */
using Xunit;

/// <summary>The game's own rules that need no scene: number formats, prices and the saved table.</summary>
public class RuleTests
{
    [Fact]
    public void Cash_shortens_with_a_suffix_and_at_most_two_decimals()
    {
        Assert.Equal("999", ItemPrice.Cash(999));
        Assert.Equal("1.5 K", ItemPrice.Cash(1500));
        // 12345 gives 12.34 K, not 12.35 K, and whole values such as 2 M drop their decimals.
        Assert.Equal("12.34 K", ItemPrice.Cash(12345));
        Assert.Equal("2 M", ItemPrice.Cash(2000000));
        Assert.Equal("3 B", ItemPrice.Cash(3000000000));
        // 1e15 already takes the AA suffix.
        Assert.Equal("1 AA", ItemPrice.Cash(1000000000000000));
    }

    [Fact]
    public void CashRound_keeps_the_unit_and_CashRound2_finer_steps()
    {
        Assert.Equal(999, ItemPrice.CashRound(999));
        // CashRound keeps one significant digit: 1499 goes to 1000 and 2600000 to 3000000.
        Assert.Equal(1000, ItemPrice.CashRound(1499));
        Assert.Equal(3000000, ItemPrice.CashRound(2600000));
        // CashRound2 keeps more digits: 12346 goes to 12350, while 1234567 goes to 1230000.
        Assert.Equal(12350, ItemPrice.CashRound2(12346));
        Assert.Equal(1230000, ItemPrice.CashRound2(1234567));
    }

    [Fact]
    public void Price_upgrades_follow_their_steps()
    {
        new Play();
        ItemPrice.UpgradeFactory();
        Assert.Equal(1400, ItemPrice.factory);
        ItemPrice.UpgradeFactory();
        // Each factory upgrade multiplies the price by 1.4: 1400 to 1960.
        Assert.Equal(1960, ItemPrice.factory);

        ItemPrice.UpgradeTransportCapecity();
        Assert.Equal(35, ItemPrice.transport_capecity);
        ItemPrice.UpgradeTransportCapecity();
        Assert.Equal(55, ItemPrice.transport_capecity);

        ItemPrice.UpgradeAchievement(2);
        Assert.Equal(50, ItemPrice.GetMaxAchievement(2));
        ItemPrice.UpgradeAchievement(2);
        ItemPrice.UpgradeAchievement(2);
        // The goal for achievement 2 goes to 50 after one upgrade and 500 after three.
        Assert.Equal(500, ItemPrice.GetMaxAchievement(2));

        ItemPrice.UpgradeRankTarget();
        Assert.Equal(20, ItemPrice.GetRankTarget());
        ItemPrice.UpgradeRewardPrice();
        Assert.Equal(360, ItemPrice.RewardPrice());
    }

    [Fact]
    public void Robot_prices_rise_by_a_growing_step_until_pinned_to_the_mine_power()
    {
        new Play();
        CardRecorder.max_power = 30;
        ItemPrice.UpgradeRobot(1);
        // Each robot upgrade adds a tenth: 110, then 121; InitRobot doubles the level below, so
        // 242 and 484.
        Assert.Equal(110, ItemPrice.RobotCoast(1));
        ItemPrice.UpgradeRobot(1);
        Assert.Equal(121, ItemPrice.RobotCoast(1));
        ItemPrice.InitRobot(2);
        Assert.Equal(242, ItemPrice.RobotCoast(2));
        ItemPrice.InitRobot(3);
        Assert.Equal(484, ItemPrice.RobotCoast(3));

        // Past both 200 and 8 x max power the price is pinned there.
        for (int i = 0; i < 10; i++) ItemPrice.UpgradeRobot(1);
        // 240 is 8 x the max power of 30.
        Assert.Equal(240, ItemPrice.RobotCoast(1));
        Assert.True(Database.Is("dlt"));
    }

    [Fact]
    public void Database_round_trips_its_table_through_one_string()
    {
        new Play();
        Database.SetLong("a", 1);
        Database.SetString("b", "x");
        Database.Set("flag");
        // The table is written as key:value pairs joined by semicolons, a set flag stored as 1.
        Assert.Equal("a:1;b:x;flag:1", Database.GetMasterString());
        Assert.Equal("x", Database.GetTable("a:1;b:x")["b"]);

        Database.Set("flag", false);
        // Setting a flag to false removes the key rather than storing 0.
        Assert.False(Database.HasKey("flag"));
        Database.SetMasterString("c:7");
        Assert.Equal(7, Database.GetLong("c"));
        // SetMasterString replaces the whole table, so a is gone and its fallback of 5 comes back.
        Assert.Equal(5, Database.GetLong("a", 5));

        // An unreadable number reads as 0, not as the fallback.
        Database.SetString("c", "seven");
        Assert.Equal(0, Database.GetLong("c", 5));
        Database.Reset();
        // After Reset the table writes as an empty string.
        Assert.Equal("", Database.GetMasterString());
    }
}
