/*
 * Builds the four scenes as object trees in code and registers each builder by name; Phone.Boot
 * then loads Splash. Canvas gives each UI scene its Dialog, HighOrder and AudioManager, and Coins
 * and Diamonds add the tagged balance containers. Mining wires the game: one Mine is shared by the
 * storage, transport, trucks, booster and tutorial, and one Truck is shared by the two Truck2
 * helpers and the road. Each component is created before the buttons and fields that point at it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes that Application.LoadLevel opens by name, built in code.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Splash is one object with its Splash component and nothing else.
        Engine.RegisterScene("Splash", () => Make.Add<Splash>(Make.Obj("Splash")));
        Engine.RegisterScene("DailyReward", DailyReward);
        Engine.RegisterScene("OfflineEarning", OfflineEarning);
        Engine.RegisterScene("Mining", Mining);
    }

    // What every scene's canvas holds: the dialogs, the balances and the sound effects.
    static Transform Canvas(string name)
    {
        var canvas = Make.Obj(name).transform;
        // HighOrder is the canvas's first child; as its last step, Mining moves child 0 to the
        // end.
        var high = Make.Obj("HighOrder", canvas);
        Make.Add<Dialog>(Make.Obj("Dialog", canvas), d =>
        {
            d.main_canvas = canvas;
            d.high_order_canvas = high.transform;
        });
        Make.Add<AudioManager>(Make.Obj("AudioManager", canvas));
        return canvas;
    }

    static void Coins(Transform canvas)
    {
        // The container is tagged CoinContainer and its amount text CoinText; the text starts
        // empty.
        var coins = Make.Obj("Coins", canvas, true, "CoinContainer");
        Make.Animator(coins);
        Make.Text("amount", coins.transform, "", "CoinText");
        Make.Add<CoinManager>(coins);
    }

    static void Diamonds(Transform canvas)
    {
        var diamonds = Make.Obj("Diamonds", canvas, true, "DiamondContainer");
        Make.Animator(diamonds);
        Make.Text("amount", diamonds.transform, "", "DiamondText");
        Make.Add<DiamondManager>(diamonds);
    }

    static void DailyReward()
    {
        var canvas = Canvas("Canvas");
        Diamonds(canvas);
        var days = Make.Obj("DailyReward", canvas);
        // Seven days, Day1 to Day7; Make.Add runs the setter before the loop goes on, so Day3's
        // amount text starts as "3", with its Today mark hidden, and grey and white as the off and
        // on colours.
        for (int i = 1; i <= 7; i++)
        {
            var day = Make.Obj("Day" + i, days.transform);
            Make.Add<RewardItem>(day, r =>
            {
                r.background = Make.Add<Image>(day);
                r.reawrd_amount = Make.Text("amount", day.transform, i.ToString());
                r.available = Make.Text("today", day.transform, "Today").gameObject;
                r.available.SetActive(false);
                r.color_off = new Color(0.5f, 0.5f, 0.5f);
                r.color_on = Color.white;
            });
        }
        // Added after the days exist; the Claim button sits on the canvas and calls Claim.
        var reward = Make.Add<DailyReward>(days);
        reward.btn = Make.Button("Claim", canvas, reward.Claim).gameObject;
    }

    static void OfflineEarning()
    {
        var canvas = Canvas("Canvas");
        // This scene shows only coins, while DailyReward shows only diamonds.
        Coins(canvas);
        var earning = Make.Add<OfflineEarning>(Make.Obj("OfflineEarning", canvas), o =>
        {
            // o.transform is the OfflineEarning object, so the amount text is its child.
            o.show_amount = Make.Text("amount", o.transform);
        });
        earning.btn = Make.Button("Claim", earning.transform, earning.Claim).gameObject;
    }

    static void Mining()
    {
        // The camera carries the MainCamera tag and an AudioSource.
        var camera = Make.Obj("Main Camera", null, true, "MainCamera");
        Make.Add<Camera>(camera);
        Make.Add<AudioSource>(camera);
        Make.Add<Tile>(Make.Add<MeshRenderer>(Make.Obj("Sky")).gameObject);
        Make.Add<offseteditor>(Make.Add<MeshRenderer>(Make.Obj("Rocks")).gameObject);

        var canvas = Canvas("MainCanvas");
        Make.Add<ItemPrice>(Make.Obj("ItemPrice", canvas));
        Coins(canvas);
        Diamonds(canvas);
        Make.Add<Log>(Make.Text("Log", canvas).gameObject);
        Make.Add<AudioSource>(Make.Add<BackgroundMusic>(Make.Obj("BackgroundMusic", canvas)).gameObject);
        Make.Add<AdController>(Make.Obj("AdController", canvas));
        Make.Add<PlayerProfile>(Make.Obj("PlayerProfile", canvas));

        // The Setting button hosts GamePlay and its Animator; it is made first because the Rank,
        // Profile, Quest and GetDiamond buttons call GamePlay methods.
        var bar = Make.Button("Setting", canvas);
        var game = Make.Add<GamePlay>(bar.gameObject, g => g.anim = Make.Animator(bar.gameObject));
        var rank = Make.Button("Rank", canvas, game.Rank);
        Make.Add<PlayerRank>(rank.gameObject, r =>
        {
            r.anim = Make.Animator(rank.gameObject);
            r.img = Make.Image("progress", rank.transform);
            r.txt = Make.Text("rank", rank.transform);
        });
        var profile = Make.Button("Profile", canvas, game.ProfileSetting);
        Make.Add<UpdateProfilePic>(profile.gameObject, u =>
        {
            u.img = profile.GetComponent<Image>();
            u.text = Make.Text("player", profile.transform);
        });
        // The Quest button starts inactive; QuestEnableAt holds it, and its badge is a child, so
        // the badge is hidden along with it.
        var quest = Make.Button("Quest", canvas, game.Quest, false);
        Make.Add<QuestEnableAt>(Make.Obj("QuestEnableAt", canvas), q => q.quest = quest.gameObject);
        // The counter wakes with the scene; its badge shows once the Quest button does.
        var badge = Make.Obj("Badge", quest.transform);
        Make.Add<NotificationCounter>(Make.Obj("NotificationCounter", canvas), n =>
        {
            n.img = badge.transform;
            n.count_txt = Make.Text("count", badge.transform);
        });
        Make.Button("GetDiamond", canvas, game.GetDiamond);

        var factory = Make.Obj("Factory", canvas);
        var workshop = Make.Add<Factory>(factory);
        // The workshop's first Tools button comes from the prefab builder and is moved under
        // Factory; CardRecorder points at the Factory component.
        Prefabs.Tools().transform.parent = factory.transform;
        Make.Add<CardRecorder>(factory, c => c.factory = workshop);
        // The bin starts inactive with its Sell label; CheckDrag holds it.
        var bin = Make.Obj("Bin", canvas, false);
        Make.Animator(bin);
        Make.Add<DeleteAdapter>(bin);
        Make.Text("label", bin.transform, "Sell");
        Make.Add<CheckDrag>(Make.Obj("CheckDrag", canvas), c => c.g = bin);

        var quick = Make.Obj("QuickAdd", canvas);
        var add = Make.Add<QuickAdd>(quick, q =>
        {
            // The chooser starts on robot 1, shown as "Robot 1".
            q.robot_number = 1;
            q.txt = Make.Text("robot", quick.transform, "Robot 1");
        });
        Make.Button("Pre", quick.transform, add.Pre);
        Make.Button("Next", quick.transform, add.Next);
        Make.Button("Add", quick.transform, add.Add);

        var mine_button = Make.Button("Mine", canvas);
        var mine = Make.Add<Mine>(mine_button.gameObject);
        // Tapping the mine calls call_boost.
        mine_button.onClick.AddListener(mine.call_boost);
        var slots = Make.Obj("slots", mine.transform);
        // Eight empty slots, slot0 to slot7, kept as real_mine.
        for (int i = 0; i < 8; i++) Make.Obj("slot" + i, slots.transform);
        mine.real_mine = slots.transform;
        mine.display_robot = Make.Text("robots", mine.transform, "0");
        mine.mine_speed = Make.Text("speed", mine.transform, "0/S");
        mine.earning_slider = Make.Image("earning", mine.transform);
        // The boost hint, hider, Boosted text and both timers start hidden; each timer keeps its
        // time text as a child.
        mine.boost_btn = Make.Text("boost", mine.transform, "Tap to boost").gameObject;
        mine.boost_btn.SetActive(false);
        mine.hider = Make.Obj("hider", mine.transform, false);
        mine.booster = Make.Text("booster", mine.transform, "Boosted").gameObject;
        mine.booster.SetActive(false);
        mine.timer = Make.Obj("timer", mine.transform, false);
        mine.timer_txt = Make.Text("time", mine.timer.transform);
        mine.timer2 = Make.Obj("timer2", mine.transform, false);
        mine.timer_txt2 = Make.Text("time", mine.timer2.transform);
        Make.Add<BoosterSimulator>(Make.Obj("BoosterSimulator", canvas), b =>
        {
            // The drills child starts inactive.
            b.go = Make.Obj("drills", b.transform, false);
            b.mn = mine;
        });

        var storage = Make.Obj("Storage", canvas);
        Make.Add<Storage>(storage, s =>
        {
            s.txt = Make.Text("amount", storage.transform);
            s.mn = mine;
        });

        var transport = Make.Button("Transport", canvas);
        var upgrade = Make.Add<TransportUpgrade>(transport.gameObject, t =>
        {
            t.m = mine;
            t.mine_level = Make.Text("mine_level", transport.transform);
            t.transport_level = Make.Text("transport_level", transport.transform);
            t.capacity = Make.Text("capacity", transport.transform);
            t.amount = Make.Text("amount", transport.transform);
            t.upgrade_hint = Make.Text("hint", transport.transform, "Upgrade!").gameObject;
            t.check = Make.Obj("check", transport.transform);
            t.text = Make.Obj("text", transport.transform);
        });
        transport.onClick.AddListener(upgrade.Open);
        // Set after TransportUpgrade is made, so the mine and the upgrade each point at the other.
        mine.tu = upgrade;

        var truck1 = Make.Obj("Truck1", canvas);
        var truck2 = Make.Obj("Truck2", canvas);
        var truck3 = Make.Obj("Truck3", canvas);
        // All three trucks play the "Truck" controller; the Truck on Truck1 holds all three
        // Animators, and the two Truck2 helpers point back at it and at the mine, with the one on
        // Truck3 marked as third.
        var truck = Make.Add<Truck>(truck1, t =>
        {
            t.anim = Make.Animator(truck1, "Truck");
            t.anim2 = Make.Animator(truck2, "Truck");
            t.anim3 = Make.Animator(truck3, "Truck");
            t.btn_boost = Make.Text("hint", truck1.transform, "Drag the road to speed up").gameObject;
            t.btn_boost.SetActive(false);
            t.speed = Make.Image("speed", truck1.transform);
        });
        truck.t1 = Make.Add<Truck2>(truck2, t => { t.m = mine; t.truck = truck; });
        truck.t2 = Make.Add<Truck2>(truck3, t => { t.m = mine; t.truck = truck; t.is_third = true; });
        mine.truck = truck;
        // A drag on Road calls truck.ondrag through DragRelay; a drag command in Phone sends four
        // drag events, so it calls ondrag four times.
        Make.Add<DragRelay>(Make.Obj("Road", canvas), r => r.on_drag = truck.ondrag);

        var boost = Make.Button("EarnBoost", canvas);
        Make.Animator(boost.gameObject);
        Make.Add<EarnBoost>(boost.gameObject, e =>
        {
            e.img1 = boost.GetComponent<Image>();
            e.fill2 = Make.Image("fill", boost.transform);
            e.txt = Make.Text("price", boost.transform);
            // The time text sits inside a timer object that starts inactive.
            e.timer = Make.Text("time", Make.Obj("timer", boost.transform, false).transform);
        });

        // Spider runs on its track; the clips bring the tappable spider on and off the screen.
        var track = Make.Obj("SpiderTrack", canvas);
        var spider = Make.Button("Spider", track.transform, null, false);
        Make.Add<ClipShows>(track, c => c.target = spider.gameObject);
        var bonus = Make.Add<Spider>(track, s =>
        {
            s.anim = Make.Animator(track, "Spider");
            s.g = Make.Text("hint", spider.transform, "Tap the spider!").gameObject;
            s.g.SetActive(false);
        });
        // Tapping the spider calls bonus.Reward.
        spider.onClick.AddListener(bonus.Reward);

        var tutorial = Make.Obj("Tutorial", canvas);
        // The tutorial steps start inactive and hold the Begin button and the hand image.
        var steps = Make.Obj("TutorialCanvas", tutorial.transform, false);
        var handler = Make.Add<TutorialHandler>(tutorial, t =>
        {
            t.tutorial_canva = steps;
            t.tutorial_animation = Make.Animator(steps);
            t.m = mine;
            t.t = truck;
        });
        Make.Button("Begin", steps.transform, handler.Begin);
        Make.Add<TutorialHelper>(Make.Image("hand", steps.transform).gameObject);

        // Last, so that saved sound settings apply after Dialog wakes and before the players start.
        var sound = Make.Obj("Sound", canvas);
        // One button per sound type, named all, music and fx by the enum's ToString, each with a
        // volume child carrying a Slider that SoundManager keeps as slider.
        foreach (var type in new[] { SoundManager.SoundType.all, SoundManager.SoundType.music, SoundManager.SoundType.fx })
        {
            var toggle = Make.Button(type.ToString(), sound.transform);
            var volume = Make.Obj("volume", toggle.transform);
            Make.Add<Slider>(volume);
            Make.Add<SoundManager>(toggle.gameObject, s =>
            {
                s.sound_type = type;
                s.off = Make.Sprite("UI/sound_off");
                s.slider = volume;
            });
        }
        // Dialogs show above everything else.
        canvas.GetChild(0).SetAsLastSibling();
    }
}
