/*
 * Runs xUnit tests of a game's start by driving a scripted Play session with text commands
 * ("wait", "tap", "key", "drag"). Each test then checks the active Engine.scene, saved Database
 * keys and the coin and diamond balances. Returning makes a session and then writes save keys. The
 * splash route reads those keys on the first wait, so a test can force the daily reward, the
 * offline earnings or the plain mining scene. Play.Return and Restart start the game again on the
 * same save, which the later tests use to check what is kept.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: the Splash's routes, the daily reward, offline earnings, balances, the
/// tutorial and a second start.</summary>
public class StartTests
{
    // A saved game last played today, minutes ago, with the given mine power.
    static Play Returning(long minutes, float power, long last_day = 0)
    {
        // The keys are written after the Play is made and still decide the route, because routing
        // happens during the first wait. previous_day defaults to today, so no reward is due.
        // total_minuts is set back by minutes to give the offline time.
        var play = new Play();
        Database.Set("next_play");
        Database.SetLong("previous_day", last_day > 0 ? last_day : Splash.GetTimeStamp(DateTime.Now));
        Database.SetLong("total_minuts", OfflineEarning.GetMinuts() - minutes);
        Database.SetFloat("power", power);
        return play;
    }

    [Fact]
    public void The_splash_routes_by_first_start_day_and_earning()
    {
        var play = new Play();
        // With no save the splash is still up at 0.9 s and gone by 1.2 s, and a first start goes
        // straight to mining.
        play.Do("wait 0.9");
        Assert.Equal("Splash", Engine.scene);
        play.Do("wait 0.3");
        Assert.Equal("Mining", Engine.scene);
        Assert.True(Database.Is("next_play") && Database.Is("skip1"));

        // An old last_day makes the daily reward due before anything else.
        Returning(10, 8, 20200101).Do("wait 1.2");
        Assert.Equal("DailyReward", Engine.scene);
        // A whole coin earned opens the earnings, half a coin does not.
        Returning(10, 1).Do("wait 1.2");
        // 10 minutes at power 1 earns 10 × 1 / 10 = 1 coin.
        Assert.Equal("OfflineEarning", Engine.scene);
        // 10 minutes at power 0.5 earns 0.5, so the splash goes on to mining.
        Returning(10, 0.5f).Do("wait 1.2");
        Assert.Equal("Mining", Engine.scene);
    }

    [Fact]
    public void A_first_session_of_seconds_earns_nothing_offline()
    {
        var play = Steps.Working(1);
        play.Do("wait 5");
        // The restart comes seconds later, so no whole minute counts and the claim leads straight
        // to mining.
        play = play.Restart();
        play.Do("wait 1.2");
        Assert.Equal("DailyReward", Engine.scene);
        play.Do("tap Claim", "wait 1.2");
        Assert.Equal("Mining", Engine.scene);
    }

    [Fact]
    public void The_claim_pays_the_day_marks_it_and_keeps_quests_once()
    {
        var play = Returning(10, 8, 20200101);
        Database.Set("skip1");
        Database.SetLong("daily3", 5);
        // With no Day key this is the first day's claim.
        play.Do("wait 1.2", "tap Claim", "wait 0.3");
        Assert.Equal(6, DiamondManager.diamonds);
        Assert.Equal(2, Play.Find<RewardItem>().state);
        Assert.Equal(1, Database.GetLong("Day"));
        // previous_day becomes today, so the reward is not offered again on the same day.
        Assert.Equal(Splash.GetTimeStamp(DateTime.Now), Database.GetLong("previous_day"));
        play.Do("wait 1");
        // After the claim the earnings follow, since 10 minutes at power 8 is 8 coins.
        Assert.Equal("OfflineEarning", Engine.scene);
        Assert.Equal(5, Database.GetLong("daily3"));
        Assert.False(Database.HasKey("skip1"));
    }

    [Fact]
    public void Escape_claims_the_seventh_day_and_erases_quest_progress()
    {
        // Zero offline minutes means no earnings screen after this claim.
        var play = Returning(0, 8, 20200101);
        Database.SetLong("Day", 6);
        Database.SetLong("daily3", 5);
        // Escape on the reward screen claims just as the button does.
        play.Do("wait 1.2", "key escape", "wait 1.2");
        Assert.Equal(12, DiamondManager.diamonds);
        // After the seventh day Day wraps back to 0.
        Assert.Equal(0, Database.GetLong("Day"));
        Assert.False(Database.HasKey("daily3"));
        Assert.Equal("Mining", Engine.scene);
    }

    [Fact]
    public void Offline_earning_pays_minutes_times_power_over_ten()
    {
        var play = Returning(120, 0.5f);
        play.Do("wait 1.2");
        // 120 minutes × 0.5 / 10 = 6 coins.
        Assert.Contains("Canvas/OfflineEarning/amount: +6", play.Show());
        play.Do("tap Claim", "wait 1.2");
        Assert.Equal(10006, CoinManager.coins);
        // total_minuts is moved to now, so the same minutes are not paid twice.
        Assert.Equal(OfflineEarning.GetMinuts(), Database.GetLong("total_minuts"));
        Assert.Equal("Mining", Engine.scene);
    }

    [Fact]
    public void The_starting_balance_is_granted_once_shown_and_saved()
    {
        var play = Play.Mining();
        play.Do("wait 0.6");
        Assert.Contains("MainCanvas/Coins/amount: 10 K", play.Show());
        Assert.Contains("MainCanvas/Diamonds/amount: 5", play.Show());
        Assert.Contains("coins:10000;", File.ReadAllText(play.prefs));
        // Asking for more than the balance fails and takes nothing.
        Assert.False(CoinManager.GrabCoins(10001));
        Assert.False(DiamondManager.GrabDiamonds(6));

        // On the next start coins keep their saved 10000 rather than being granted again, and
        // diamonds rise by one.
        play.Return();
        Assert.Equal(10000, CoinManager.coins);
        Assert.Equal(6, DiamondManager.diamonds);
    }

    [Fact]
    public void The_tutorial_follows_the_player_and_resumes_after_a_restart()
    {
        var play = Play.Mining(tutorial: true);
        Assert.True(TutorialHandler.active);
        play.Do("tap Begin");
        play.BuySlot();
        Assert.Equal(2, Database.GetLong("TutorialState"));
        play.Do("tap AddRobot(Clone)", "wait 0.6", "tap SelectRobot(Clone)/Robot1/coin", "wait 0.1");
        Assert.Equal(4, Database.GetLong("TutorialState"));

        // Step 4 resumes at step 5 on the next start.
        play = play.Return();
        play.BuySlot();
        play.Do("tap AddRobot(Clone)", "wait 0.6", "tap SelectRobot(Clone)/Robot1/coin", "wait 0.1");
        Assert.Equal(9, Database.GetLong("TutorialState"));
        play.Do("tap SelectRobot(Clone)/Close", "wait 0.3", "drag MainCanvas/Factory/0 MainCanvas/Factory/1");
        play.Do("tap GetDiamond", "wait 0.6", "tap Close", "wait 0.3");
        Assert.Equal(12, Database.GetLong("TutorialState"));
        play.Do("drag MainCanvas/Factory/1 Mine", "wait 3", "drag Road Road");
        Assert.Equal(15, Database.GetLong("TutorialState"));
        Assert.False(TutorialHandler.active);
    }

    [Fact]
    public void A_second_start_brings_the_saved_game_back()
    {
        var play = Play.Mining();
        play.BuySlot();
        play.BuySlot();
        // Add, Next, Add puts a level 1 and a level 2 card in slots 0 and 1, and the level 2 card
        // goes to work in the mine.
        play.Do("tap QuickAdd/Add", "tap QuickAdd/Next", "tap QuickAdd/Add", "drag MainCanvas/Factory/1 Mine", "wait 60");
        long coins = CoinManager.coins, diamonds = DiamondManager.diamonds, storage = Storage.storage;

        play = play.Return();
        Assert.Equal("Profile1 Profile2 Tools", Steps.Workshop());
        var mine = Play.Find<Mine>();
        // The restored level 2 robot gives power 8, as in the mine test.
        Assert.Equal(8, mine.power);
        Assert.Equal("Robot2(Clone)", mine.real_mine.GetChild(0).GetChild(0).name);
        // Two slots bought raise the slot price from 1000 to 1000 × 1.4 × 1.4 = 1960.
        Assert.Contains("MainCanvas/Factory/Tools(Clone)/amount: 1.96 K", play.Show());
        Assert.Equal(coins, Database.GetLong("coins"));
        Assert.Equal(diamonds + 1, DiamondManager.diamonds);
        Assert.Equal(storage, Database.GetLong("Storage"));

        // The restored robot is called back like any other.
        play.Do("tap MainCanvas/Factory/1", "wait 0.2");
        Assert.Equal(0, mine.power);
    }
}
