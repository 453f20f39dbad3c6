/*
 * Tests the mining workshop through scripted Play sessions. The workshop is a row of Factory slots
 * that the Workshop helper and Steps.Workshop describe as card names in order. Tests buy slots and
 * robots, merge, move and sell cards, send cards to the Mine and let gifts arrive, then check
 * balances, mine power, saved child_ keys and the shown text. The Workshop helper buys the slots
 * and quick-adds the levels that most tests start from.
 */
using UnityEngine;
using Xunit;

/// <summary>The workshop: slots, robots, merges, moves, sales, the mine's robots and gifts.</summary>
public class WorkshopTests
{
    [Fact]
    public void A_slot_costs_the_factory_price_which_then_rises()
    {
        var play = Play.Mining();
        play.BuySlot();
        // The first slot costs 1000 of the 10000 starting coins.
        Assert.Equal(9000, CoinManager.coins);
        Assert.Equal("AddRobot Tools", Steps.Workshop());
        // The next slot's price has risen to 1000 × 1.4 = 1400.
        Assert.Contains("MainCanvas/Factory/Tools/amount: 1.4 K", play.Show());

        // This leaves 100 coins, too few for the 1400 slot.
        CoinManager.GrabCoins(CoinManager.coins - 100);
        play.BuySlot();
        Assert.Contains("NotEnoughCoins(Clone)/message", play.Show());
        Assert.Equal("AddRobot Tools", Steps.Workshop());

        play.Do("tap NotEnoughCoins(Clone)/Close", "wait 0.3");
        CoinManager.AddCoins(1000000);
        // 1 + 14 slots makes 15 children, and the Tools card then disappears, so no further slot
        // is offered.
        for (int i = 0; i < 14; i++) play.BuySlot();
        Assert.Equal(15, Play.Find<Factory>().transform.childCount);
        Assert.DoesNotContain("Tools", Steps.Workshop());
    }

    [Fact]
    public void The_shop_sells_reached_levels_for_coins_and_higher_ones_for_diamonds()
    {
        var play = Play.Mining();
        play.BuySlot();
        play.BuySlot();
        // The two slots cost 1000 + 1400, leaving 7600. The shop is opened from slot 1, which the
        // first purchase fills.
        play.Do("tap MainCanvas/Factory/1", "wait 0.6");
        var shop = play.Show();
        Assert.Contains("SelectRobot(Clone)/Robot1/coin/price: 100", shop);
        Assert.Contains("SelectRobot(Clone)/Robot2/gem/price: 2", shop);
        Assert.DoesNotContain("Robot2/coin", shop);

        play.Do("tap SelectRobot(Clone)/Robot1/coin", "wait 0.1");
        Assert.Equal("AddRobot Profile1 Tools", Steps.Workshop());
        // 7600 − 100 = 7500, and the next Robot1 price rises to 110.
        Assert.Equal(7500, CoinManager.coins);
        Assert.Contains("SelectRobot(Clone)/Robot1/coin/price: 110", play.Show());

        play.Do("tap SelectRobot(Clone)/Robot2/gem", "wait 0.1");
        // The gem purchase takes the one remaining free slot, 0, and 5 − 2 leaves 3 diamonds.
        Assert.Equal("Profile2 Profile1 Tools", Steps.Workshop());
        Assert.Equal(3, DiamondManager.diamonds);
    }

    [Fact]
    public void A_purchase_needs_the_coins_the_diamonds_and_a_free_slot()
    {
        var play = Play.Mining();
        play.BuySlot();
        CoinManager.GrabCoins(CoinManager.coins - 50);
        // 50 coins is below Robot1's 100 price.
        play.Do("tap AddRobot(Clone)", "wait 0.6", "tap SelectRobot(Clone)/Robot1/coin", "wait 0.6");
        Assert.Contains("NotEnoughCoins(Clone)", play.Show());
        play.Do("tap SelectRobot(Clone)/Robot4/gem", "wait 0.6");
        Assert.Contains("NotEnoughDiamonds(Clone)", play.Show());
        Assert.Equal("AddRobot Tools", Steps.Workshop());

        // Robot3 costs 4 of the 5 diamonds. The second tap finds the only slot taken, so NoSpace
        // is shown.
        play.Do("tap SelectRobot(Clone)/Robot3/gem", "wait 0.1", "tap SelectRobot(Clone)/Robot3/gem", "wait 0.6");
        Assert.Equal("Profile3 Tools", Steps.Workshop());
        Assert.Equal(1, DiamondManager.diamonds);
        Assert.Contains("NoSpace(Clone)", play.Show());
    }

