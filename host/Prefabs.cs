/*
 * Registers the animator controllers as named assets and the other prefabs as factories under
 * their Resources paths. A controller is a RuntimeAnimatorController whose clips, built by Clip,
 * carry a length, a loop flag and timed events naming methods; the prefab factories build their
 * trees and set component fields the way an inspector would. Each robot id from 1 to 25 gets a
 * profile card factory and a miner factory.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Resources prefabs and animator controllers, built in code.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        // Trucks: "Get" brings the truck back, "Fill" loads it, sells the load and ends the turn.
        var truck = new RuntimeAnimatorController();
        // Get runs 2 s with ResetTruck at its end; Fill runs 4 s with events at 0.2, 2 and 4 s.
        truck.clips["Get"] = Clip(2f, false, (2f, "ResetTruck"));
        truck.clips["Fill"] = Clip(4f, false, (0.2f, "Filled1"), (2f, "MakeIncome"), (4f, "TurnIsFinished"));
        Engine.RegisterAsset("Truck", truck);

        // Miner robots dig in a loop and carry their ore to the storage.
        var miner = new RuntimeAnimatorController();
        // The miner's default clip is 2 s long and loops, with four events at 0.1, 0.5, 1 and 1.5
        // s.
        miner.default_clip = Clip(2f, true, (0.1f, "PlayPartical"), (0.5f, "StartWalk"), (1f, "InitTransport"), (1.5f, "StopWalk"));
        Engine.RegisterAsset("Miner", miner);

        // The spider: "get" brings it on the screen, "back" and "reward" take it off.
        var spider = new RuntimeAnimatorController();
        // Appear fires at time 0, and Disappear fires at the end of back (1 s) or reward (0.5 s);
        // these are the method names of ClipShows, which the Mining scene puts on the spider's
        // track.
        spider.clips["get"] = Clip(1f, false, (0f, "Appear"));
        spider.clips["back"] = Clip(1f, false, (1f, "Disappear"));
        spider.clips["reward"] = Clip(0.5f, false, (0.5f, "Disappear"));
        Engine.RegisterAsset("Spider", spider);

        // Scenes.Mining also calls Tools directly for the workshop's first button.
        Engine.RegisterPrefab("Prefabs/Tools", Tools);
        Engine.RegisterPrefab("Prefabs/AddRobot", () =>
        {
            var b = Make.Button("AddRobot", null);
            Make.Add<AddRobot>(b.gameObject, a => a.amount = Make.Text("amount", b.transform, "+"));
            return b.gameObject;
        });
        Engine.RegisterPrefab("Prefabs/GiftRobot", () =>
        {
            var b = Make.Button("GiftRobot", null);
            Make.Animator(b.gameObject);
            Make.Add<GiftRobot>(b.gameObject, g =>
            {
                g.fill = Make.Image("fill", b.transform);
                g.amount = Make.Text("amount", b.transform);
            });
            return b.gameObject;
        });
        Engine.RegisterPrefab("Prefabs/MakeCoins", () => Income("MakeCoins"));
        Engine.RegisterPrefab("Prefabs/MakeDiamonds", () => Income("MakeDiamonds"));
        Engine.RegisterPrefab("Prefabs/Star", () => Make.Add<LerpTo>(Make.Obj("Star")).gameObject);
        Engine.RegisterPrefab("Prefabs/Radial", () => Make.Add<Radial>(Make.Obj("Radial")).gameObject);
        Engine.RegisterPrefab("Prefabs/dailyquest", DailyQuestRow);
        Engine.RegisterPrefab("Prefabs/achievement", AchievementRow);

        for (int i = 1; i <= 25; i++)
        {
            // A copy for the lambdas: they run after the loop has ended, when i is 26, so without
            // it every factory would use 26 instead of its own id.
            int id = i;
            Engine.RegisterPrefab("RobotProfile/Profile" + id, () =>
            {
                var card = Make.Obj("Profile" + id);
                // The card's sprite is loaded from "DP/Robo" plus the id, e.g. "DP/Robo3".
                Make.Add<Image>(card, img => img.sprite = Make.Sprite("DP/Robo" + id));
                Make.Animator(card);
                Make.Text("level", card.transform, id.ToString());
                Make.Add<RobotProfile>(card, r => r.id = id);
                return card;
            });
            Engine.RegisterPrefab("MinerRobot/Robot" + id, () =>
            {
                var robot = Make.Obj("Robot" + id);
                // The robot root plays the "Miner" controller registered above; the body child
                // gets a second Animator with no controller.
                Make.Animator(robot, "Miner");
                Make.Add<RobotControll>(robot, r =>
                {
                    r.id = id;
                    r.anim = Make.Animator(Make.Obj("body", robot.transform));
                    r.ps = Make.Add<ParticleSystem>(Make.Obj("dust", robot.transform));
                });
                return robot;
            });
        }
    }

    static AnimationClip Clip(float length, bool loop, params (float, string)[] events)
    {
        // Events are kept in the order given, as (time, method name) pairs.
        var c = new AnimationClip { length = length, loop = loop };
        c.events.AddRange(events);
        return c;
    }

    /// <summary>The workshop's buy-a-slot button; the Mining scene starts with one.</summary>
    public static GameObject Tools()
    {
        var b = Make.Button("Tools", null);
        Make.Add<Tools>(b.gameObject, t => t.amount = Make.Text("amount", b.transform));
        return b.gameObject;
    }

    // Four children, the last one holding the amount's Text.
    static GameObject Income(string name)
    {
        var root = Make.Obj(name);
        Make.Image("glow", root.transform);
        Make.Image("icon1", root.transform);
        Make.Image("icon2", root.transform);
        // The amount text sits under label, one level below the other children.
        Make.Text("amount", Make.Obj("label", root.transform).transform);
        return root;
    }

    static GameObject DailyQuestRow()
    {
        var row = Make.Obj("dailyquest");
        // Made before DailyQuest so the setter can take the button's Image.
        var claim = Make.Button("claim", row.transform);
        Make.Add<DailyQuest>(row, q =>
        {
            q.robot_image = Make.Image("robot", row.transform);
            q.fill = Make.Image("fill", row.transform);
            q.hint_text = Make.Text("progress", row.transform);
            q.btn_image = claim.GetComponent<Image>();
            // A claimed row hides its claim button, which then takes no tap.
            Make.Text("label", claim.transform, "Claim");
            // claim_text holds the whole claim button object, not a Text.
            q.claim_text = claim.gameObject;
            q.coast_txt = Make.Text("reward", claim.transform);
            // The Claimed text starts hidden.
            q.gb = Make.Text("done", row.transform, "Claimed").gameObject;
            q.gb.SetActive(false);
            q.availble = Make.Sprite("UI/available");
            q.progress = Make.Sprite("UI/progress");
        });
        return row;
    }

    static GameObject AchievementRow()
    {
        var row = Make.Obj("achievement");
        var claim = Make.Button("claim", row.transform);
        Make.Add<Achivement>(row, a =>
        {
            a.robot_image = Make.Image("robot", row.transform);
            a.hint_text = Make.Text("hint", row.transform);
            a.progress_txt = Make.Text("progress", row.transform);
            a.fill = Make.Image("fill", row.transform);
            a.btn_image = claim.GetComponent<Image>();
            a.reward = Make.Text("reward", claim.transform);
            // The locked image and the "?" mark both start inactive.
            a.image = Make.Image("locked", row.transform, false).gameObject;
            a.mark = Make.Text("mark", row.transform, "?").gameObject;
            a.mark.SetActive(false);
            a.availble = Make.Sprite("UI/available");
            a.progress = Make.Sprite("UI/progress");
        });
        return row;
    }
}
