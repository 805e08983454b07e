/*
 * Builds the game's scenes for Engine.Load, which clears the old objects and then calls the
 * builder registered under the scene's name. Each builder creates objects with Make, and every
 * GameObject constructor adds its object to Engine.objects. The builder then sets the scripts'
 * fields and calls Wire, which fills every public GameObject or Component field still null with a
 * fresh object named after the field. Objects that only Wire creates can be hidden only after that
 * call. Templates given to Engine.Prefab leave the scene's list, so scripts must clone them.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's four scenes, built from the real classes as the engine would load them. Prefabs are
/// templates kept out of the scene; each object is named after the field that holds it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Runs on every "scene" command, reassigning the same four keys each time.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Main"] = Main;
        Engine.scenes["Shop"] = Shop;
        Engine.scenes["PerksScene"] = PerksScene;
        Engine.scenes["GiftScenes"] = GiftScenes;
    }

    static void Main()
    {
        GameObject player = Make("Player", At(0, 0, 0), null, typeof(Animation), typeof(MissionsList), typeof(PlayerMoving));
        // In the stub Animation, length 0 makes a clip loop; the others count as playing for their
        // length in seconds at speed 1, e.g. "fall" for 2.
        foreach (string clip in new[] { "run", "godmode_run", "run_record", "idle" })
        {
            player.animation.AddClip(clip, 0);
        }
        foreach (string clip in new[] { "jump", "jump_Zzero2", "down" })
        {
            player.animation.AddClip(clip, 0.8f);
        }
        foreach (string clip in new[] { "stop", "jump_forward", "death" })
        {
            player.animation.AddClip(clip, 1f);
        }
        player.animation.AddClip("fall", 2f);
        player.animation.AddClip("bind_up", 3.5f);
        player.animation.AddClip("Bind2", 3.5f);
        MissionsList missions = player.GetComponent<MissionsList>();
        // One hidden mark per goal, in the same order, so index i in DistanceAchivements pairs
        // goal 500 with the object "distanceMarks500".
        missions.distanceMarks = missions.distanceGoals.Select(goal => Hidden(new GameObject("distanceMarks" + goal))).ToArray();

        GameObject camera = Make("Main Camera", At(0, 4, -10), null, typeof(Camera), typeof(_Camera), typeof(SmoothCamera));
        camera.tag = "MainCamera";
        camera.GetComponent<SmoothCamera>().target = player.transform;
        // Engine skips Update for a disabled behaviour, so the camera stays put until a script
        // enables this.
        camera.GetComponent<SmoothCamera>().enabled = false;
        camera.GetComponent<_Camera>().runView = Make("runView", At(0, 3, -8), null).transform;
        camera.GetComponent<_Camera>().sideView = Make("sideView", At(8, 2, 0), null).transform;

        PlayerMoving moving = player.GetComponent<PlayerMoving>();
        moving.MainCamera = camera;
        // RunSound and ShortSounds require an AudioSource, which AddComponent adds first.
        moving.RunSound = Make("RunSound", At(0, 0, 0), null, typeof(RunSound));
        moving.HitSound = Make("HitSound", At(0, 0, 0), null, typeof(ShortSounds));
        moving.JumpSound = Make("JumpSound", At(0, 0, 0), null, typeof(ShortSounds));
        moving.DownSound = Make("DownSound", At(0, 0, 0), null, typeof(ShortSounds));
        moving.Listner = Make("Listner", At(0, 0, 0), null, typeof(BtnListener));
        moving.RateUsWindow = Make("RateUsWindow", At(0, 10, 0), null, typeof(MoveToPoints));
        moving.RateUsWindow.GetComponent<MoveToPoints>().showPoint = Make("showPoint", At(0, 0, 0), null).transform;
        moving.RateUsWindow.GetComponent<MoveToPoints>().hidePoint = Make("hidePoint", At(0, 10, 0), null).transform;
        moving.BoxSpawner = Make("BoxSpawner", At(0, 0, 12), null, typeof(BoxSpawn));
        // Box and Banana are templates outside the scene; BoxSpawn must clone them.
        moving.BoxSpawner.GetComponent<BoxSpawn>().Box = new[] { Engine.Prefab(new GameObject("Box")).transform };
        moving.BoxSpawner.GetComponent<BoxSpawn>().Banana = Engine.Prefab(new GameObject("Banana")).transform;

        LevelGenerator road = Make("LevelGenerator", At(0, 0, 0), null, typeof(LevelGenerator)).GetComponent<LevelGenerator>();
        road.Player = player;
        road.sections = 10;
        road.firstScenePrefabs = new[] { Tile("FirstRoad", null) };
        road.secondScenePrefabs = new[] { Tile("SecondRoad", null) };
        road.thirdScenePrefabs = new[] { Tile("ThirdRoad", null) };
        road.stadyPlatforms = Tile("StudyPlatform", null);
        road.PlatformWithRibbon = Tile("RibbonPlatform", null);
        road.SpecialFence = new[] { Tile("Fence", null) };
        // Each perk platform carries a pickup both named and tagged with its code, e.g. "HS".
        road.HSPerkPlatform = Tile("HSPerkPlatform", "HS");
        road.SDPerkPlatform = Tile("SDPerkPlatform", "SD");
        road.INPerkPlatform = Tile("INPerkPlatform", "IN");
        road.BMPerkPlatform = Tile("BMPerkPlatform", "BM");
        road.TaskPlatforms = new[] { Tile("TaskPlatform", null) };

        DailyBonus bonus = Make("DailyBonus", At(0, 0, 0), null, typeof(DailyBonus)).GetComponent<DailyBonus>();
        bonus.DailyBonusObject = Make("DailyBonusObject", At(0, 3, 0), null, typeof(Rigidbody)).transform;
        // These are children of DailyBonusObject, so At gives local offsets: the button sits at
        // world (2, 2, 0) under a parent at (0, 3, 0).
        bonus.GetBonusBtn = Make("GetBonusBtn", At(2, -1, 0), bonus.DailyBonusObject, typeof(Collider)).transform;
        bonus.bonusCounter = Make("bonusCounter", At(0, 1, 0), bonus.DailyBonusObject, typeof(TextMesh)).GetComponent<TextMesh>();

        GameObject shop = Make("obstacle_hotdog_shop", At(-20, 0, 30), null, typeof(Collider), typeof(Animation), typeof(HotdogShopAnimations));
        shop.animation.AddClip("death", 1f);
        Make("roof", At(0, 3, 0), shop.transform, typeof(Collider));

        GameObject coin = Engine.Prefab(new GameObject("Coin"));
        // The tag is kept by each clone, since GameObject.Clone copies it.
        coin.tag = "Coins";
        BurgerSpawn coins = Make("BurgerSpawn", At(0, 0, 20), null, typeof(BurgerSpawn)).GetComponent<BurgerSpawn>();
        coins.target = coin;
        coins.sections = 5;
        Make("FadeText", At(0, 2, 0), null, typeof(FadeText)).GetComponent<FadeText>().target = new[] { FadeTextPrefab("Cool!"), FadeTextPrefab("Great!") };
        Make("MyHUDText", At(0, 2, 0), null, typeof(MyHUDText)).GetComponent<MyHUDText>().text = "Run!";

        // Wire runs after all explicit setup, so it fills only the fields left empty.
        Wire();
        // Wire creates these objects; before it ran, the fields were null and SetActive would
        // throw.
        foreach (GameObject hidden in new[] { moving.looseScreen, moving.LooseBG, moving.AfterDeathLeft, moving.Helmet, moving.Chiken, moving.TryAgainText })
        {
            hidden.SetActive(false);
        }
    }

    static void Shop()
    {
        // The four arrays line up by index, e.g. i = 2 gives perk Coins_Getter, key
        // "CG_Was_Bought", platform "BM" and bar prefix "CoinsGetter".
        string[] perks = { "Slow_Down", "High_Speed", "Coins_Getter", "After_Death" };
        string[] platforms = { "SD", "HS", "BM", "IN" };
        string[] bought = { "SD", "HS", "CG", "AD" };
        string[] bars = { "SlowDown", "HighSpeed", "CoinsGetter", "AfterDeath" };
        Transform[] items = new Transform[perks.Length];
        for (int i = 0; i < perks.Length; i++)
        {
            // Items stand 10 units apart along x, each with its level-up slider 2 units below.
            ByPerks item = Make(perks[i], At(10 * i, 0, 0), null, typeof(Renderer), typeof(Collider), typeof(ByPerks)).GetComponent<ByPerks>();
            item.perkName = perks[i];
            item.perkWasBought = bought[i] + "_Was_Bought";
            item.perkPlatformName = platforms[i];
            item.MultiBuying = perks[i] == "After_Death";
            items[i] = item.transform;

            UpPerkLevel up = Make(perks[i] + "_Up", At(10 * i, -2, 0), null, typeof(Collider), typeof(UISlider), typeof(UpPerkLevel)).GetComponent<UpPerkLevel>();
            up.perkName = perks[i];
            up.perkPlatformName = platforms[i];
            // The bar is the UISlider on the same object, added just above.
            up.progresBar = up.GetComponent<UISlider>();
            // Slow_Down keeps the keys the script names
            if (i > 0)
            {
                // For i = 1 this gives "HighSpeed_Progresbar" and "HighSpeed_Level".
                up.perkProgresBar = bars[i] + "_Progresbar";
                up.perkLevel = bars[i] + "_Level";
            }
        }
        GameObject camera = Make("Main Camera", At(4, 3, -10), null, typeof(Camera), typeof(ShopGallery));
        camera.tag = "MainCamera";
        // The gallery gets the items in perk order, from x = 0 to x = 30.
        camera.GetComponent<ShopGallery>().target = items;
        Wire();
    }

    static void PerksScene()
    {
        PerkScreen screen = Make("PerkScreen", At(0, 0, 0), null, typeof(PerkScreen)).GetComponent<PerkScreen>();
        Wire();
        // All five come from Wire, so they are hidden only after it.
        foreach (GameObject hidden in new[] { screen.SD, screen.HS, screen.BM, screen.IN, screen.Gift })
        {
            hidden.SetActive(false);
        }
    }

    static void GiftScenes()
    {
        GiftsScene gifts = Make("GiftsScene", At(0, 0, 0), null, typeof(GiftsScene)).GetComponent<GiftsScene>();
        Wire();
        gifts.GiftBox.SetActive(false);
        gifts.Gift.SetActive(false);
    }

    static Vector3 At(float x, float y, float z)
    {
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// The parent is set before localPosition, so at is an offset from the parent. A type already
    /// present is skipped, e.g. Transform, which the constructor adds, or an AudioSource that a
    /// RequireComponent pulled in earlier.
    /// </summary>
    static GameObject Make(string name, Vector3 at, Transform parent, params Type[] types)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = at;
        foreach (Type type in types)
        {
            if (made.GetComponent(type) == null)
            {
                made.AddComponent(type);
            }
        }
        return made;
    }

    static GameObject Hidden(GameObject made)
    {
        made.SetActive(false);
        return made;
    }

    // A road piece: Start and End children 10 apart, and a pickup tagged and named after its perk
    static Transform Tile(string name, string pickup)
    {
        // Prefab removes the tile and, recursively, Start, End and the pickup from the scene list.
        GameObject tile = Make(name, At(0, 0, 0), null, typeof(PlatformMoving));
        tile.tag = "Platform";
        Make("Start", At(0, 0, -5), tile.transform);
        Make("End", At(0, 0, 5), tile.transform);
        if (pickup != null)
        {
            Make(pickup, At(0, 1, 0), tile.transform, typeof(Collider)).tag = pickup;
        }
        return Engine.Prefab(tile).transform;
    }

    static GameObject FadeTextPrefab(string text)
    {
        // Named e.g. "FadeText Cool!", then taken out of the scene as a template.
        GameObject prefab = Engine.Prefab(Make("FadeText " + text, At(0, 0, 0), null, typeof(TextMesh)));
        prefab.GetComponent<TextMesh>().text = text;
        return prefab;
    }

    // Gives each public field that the scene left empty an object named after the field
    static void Wire()
    {
        // The list is snapshotted because creating objects inside the loop adds to Engine.objects;
        // objects made here are therefore not wired themselves.
        foreach (MonoBehaviour script in Engine.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // GetValue returns a plain object, so Unity-style destroyed-equals-null does not
                // apply: a destroyed object still counts as set.
                if (field.GetValue(script) != null)
                {
                    continue;
                }
                if (field.FieldType == typeof(GameObject))
                {
                    // Plain new GameObject: active, at the origin, with no parent.
                    field.SetValue(script, new GameObject(field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // Make adds the field's type and returns it. A Transform field gets the new
                    // object's own Transform, since Make skips the type already present. Fields of
                    // other types, arrays included, stay null.
                    field.SetValue(script, Make(field.Name, At(0, 0, 0), null, field.FieldType).GetComponent(field.FieldType));
                }
            }
        }
    }
}
