/*
 * Builds each dialog as a GameObject tree in code and registers a factory for it under its
 * "Dialogs/..." path, so the objects exist only once the factory is called. Every factory starts
 * from Popup, adds the dialog's own component, fills its fields with child texts, images and
 * objects, and binds buttons to its methods, so a component is made before any button that calls
 * it. Phone.Boot runs Register after Prefabs.Register.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialogs that Dialog.Open loads from Resources "Dialogs/NAME", built in code.
/// </summary>
public static class DialogPrefabs
{
    public static void Register()
    {
        // These dialogs have no component of their own: each is a bare Popup whose message is its
        // name, so NoSpace shows the text "NoSpace".
        foreach (var m in new[] { "NoSpace", "NotEnoughCoins", "NotEnoughDiamonds", "OnFailedVideo", "OnTerminateVideo", "Pause" })
        {
            string name = m;
            Engine.RegisterPrefab("Dialogs/" + name, () => Popup(name, name));
        }
        Engine.RegisterPrefab("Dialogs/OnLoadVideo", () =>
        {
            // No Close button: Cancel is the only exit, and it carries both CancelVideo and
            // CloseTheDialog.
            var root = Popup("OnLoadVideo", "Loading video", false);
            var cancel = Make.Button("Cancel", root.transform);
            Make.Add<CancelVideo>(cancel.gameObject);
            Make.Add<CloseTheDialog>(cancel.gameObject);
            return root;
        });
        // The video dialogs differ only in name and price: Boost passes 10, so WatchVideo.price is
        // 10 and the reward text reads "10".
        Engine.RegisterPrefab("Dialogs/Boost", () => Video("Boost", 10));
        Engine.RegisterPrefab("Dialogs/VideoReward", () => Video("VideoReward", 5));
        Engine.RegisterPrefab("Dialogs/VideoReward2", () => Video("VideoReward2", 2));
        Engine.RegisterPrefab("Dialogs/VideoReward3", () => Video("VideoReward3", 3));
        Engine.RegisterPrefab("Dialogs/Factory", Factory);
        Engine.RegisterPrefab("Dialogs/SelectRobot", SelectRobot);
        Engine.RegisterPrefab("Dialogs/Quit", () =>
        {
            var root = Popup("Quit", "Leave the mine?");
            // Added first, as the Exit button's listener is its exit method.
            var quit = Make.Add<Quit>(root);
            Make.Button("Exit", root.transform, quit.exit);
            return root;
        });
        Engine.RegisterPrefab("Dialogs/Setting", () =>
        {
            var root = Popup("Setting");
            var rate = Make.Add<RateUs>(root);
            // One button per type, ShareText or ShareImage; Make.Add runs the setter at once, so
            // each ShareReview keeps the type of its own pass.
            foreach (var type in new[] { ShareReview.ShareType.text, ShareReview.ShareType.image })
            {
                var share = Make.Button(type == ShareReview.ShareType.text ? "ShareText" : "ShareImage", root.transform);
                Make.Add<ShareReview>(share.gameObject, s =>
                {
                    s.shareType = type;
                    s.subject = "Idle mining";
                    s.ShareMessage = "Come and dig with me!";
                });
            }
            Make.Button("Rate", root.transform, rate.RateUsNow);
            return root;
        });
        Engine.RegisterPrefab("Dialogs/ProfileSetting", ProfileSetting);
        Engine.RegisterPrefab("Dialogs/Quest", () =>
        {
            var root = Popup("Quest");
            Make.Add<DailyQuestLoader>(Make.Obj("Daily", root.transform));
            Make.Add<AchivementLoader>(Make.Obj("Achievements", root.transform));
            return root;
        });
        Engine.RegisterPrefab("Dialogs/Rank", () =>
        {
            var root = Popup("Rank");
            Make.Add<MyRank>(root, r =>
            {
                r.rank = Make.Text("rank", root.transform);
                r.img = Make.Image("progress", root.transform);
            });
            return root;
        });
        Engine.RegisterPrefab("Dialogs/RankUp", () =>
        {
            var root = Popup("RankUp", "Rank up!");
            Make.Add<RankUp>(root, r =>
            {
                // The reward text starts at "3"; r.rank gets the SetNumber added to the rank text,
                // not the Text.
                r.rank_reward = Make.Text("reward", root.transform, "3");
                r.rank = Make.Add<SetNumber>(Make.Text("rank", root.transform).gameObject);
            });
            return root;
        });
        Engine.RegisterPrefab("Dialogs/RateUs", () =>
        {
            // As with OnLoadVideo, there is no Close button: Cancel calls rate.Cancel and also
            // carries CloseTheDialog.
            var root = Popup("RateUs", "Do you like the game?", false);
            var rate = Make.Add<RateUs>(root);
            var cancel = Make.Button("Cancel", root.transform, rate.Cancel);
            Make.Add<CloseTheDialog>(cancel.gameObject);
            Make.Button("Rate", root.transform, rate.RateUsNow);
            return root;
        });
        Engine.RegisterPrefab("Dialogs/UpgradeMenu", UpgradeMenu);
    }

    /// <summary>A dialog's root: PopUp and an Animator, a message, and a close button.</summary>
    static GameObject Popup(string name, string message = null, bool close = true)
    {
        var root = Make.Obj(name);
        Make.Add<PopUp>(root);
        Make.Animator(root);
        if (message != null) Make.Text("message", root.transform, message);
        // The Close button gets no click listener; closing rests on its CloseTheDialog component.
        if (close) Make.Add<CloseTheDialog>(Make.Button("Close", root.transform).gameObject);
        return root;
    }

    /// <summary>
    /// The canceled and not-available notices start inactive, the reward text shows the price, and
    /// the Watch button calls OnSuccess and is kept by its transform.
    /// </summary>
    static GameObject Video(string name, long price)
    {
        var root = Popup(name, "Watch a video");
        var watch = Make.Add<WatchVideo>(root);
        watch.price = price;
        watch.reward_amount = Make.Text("reward", root.transform, price.ToString());
        watch.video_canceled = Make.Obj("canceled", root.transform, false);
        watch.video_not_available = Make.Obj("not_available", root.transform, false);
        watch.btn = Make.Button("Watch", root.transform, watch.OnSuccess).transform;
        return root;
    }

    static GameObject Factory()
    {
        var root = Popup("Factory", "Buy a workshop slot");
        // Made before FactoryPurchase so the setter can take this button's Image and bind Buy to
        // it.
        var buy = Make.Button("Buy", root.transform);
        Make.Add<FactoryPurchase>(root, f =>
        {
            f.label = Make.Text("price", root.transform);
            f.hlg = Make.Add<HorizontalLayoutGroup>(root);
            f.img = buy.GetComponent<Image>();
            buy.onClick.AddListener(f.Buy);
        });
        return root;
    }

    static GameObject SelectRobot()
    {
        var root = Popup("SelectRobot");
        Make.Add<SelectRobot>(root);
        // Rows Robot1 to Robot25; robo_index uses the same 1-based number, so Robot7 has
        // robo_index 7.
        for (int i = 1; i <= 25; i++)
        {
            var row = Make.Obj("Robot" + i, root.transform);
            var board = Make.Add<RobotBoard>(row);
            board.robo_index = i;
            board.image = Make.Image("image", row.transform);
            board.sn = Make.Add<SetNumber>(Make.Text("level", row.transform).gameObject);
            board.speed = Make.Text("speed", row.transform);
            // The coin button starts inactive and the gem button active; both call Buy, and each
            // has its own price text under it.
            var coin = Make.Button("coin", row.transform, board.Buy, false);
            board.coast = Make.Text("price", coin.transform);
            board.buy_with_coin = coin.gameObject;
            var gem = Make.Button("gem", row.transform, board.Buy);
            board.coast2 = Make.Text("price", gem.transform);
            board.buy_with_gem = gem.gameObject;
        }
        return root;
    }

    static GameObject ProfileSetting()
    {
        var root = Popup("ProfileSetting");
        var drawer = Make.Obj("Drawer", root.transform);
        var setting = Make.Add<ProfileSetting>(root, p =>
        {
            p.anim = Make.Animator(drawer);
            p.hide = Make.Text("hint", root.transform, "Choose a picture").gameObject;
            p.rank = Make.Text("rank", root.transform);
            p.img = Make.Image("progress", root.transform);
            p.total_earning = Make.Text("earning", root.transform);
            p.player_name_input = Make.Add<InputField>(Make.Obj("name", root.transform));
        });
        // Bound after Make.Add returns, when player_name_input is set, so each edit of the name
        // calls UpdateText.
        setting.player_name_input.onValueChanged.AddListener(delegate { setting.UpdateText(); });
        Make.Button("Pictures", root.transform, setting.OpenDrawer);
        // Tiles Pic0 to Pic5; Make.Add runs the setter before the loop moves on, so each
        // PicSelector keeps its own i, from 0 to 5.
        for (int i = 0; i <= 5; i++)
        {
            var tile = Make.Button("Pic" + i, drawer.transform);
            Make.Add<PicSelector>(tile.gameObject, p =>
            {
                p.pic_index = i;
                p.check = Make.Text("check", tile.transform, "selected").gameObject;
                p.check.SetActive(false);
            });
        }
        Make.Add<UpdateProfilePic>(Make.Obj("Profile", root.transform), u =>
        {
            u.img = Make.Image("picture", u.transform);
            u.text = Make.Text("player", u.transform);
            u.total = Make.Text("total", u.transform);
        });
        return root;
    }

    static GameObject UpgradeMenu()
    {
        var root = Popup("UpgradeMenu", "Transport");
        // Starts inactive; it holds the question text and the Buy and Cancel buttons, and is kept
        // as u.g.
        var confirm = Make.Obj("Confirm", root.transform, false);
        var upgrade = Make.Button("Upgrade", root.transform);
        var menu = Make.Add<UpgradeMenu>(root, u =>
        {
            u.num_of_trucks = Make.Text("trucks", root.transform);
            u.capacity = Make.Text("capacity", root.transform);
            u.price = Make.Text("price", upgrade.transform);
            u.lvl = Make.Text("level", root.transform);
            u.price2 = Make.Text("question", confirm.transform);
            u.g = confirm;
            u.img = upgrade.GetComponent<Image>();
        });
        upgrade.onClick.AddListener(menu.Upgrade);
        Make.Button("Buy", confirm.transform, menu.Buy);
        Make.Button("Cancel", confirm.transform, menu.Cancel);
        return root;
    }
}
