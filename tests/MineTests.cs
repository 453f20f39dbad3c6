using UnityEngine;
using Xunit;

/// <summary>The mine and the trucks: digging, deliveries, boosts and the bonus spider.</summary>
public class MineTests
{
    // The Mining scene with one robot of the level working in the mine.
    static Play Digging(int level)
    {
        var play = Play.Mining();
        Play.Find<Factory>().gift_time = 600;
        play.BuySlot();
        Play.Find<QuickAdd>().robot_number = level;
        play.Do("tap QuickAdd/Add", "drag MainCanvas/Factory/0 Mine");
        return play;
    }

    [Fact]
    public void J13_robots_deliver_seconds_times_capacity_to_the_storage()
    {
        var play = Digging(1);
        Assert.DoesNotContain("Truck1/hint", play.Show());
        play.Do("wait 1");
        long first = Storage.storage;
        Assert.True(first > 0);
        Assert.Contains("MainCanvas/Truck1/hint: Drag the road to speed up", play.Show());
        Assert.True(Database.Is("TruckInit"));

        // A level 1 robot (4 a second) digs every 2 / 1.2 s.
        play.Do("wait 1.6667");
        Assert.Equal(first + 6, Storage.storage);
        play.Do("wait 1");
        Assert.Equal(Storage.storage, Database.GetLong("Storage"));
        Assert.Contains("MainCanvas/Storage/amount: " + Storage.storage, play.Show());
    }

    [Fact]
    public void J14_trucks_take_turns_turning_full_loads_into_coins()
    {
        var play = Play.Mining();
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
            if (!turns.EndsWith(truck.turn.ToString())) turns += truck.turn;
        }
        Assert.StartsWith("0120120", turns);
        Assert.Equal(0, (CoinManager.coins - coins) % 25);
        Assert.True(CoinManager.coins - coins >= 25 * 6);

        Assert.Equal(0.5f, truck.anim.speed);
        play.Do("drag Road Road");
        Assert.Equal(1f, truck.anim3.speed);
        play.Do("wait 1");
        Assert.Equal(0.5f, truck.anim.speed);
    }
}