    [Fact]
    public void Coin_prices_stay_pinned_to_the_highest_mine_power_after_a_restart()
    {
        var play = Steps.Working(3);
        play.Do("tap MainCanvas/Factory/0", "wait 0.2", "drag MainCanvas/Factory/0 Bin", "wait 1");
        play = play.Return();
        // Gifts are held off here too, so the nine purchases find free slots.
        Play.Find<Factory>().gift_time = 600;
        CoinManager.AddCoins(1000000);
        for (int i = 0; i < 8; i++) play.BuySlot();
        play.Do("tap AddRobot(Clone)", "wait 0.6");
        // The eighth purchase passes 200 and pins the price at 8 x 16; the ninth keeps it.
        for (int i = 0; i < 9; i++) play.Do("tap SelectRobot(Clone)/Robot1/coin", "wait 0.1");
        Assert.Contains("SelectRobot(Clone)/Robot1/coin/price: 128", play.Show());
        Assert.True(Database.Is("dlt"));
    }

    [Fact]
    public void Quick_add_keeps_the_level_in_range_and_needs_a_free_slot()
    {
        var play = Play.Mining();
        // Pre at level 1 stays at 1, and 30 taps of Next stop at 25.
        play.Do("tap QuickAdd/Pre");
        Assert.Equal(1, Play.Find<QuickAdd>().robot_number);
        for (int i = 0; i < 30; i++) play.Do("tap QuickAdd/Next");
        Assert.Contains("MainCanvas/QuickAdd/robot: Robot 25", play.Show());
        play.Do("tap QuickAdd/Pre", "tap QuickAdd/Add", "wait 0.6");
        Assert.Contains("NoSpace(Clone)", play.Show());

        play.Do("tap NoSpace(Clone)/Close", "wait 0.3");
        play.BuySlot();
        play.Do("tap QuickAdd/Add", "wait 0.2");
        // Pre from 25 gives 24, and the card fills the newly bought slot.
        Assert.Equal("Profile24 Tools", Steps.Workshop());
    }

    /// <summary>
    /// Buys the given number of slots, then quick-adds one card per level, in order, into the free
    /// slots. The final wait lets the added cards settle before a test acts.
    /// </summary>
    public static Play Workshop(int slots, params int[] robots)
    {
        var play = Play.Mining();
        // No gift comes in the way while the workshop is set up.
        Play.Find<Factory>().gift_time = 600;
        CoinManager.AddCoins(1000000);
        for (int i = 0; i < slots; i++) play.BuySlot();
        foreach (var level in robots)
        {
            // The level is set directly, skipping the Pre and Next bounds.
            Play.Find<QuickAdd>().robot_number = level;
            play.Do("tap QuickAdd/Add");
        }
        play.Do("wait 0.2");
        return play;
    }

    [Fact]
    public void Two_cards_of_a_level_merge_into_the_next_in_the_target_place()
    {
        var play = Workshop(3, 4, 4);
        play.Do("drag MainCanvas/Factory/0 MainCanvas/Factory/1", "wait 2");
        // The merged level 5 card lands in the target slot 1, and the dragged slot 0 goes back to
        // an empty AddRobot.
        Assert.Equal("AddRobot Profile5 AddRobot Tools", Steps.Workshop());
        Assert.Equal(1, Database.GetLong("achievement5"));
        Assert.Equal(5, RobotProfile.max_robot);
        Assert.Equal(5, PlayerRank.current_amount);
        Assert.Contains("RateUs(Clone)", play.Show());
    }

    [Fact]
    public void No_merge_across_levels_or_with_a_working_card()
    {
        var play = Workshop(3, 1, 2, 1);
        play.Do("drag MainCanvas/Factory/0 MainCanvas/Factory/1");
        Assert.Equal("Profile1 Profile2 Profile1 Tools", Steps.Workshop());
        // Slot 2 goes to work in the mine. Dropping a same-level card onto it, or dragging it onto
        // one, leaves the layout unchanged.
        play.Do("drag MainCanvas/Factory/2 Mine", "drag MainCanvas/Factory/0 MainCanvas/Factory/2", "wait 0.5");
        Assert.Equal("Profile1 Profile2 Profile1 Tools", Steps.Workshop());
        play.Do("drag MainCanvas/Factory/2 MainCanvas/Factory/0", "wait 0.5");
        Assert.Equal("Profile1 Profile2 Profile1 Tools", Steps.Workshop());
        Assert.Equal(1, Database.GetLong("achievement2"));
    }

