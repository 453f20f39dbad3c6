/*
 * Exercises the Mining scene's other features (quests, achievements, rank, profile, sound,
 * sharing, rating, dialogs, log and scrolling backgrounds) through host commands, checking both
 * the screen dump and the statics or saved keys behind it. Tests that call Return restart on the
 * same prefs file, which is how they show a value is kept in the save and not only in memory. Some
 * set Database keys or call game statics directly to reach a state faster than play would.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The jobs behind the Mining scene's other buttons and dialogs.</summary>
public class ScreenTests
{
    [Fact]
    public void Twenty_digs_complete_a_daily_quest_for_diamonds()
    {
        var play = Steps.Working(3);
        Assert.Contains("MainCanvas/Quest [button]", play.Show());
        // 26 s with a level 3 robot working brings the daily dig count to 20, which lights the
        // badge with one finished quest.
        play.Do("wait 26");
        Assert.Equal(20, Database.GetLong("daily3"));
        Assert.Contains("MainCanvas/Quest/Badge/count: 1", play.Show());

        play.Do("tap Quest", "wait 0.6");
        var quests = play.Show();
        Assert.Contains("Quest(Clone)/Daily/0/progress: 20/20", quests);
        Assert.Contains("Quest(Clone)/Daily/2/progress: 0/20", quests);
        play.Do("tap Quest(Clone)/Daily/0/claim", "wait 0.1");
        // The claim adds 4 diamonds to the starting 5; after it, row 2 reads Claimed and the badge
        // is gone.
        Assert.Equal(5 + 4, DiamondManager.diamonds);
        Assert.Contains("Quest(Clone)/Daily/2/done: Claimed", play.Show());
        Assert.DoesNotContain("Badge", play.Show());

        // A claimed row pays once, also in a dialog opened again.
        play.Do("tap Quest(Clone)/Daily/2/claim", "tap Quest(Clone)/Close", "wait 0.6", "tap Quest", "wait 0.6");
        // Claiming row 2 before and after closing and reopening the dialog leaves the diamonds at
        // 9.
        play.Do("tap Quest(Clone)/Daily/2/claim", "wait 0.1");
        Assert.Equal(5 + 4, DiamondManager.diamonds);
        Assert.DoesNotContain("Badge", play.Show());
    }

    [Fact]
    public void Robots_made_of_a_level_reach_the_achievement_goals()
    {
        var play = Steps.Working(3);
        Play.Find<QuickAdd>().robot_number = 1;
        play.BuySlot();
        // Ten level 1 robots are made and dragged to the bin, which finishes the first achievement
        // and lights the badge.
        for (int i = 0; i < 10; i++) play.Do("tap QuickAdd/Add", "drag MainCanvas/Factory/1 Bin");
        Assert.Contains("MainCanvas/Quest/Badge/count: 1", play.Show());

        play.Do("tap Quest", "wait 0.6");
        var rows = play.Show();
        Assert.Contains("Quest(Clone)/Achievements/0/progress: 10/10", rows);
        Assert.Contains("Quest(Clone)/Achievements/3/progress: 0/10", rows);
        Assert.DoesNotContain("Achievements/2/mark", rows);
        Assert.Contains("Achievements/3/mark", rows);
        // There are 25 achievement rows; the check above shows row 3 marked and row 2 not.
        Assert.Equal(25, Play.Find<AchivementLoader>().transform.childCount);

        play.Do("tap Quest(Clone)/Achievements/0/claim", "wait 0.1");
        // The claim pays 1 diamond on the starting 5, and the row's next goal is 50.
        Assert.Equal(6, DiamondManager.diamonds);
        Assert.Contains("Quest(Clone)/Achievements/0/progress: 10/50", play.Show());
        Assert.DoesNotContain("Badge", play.Show());
    }

    [Fact]
    public void The_tenth_robot_of_a_level_counts_before_the_quest_button_shows()
    {
        var play = WorkshopTests.Workshop(10);
        play.Do("tap AddRobot(Clone)", "wait 0.6");
        // Eleven buys are tapped; the workshop ends with 11 children and the NoSpace dialog shows.
        for (int i = 0; i < 11; i++) play.Do("tap SelectRobot(Clone)/Robot1/coin", "wait 0.1");
        play.Do("wait 0.6");
        Assert.Contains("NoSpace(Clone)", play.Show());
        Assert.Equal(11, Play.Find<Factory>().transform.childCount);

        // Writing the level key straight to the Database and waiting one step is enough for the
        // badge to count an achievement.
        Database.SetLong("rorbotlevel", 3);
        play.Do("wait 0.1");
        Assert.Contains("MainCanvas/Quest/Badge/count: 1", play.Show());
    }

    [Fact]
    public void Merges_raise_the_rank_which_pays_diamonds()
    {
        var play = Play.Mining();
        Play.Find<Factory>().gift_time = 600;
        CoinManager.AddCoins(100000);
        for (int i = 0; i < 4; i++) play.BuySlot();
        Play.Find<QuickAdd>().robot_number = 5;
        for (int i = 0; i < 4; i++) play.Do("tap QuickAdd/Add");
        // This key is set before the merges so it is in place while the rank rises.
        Database.SetLong("quota_rate_us", 2);
        // 1.5^5 points for each level 6 made: 7, then 14 of the target 10.
        play.Do("drag MainCanvas/Factory/0 MainCanvas/Factory/1", "drag MainCanvas/Factory/2 MainCanvas/Factory/3", "wait 2");
        Assert.Equal(2, PlayerRank.rank);
        // 14 points less the target of 10 leaves 4 toward the new target of 20.
        Assert.Equal(4, PlayerRank.current_amount);
        Assert.Equal(20, PlayerRank.target_amount);
        Assert.Contains("MainCanvas/Rank/rank: 2", play.Show());

        // A merge that made the best level opens RankUp after 3 s.
        Assert.DoesNotContain("RankUp(Clone)", play.Show());
        play.Do("wait 1");
        Assert.Contains("RankUp(Clone)/rank: 2", play.Show());
        // Above level 5 the reward is 2^(level - 4).
        Assert.Contains("RankUp(Clone)/reward: 4", play.Show());
        // The reward of 4 for level 6 is added to the starting 5.
        Assert.Equal(5 + 4, DiamondManager.diamonds);

        play.Do("tap RankUp(Clone)/Close", "wait 0.3", "tap Rank", "wait 0.6");
        Assert.Contains("Rank(Clone)/rank: 2", play.Show());
        // The rank bar fills 4 / 20 = 0.2.
        Assert.Equal(0.2f, Play.Find<MyRank>().img.fillAmount);
    }

    [Fact]
    public void A_name_of_three_letters_and_a_picture_are_kept()
    {
        var play = Play.Mining();
        play.Do("tap Profile", "wait 0.6", "set ProfileSetting(Clone)/name Al", "tap ProfileSetting(Clone)/Close", "wait 0.6");
        // A two-letter name is not taken, so the default name stays.
        Assert.Contains("MainCanvas/Profile/player: MR Cool", play.Show());

        play.Do("tap Profile", "wait 0.6", "set ProfileSetting(Clone)/name Alice", "tap Pictures", "tap Pic3");
        Assert.Equal("Pic/3", Play.Find<UpdateProfilePic>().img.sprite.name);
        play.Do("tap ProfileSetting(Clone)/Close", "wait 0.6");
        Assert.Contains("MainCanvas/Profile/player: Alice", play.Show());

        play = play.Return();
        Assert.Contains("MainCanvas/Profile/player: Alice", play.Show());
        // Both name and picture index survive the restart.
        Assert.Equal(3, PlayerProfile.pic_index);
    }

    [Fact]
    public void Sound_switches_and_volumes_apply_and_are_restored()
    {
        var play = Play.Mining();
        play.Do("tap Sound/music", "set Sound/fx/volume 0.4", "set Sound/all/volume 0.5", "tap Sound/all");
        var music = Play.Find<BackgroundMusic>().GetComponent<AudioSource>();
        // With music off, all sound off and the fx and all sliders moved, the music source is
        // disabled, the volumes take these values and audio is paused.
        Assert.False(music.enabled);
        Assert.Equal(0.25f, music.volume);
        Assert.Equal(0.2f, Play.Find<AudioManager>().GetComponent<AudioSource>().volume);
        Assert.True(AudioListener.pause);
        // The music volume slider is not shown while music is off.
        Assert.DoesNotContain("Sound/music/volume", play.Show());

        play = play.Return();
        music = Play.Find<BackgroundMusic>().GetComponent<AudioSource>();
        Assert.False(music.enabled);
        Assert.Equal(0.25f, music.volume);
        Assert.Equal(0.2f, Play.Find<AudioManager>().GetComponent<AudioSource>().volume);
        Assert.True(AudioListener.pause);
        // After Return every setting comes back, the fx slider included.
        Assert.Contains("MainCanvas/Sound/fx/volume [slider] 0.4", play.Show());

        play.Do("tap Sound/all", "tap Sound/music", "set Sound/music/volume 0.6");
        Assert.False(AudioListener.pause);
        Assert.True(music.enabled);
        // Switching all sound and music back on unpauses audio and re-enables the music source at
        // its new volume.
        Assert.Equal(0.15f, music.volume);
    }

    [Fact]
    public void Sharing_sends_an_intent_and_rating_opens_the_store()
    {
        var play = Play.Mining();
        var store = "https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en";
        var output = play.Do("tap Setting", "wait 0.6", "tap ShareText");
        // The text share goes out as an ACTION_SEND intent whose text ends with the store address.
        Assert.Contains("startActivity android.content.Intent{action=ACTION_SEND, type=text/plain, EXTRA_SUBJECT=Idle mining, EXTRA_TEXT=Come and dig with me! " + store + "}", output);

        output = play.Do("tap ShareImage", "wait 2.2");
        Assert.Contains("startActivity android.content.Intent.createChooser{android.content.Intent{action=ACTION_SEND, type=image/png, EXTRA_STREAM=android.net.Uri.parse{file://", output);
        // The picture share writes its screenshot into the prefs folder, which serves as the
        // persistent data path.
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(play.prefs), "screenshot.png.png")));

        Assert.Contains("open url: " + store, play.Do("tap Setting(Clone)/Rate"));
    }

    [Fact]
    public void The_rate_prompt_shows_twice_until_a_cancel_gives_one_back()
    {
        var play = Play.Mining();
        RateUs.Check(4);
        RateUs.Check(5);
        RateUs.Check(6);
        RateUs.Check(7);
        play.Do("wait 1.2");
        // Four checks in a row leave two RateUs dialogs open after 1.2 s.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<RateUs>().Length);
        play.Do("tap RateUs(Clone)/Cancel", "wait 0.3");
        // A cancel writes 1 to quota_rate_us, after which Check(5) opens two dialogs again.
        Assert.Equal(1, Database.GetLong("quota_rate_us"));
        RateUs.Check(5);
        play.Do("wait 0.6");
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<RateUs>().Length);
    }

    [Fact]
    public void Dialogs_open_one_at_a_time_and_escape_closes_them_or_quits()
    {
        var play = Play.Mining();
        play.Do("tap GetDiamond", "tap Setting");
        // A dialog tapped while another is opening does not appear at once; after 0.6 s both are
        // shown.
        Assert.DoesNotContain("Setting(Clone)", play.Show());
        play.Do("wait 0.6");
        Assert.Contains("VideoReward2(Clone)", play.Show());
        Assert.Contains("Setting(Clone)", play.Show());

        // The back key waits out the half second after an open.
        play.Do("key escape", "wait 0.5", "key escape", "wait 0.6");
        Assert.DoesNotContain("Setting(Clone)", play.Show());
        // Two more escapes close VideoReward2 and, with nothing left open, bring up the Quit
        // dialog.
        play.Do("key escape", "wait 0.6", "key escape", "wait 0.6");
        Assert.Contains("Quit(Clone)", play.Show());
        Assert.DoesNotContain("VideoReward2(Clone)", play.Show());

        Dialog.Open("Pause");
        play.Do("wait 0.1");
        // The Pause dialog pauses audio while open, and closing it unpauses.
        Assert.True(AudioListener.pause);
        play.Do("tap Pause(Clone)/Close", "wait 0.6");
        Assert.False(AudioListener.pause);

        // The test expects Run to return false once Exit is tapped.
        Assert.False(Phone.Run("tap Quit(Clone)/Exit"));
    }

    [Fact]
    public void The_badge_sums_quest_and_achievement_counts_and_keeps_them()
    {
        var play = Steps.Working(3);
        for (int i = 0; i < 10; i++) Achivement.AddAchievement(2);
        for (int i = 0; i < 20; i++) DailyQuest.AddDigg(2);
        // Ten level 2 achievements and twenty level 2 digs each finish one goal, so the badge
        // reads 2, and it still reads 2 after the restart.
        Assert.Contains("MainCanvas/Quest/Badge/count: 2", play.Show());
        play = play.Return();
        Assert.Contains("MainCanvas/Quest/Badge/count: 2", play.Show());
    }

    [Fact]
    public void The_log_shows_the_last_five_messages()
    {
        var play = Play.Mining();
        for (int i = 1; i <= 6; i++) Log.Show("m" + i);
        // Six messages in, only the last five show, oldest first.
        Assert.Contains("MainCanvas/Log: m2 | m3 | m4 | m5 | m6", play.Show());
    }

    [Fact]
    public void The_backgrounds_scroll_and_wrap()
    {
        var play = Play.Mining();
        var sky = Play.Find<Tile>().GetComponent<MeshRenderer>().material;
        var rocks = Play.Find<offseteditor>().mat;
        float x = sky.mainTextureOffset.x, y = rocks.mainTextureOffset.y;
        play.Do("wait 0.2");
        // In 0.2 s the sky moves 0.004 to the left and the rocks 0.2 upward.
        Assert.Equal(x - 0.004f, sky.mainTextureOffset.x, 3);
        Assert.Equal(y + 0.2f, rocks.mainTextureOffset.y, 3);
        // Invariant keeps a decimal point in the command; waiting 0.85 - y more takes the rocks to
        // y + 1.05, which wraps to about 0.05.
        play.Do(FormattableString.Invariant($"wait {0.85f - y}"));
        Assert.InRange(rocks.mainTextureOffset.y, 0f, 0.1f);
    }
}
