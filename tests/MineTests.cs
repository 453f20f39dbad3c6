/*
 * Drives the game through the Play and Steps helpers: each test boots a fresh start, feeds the
 * host tap, drag, wait and key commands, then reads the game's statics (storage, coins, diamonds,
 * saved Database keys) or the screen dump that Show returns as "path: text" lines. Time moves only
 * through wait commands, so each number asserted after a wait is the exact outcome of the scripted
 * durations. Most tests begin from Steps.Working, which buys a workshop slot, pushes the gift
 * timer away and puts one robot of the given level in the mine.
 */
using UnityEngine;
using Xunit;

/// <summary>The mine and the trucks: digging, deliveries, boosts and the bonus spider.</summary>
public class MineTests
{
    [Fact]
    public void Robots_deliver_seconds_times_capacity_to_the_storage()
    {
        var play = Steps.Working(1);
        // Before any delivery there is no road hint; the first second brings a load into storage,
        // shows the hint and sets the TruckInit flag.
        Assert.DoesNotContain("Truck1/hint", play.Show());
        play.Do("wait 1");
        long first = Storage.storage;
        Assert.True(first > 0);
        Assert.Contains("MainCanvas/Truck1/hint: Drag the road to speed up", play.Show());
        Assert.True(Database.Is("TruckInit"));

        // A level 1 robot (4 a second) digs every 2 / 1.2 s.
        play.Do("wait 1.6667");
        // Exactly one dig falls inside this wait, so storage grows by exactly 6.
        Assert.Equal(first + 6, Storage.storage);
        play.Do("wait 1");
        // After another second the saved Storage key and the on-screen amount both equal the live
        // static, so storage is written as it changes.
        Assert.Equal(Storage.storage, Database.GetLong("Storage"));
        Assert.Contains("MainCanvas/Storage/amount: " + Storage.storage, play.Show());
    }

    [Fact]
    public void Trucks_take_turns_turning_full_loads_into_coins()
    {
        var play = Play.Mining();
        // The truck count is written to the save before Return, so the restarted game loads with
        // two trucks.
        Database.SetLong("num_of_trucks", 2);
        play = play.Return();
        Play.Find<Factory>().gift_time = 600;
        play.BuySlot();
        Play.Find<QuickAdd>().robot_number = 5;
        play.Do("tap QuickAdd/Add", "drag MainCanvas/Factory/0 Mine");
        var truck = Play.Find<Truck>();
        long coins = CoinManager.coins;
        var turns = "";
        for (int i = 0; i < 60; i++)
        {
            play.Do("wait 0.5");
            // The turn is appended only when it differs from the last one recorded, so turns lists
            // each change in order, sampled every half second over 30 s.
            if (!turns.EndsWith(truck.turn.ToString())) turns += truck.turn;
        }
        Assert.StartsWith("0120120", turns);
        // Coins arrive in whole loads of 25, and at least six loads land in those 30 s.
        Assert.Equal(0, (CoinManager.coins - coins) % 25);
        Assert.True(CoinManager.coins - coins >= 25 * 6);

        // Trucks run at 0.5 by default; dragging the road sets one truck animation to full speed,
        // and a second later the default is back.
        Assert.Equal(0.5f, truck.anim.speed);
        play.Do("drag Road Road");
        Assert.Equal(1f, truck.anim3.speed);
        play.Do("wait 1");
        Assert.Equal(0.5f, truck.anim.speed);
    }

    [Fact]
    public void A_transport_upgrade_raises_capacity_and_trucks_and_is_kept()
    {
        var play = Steps.Working(3);
        Assert.Contains("MainCanvas/Transport/hint", play.Show());
        play.Do("tap Transport", "wait 0.6", "tap UpgradeMenu(Clone)/Upgrade", "tap UpgradeMenu(Clone)/Confirm/Buy", "wait 0.6");
        Assert.Equal(35, ItemPrice.transport_capecity);
        Assert.Equal(2, TransportUpgrade.num_of_trucks);
        // The upgrade's 250 coins come off the 9000 held at this point.
        Assert.Equal(9000 - 250, CoinManager.coins);
        // Power 16 is above 35 x 2 / 5.
        Assert.Contains("MainCanvas/Transport/hint", play.Show());

        // Leaves exactly 100 coins, too few for the next upgrade, so the dialog NotEnoughCoins
        // opens and the truck count stays at 2.
        CoinManager.GrabCoins(CoinManager.coins - 100);
        play.Do("tap Transport", "wait 0.6", "tap UpgradeMenu(Clone)/Upgrade", "wait 0.6");
        Assert.Contains("NotEnoughCoins(Clone)", play.Show());
        Assert.Equal(2, TransportUpgrade.num_of_trucks);

        // The new Play from Return is discarded, but the statics now belong to that start, so
        // these checks prove both values were loaded from the save.
        play.Return();
        Assert.Equal(2, TransportUpgrade.num_of_trucks);
        Assert.Equal(35, ItemPrice.transport_capecity);
    }