    [Fact]
    public void A_card_dropped_on_an_empty_slot_takes_its_place()
    {
        var play = Workshop(3, 1);
        play.Do("drag MainCanvas/Factory/0 MainCanvas/Factory/2", "wait 0.5");
        Assert.Equal("AddRobot AddRobot Profile1 Tools", Steps.Workshop());
        // The saved child_name keys follow the move, so the layout survives a restart.
        Assert.Equal("AddRobot", Database.GetString("child_name_0"));
        Assert.Equal("Profile1", Database.GetString("child_name_2"));
    }

    [Fact]
    public void A_card_dropped_on_the_bin_is_sold_for_its_price()
    {
        var play = Workshop(2, 3, 1);
        long coins = CoinManager.coins;
        play.Do("drag MainCanvas/Factory/0 Bin", "wait 0.5");
        Assert.Equal("AddRobot Profile1 Tools", Steps.Workshop());
        // Selling pays the level 3 robot's price from ItemPrice.RobotCoast.
        Assert.Equal(coins + ItemPrice.RobotCoast(3), CoinManager.coins);
        play.Do("wait 1.5");
        // The bin is gone again 1.5 s after the sale.
        Assert.DoesNotContain("Bin", play.Show());
    }

    [Fact]
    public void A_card_dropped_on_the_mine_works_there_until_tapped()
    {
        var play = Workshop(2, 3, 2);
        play.Do("drag MainCanvas/Factory/1 Mine", "drag MainCanvas/Factory/0 Mine");
        var mine = Play.Find<Mine>();
        // A level 2 robot gives 8 and a level 3 gives 16, so the total is 24. The first robot
        // dropped in holds the first place in the mine.
        Assert.Equal(24, mine.power);
        Assert.Contains("MainCanvas/Mine/robots: 2", play.Show());
        Assert.Contains("MainCanvas/Mine/speed: 24/S", play.Show());
        Assert.Equal("Robot2(Clone)", mine.real_mine.GetChild(0).GetChild(0).name);
        Assert.Equal(1, Play.Find<RobotProfile>().state);

        play.Do("tap MainCanvas/Factory/1", "wait 0.5");
        // Tapping the level 2 card calls it back: 24 − 8 = 16. Its working status is saved as 0.
        Assert.Equal(16, mine.power);
        Assert.Equal(0, mine.real_mine.GetChild(0).childCount);
        Assert.Contains("MainCanvas/Mine/robots: 1", play.Show());
        Assert.Equal(0, Database.GetLong("child_status_1"));
    }

    [Fact]
    public void A_full_mine_takes_no_more_robots()
    {
        var play = Workshop(9, 1, 1, 1, 1, 1, 1, 1, 1, 1);
        for (int i = 0; i < 9; i++) play.Do("drag MainCanvas/Factory/" + i + " Mine");
        // The mine holds at most 8 robots, so the ninth card stays idle with state 0.
        Assert.Equal(8, Play.Find<Mine>().num_of_robots);
        Assert.Equal(0, Play.Find<Factory>().transform.GetChild(8).GetComponent<RobotProfile>().state);
    }

    [Fact]
    public void A_gift_fills_a_free_slot_and_opens_into_a_robot_by_the_best_level()
    {
        var play = Workshop(1);
        // Setting the countdown to the full gift interval brings a gift within the next 10
        // seconds, and it takes the one free slot.
        Play.Find<Factory>().gift_time = ItemPrice.gift;
        Database.SetLong("rorbotlevel", 7);
        play.Do("wait 10");
        Assert.Equal("GiftRobot Tools", Steps.Workshop());
        play.Do("tap GiftRobot(Clone)", "wait 0.2");
        Assert.Equal("Profile3 Tools", Steps.Workshop());
        Assert.Equal(11, ItemPrice.gift);
        // After the gift opens, the interval reads 11 and the countdown restarts from about that
        // value.
        Assert.InRange(Play.Find<Factory>().gift_time, 10, 11);

        // With GiftTime saved as 50, the sale frees the slot for the next gift. That gift opens by
        // itself 5 seconds later, and the following interval is 60.
        Database.SetLong("GiftTime", 50);
        play.Do("drag MainCanvas/Factory/0 Bin", "wait 11.5");
        Assert.Equal("GiftRobot Tools", Steps.Workshop());
        play.Do("wait 5");
        Assert.Equal("Profile3 Tools", Steps.Workshop());
        Assert.Equal(60, ItemPrice.gift);
    }
}