    [Fact]
    public void A_video_boosts_the_mine_five_times_for_a_minute()
    {
        var play = Steps.Working(1);
        play.Do("wait 1");
        var output = play.Do("tap Mine", "wait 0.6", "tap Boost(Clone)/Watch", "wait 1.5");
        Assert.Contains("video ad played", output);
        var screen = play.Show();
        // Five times the level 1 robot's 4 a second gives 20/S.
        Assert.Contains("MainCanvas/Mine/speed: 20/S", screen);
        Assert.Contains("MainCanvas/Mine/booster: Boosted", screen);
        Assert.Contains("MainCanvas/Mine/timer/time: 00:5", screen);
        Assert.DoesNotContain("HighOrder", screen);

        long before = Storage.storage;
        play.Do("wait 1.6667");
        // The same 1.6667 s that added 6 unboosted adds 33 while boosted.
        Assert.Equal(before + 33, Storage.storage);
        // 1.5 + 1.6667 + 57 s is just over the minute, so the boost has run out and the speed is
        // back to 4/S.
        play.Do("wait 57");
        screen = play.Show();
        Assert.Contains("MainCanvas/Mine/speed: 4/S", screen);
        Assert.DoesNotContain("booster", screen);
    }

    [Fact]
    public void Diamonds_buy_two_minutes_of_double_speed()
    {
        var play = Steps.Working(1);
        var truck = Play.Find<Truck>();
        play.Do("tap EarnBoost", "tap EarnBoost");
        // Two taps take the starting 5 diamonds to 4, so only one diamond is spent.
        Assert.Equal(4, DiamondManager.diamonds);
        // Double speed shows as 8/S, the truck animation runs at 1 instead of 0.5, and the timer
        // starts near two minutes.
        Assert.Contains("MainCanvas/Mine/speed: 8/S", play.Show());
        Assert.Contains("MainCanvas/EarnBoost/timer/time: 01:59", play.Show());
        Assert.Equal(1f, truck.anim.speed);
        play.Do("wait 120");
        Assert.Equal(0.5f, truck.anim.speed);
        Assert.Contains("MainCanvas/EarnBoost/price: 1", play.Show());

        // Level 9 makes it cost 2^4 diamonds.
        play.BuySlot();
        Play.Find<QuickAdd>().robot_number = 9;
        play.Do("tap QuickAdd/Add", "wait 0.1", "tap EarnBoost", "wait 0.6");
        Assert.Contains("MainCanvas/EarnBoost/price: 16", play.Show());
        Assert.Contains("NotEnoughDiamonds(Clone)", play.Show());
        // The price of 16 is above the 4 held, so the diamonds are untouched.
        Assert.Equal(4, DiamondManager.diamonds);
    }

    [Fact]
    public void The_spider_gives_diamonds_when_tapped_and_leaves_when_not()
    {
        var play = Play.Mining();
        // No spider is on screen 2.1 s after this tap; the first one the test relies on appears
        // after 80 s.
        play.Do("tap Spider", "wait 2.1");
        Assert.DoesNotContain("Spider", play.Show());
        play.Do("wait 80");
        Assert.Contains("MainCanvas/SpiderTrack/Spider/hint: Tap the spider!", play.Show());
        play.Do("tap Spider", "wait 2.1");
        Assert.DoesNotContain("/Spider", play.Show());
        play.Do("tap VideoReward(Clone)/Watch", "wait 2");
        // The starting 5 diamonds plus 5 from the first spider's video.
        Assert.Equal(10, DiamondManager.diamonds);

        play.Do("wait 80", "tap Spider", "wait 2.1");
        // The second spider offers VideoReward3, whose video adds 3 more.
        Assert.Contains("VideoReward3(Clone)", play.Show());
        play.Do("tap VideoReward3(Clone)/Watch", "wait 2");
        Assert.Equal(13, DiamondManager.diamonds);

        play.Do("wait 80");
        Assert.Contains("MainCanvas/SpiderTrack/Spider [button]", play.Show());
        // Left untapped, the spider is gone within 13.5 s and an interstitial ad is shown.
        var output = play.Do("wait 13.5");
        Assert.Contains("interstitial ad shown", output);
        Assert.DoesNotContain("/Spider", play.Show());
    }

    [Fact]
    public void A_video_gives_diamonds_by_the_best_level()
    {
        var play = Play.Mining();
        play.BuySlot();
        Play.Find<QuickAdd>().robot_number = 7;
        var output = play.Do("tap QuickAdd/Add", "tap GetDiamond", "wait 0.6", "tap VideoReward2(Clone)/Watch", "wait 2");
        Assert.Contains("video ad played", output);
        // With best level 7 the video pays 8 diamonds on top of the starting 5.
        Assert.Equal(5 + 8, DiamondManager.diamonds);
        Assert.DoesNotContain("HighOrder", play.Show());

        // A video closed before its reward.
        play.Do("tap GetDiamond", "wait 0.6");
        var ads = Play.Find<AdController>();
        // Calling the ad handlers directly plays a video that starts and closes with no reward
        // event in between, which makes the game open OnTerminateVideo.
        ads.HandleRewardBasedVideoStarted(null, System.EventArgs.Empty);
        ads.HandleRewardBasedVideoClosed(null, System.EventArgs.Empty);
        play.Do("wait 0.6");
        Assert.Contains("OnTerminateVideo(Clone)", play.Show());
    }

    [Fact]
    public void Cancel_or_the_back_key_stop_the_wait_for_a_loading_video()
    {
        // Both ways out are run on separate fresh starts; either one leaves no video played and
        // the diamonds at the starting 5.
        foreach (var stop in new[] { "tap OnLoadVideo(Clone)/Cancel", "key escape" })
        {
            var play = Play.Mining();
            play.Do("tap GetDiamond", "wait 0.6", "tap VideoReward2(Clone)/Watch", "wait 0.1");
            Assert.Contains("OnLoadVideo(Clone)", play.Show());
            var output = play.Do(stop, "wait 2");
            Assert.DoesNotContain("video ad played", output);
            Assert.Equal(5, DiamondManager.diamonds);
        }
    }
}
