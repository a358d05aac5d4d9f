// The engine's scene loader: one builder per build index, holding what each scene file would hold
// (the objects, the behaviours, their references, lists and values). Art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene builders for SceneManager. Register maps each build index to a method that creates that
/// scene's objects and behaviours, then sets the fields their scripts read at Start.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before SceneManager.Load. Engine.Load looks the index up in its scenes dictionary,
    /// so an index with no builder fails with KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        // The position in this array is the build index. BuildRace is at 4 and BuildChangeName at
        // 5, as their headings say, even though the methods are written in the other order below.
        Action[] builders = { BuildFirstScene, BuildMainMenu, BuildCarSelection, BuildLoading, BuildRace, BuildChangeName };
        for (int i = 0; i < builders.Length; i++)
        {
            // A C# for loop shares one variable across all its iterations. Without this copy,
            // every lambda would see i after the loop ended (6), and builders[6] would throw.
            int index = i;
            SceneManager.Register(index, () =>
            {
                // Prints the saved prefs as they stand when the load begins, before the builder
                // runs.
                Console.WriteLine("scene " + index + " (" + Host.Saved() + ")");
                builders[index]();
            });
        }
    }

    /// <summary>
    /// Creates a named object under parent and sets its world position, which defaults to the
    /// origin.
    /// </summary>
    static GameObject Child(Transform parent, string name, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Returns the new component, not its object, so callers reach the object through gameObject or
    /// transform.
    /// </summary>
    static T Add<T>(Transform parent, string name, Vector3 position = default(Vector3)) where T : Component, new()
    {
        return Child(parent, name, position).AddComponent<T>();
    }

    /// <summary>
    /// Always makes five children, named name0 to name4, one per car in a group. For example,
    /// "CS_Names" gives CS_Names0 to CS_Names4, in that list order.
    /// </summary>
    static List<T> Many<T>(Transform parent, string name) where T : Component, new()
    {
        List<T> list = new List<T>();
        for (int i = 0; i < 5; i++)
            list.Add(Add<T>(parent, name + i));
        return list;
    }

    /// <summary>
    /// Turns each name into a blank Sprite of that name, keeping the argument order, so PrintScreen
    /// reports images by these names.
    /// </summary>
    static List<Sprite> Sprites(params string[] names)
    {
        return new List<string>(names).ConvertAll(n => new Sprite { name = n });
    }

    // Fills the plain references a scene file would hold: each empty Text, Image, AudioSource, Button
    // or GameObject field gets a child object named after it, each Sprite field a blank sprite.
    static void Fill(MonoBehaviour behaviour)
    {
        // Only public instance fields are looked at. Private, static and list fields are left for
        // the builder to set.
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields that already hold a value are skipped. This keeps values set by field
            // initializers, and calling Fill a second time would not replace anything.
            if (field.GetValue(behaviour) != null)
                continue;
            // The field type must match exactly. InputField, Renderer and other types stay null
            // unless a builder sets them. Components are added through a generic AddComponent
            // method built for the field's type. For example, a Text field named X gets a child
            // object X carrying a Text.
            if (type == typeof(Sprite))
                field.SetValue(behaviour, new Sprite { name = field.Name });
            else if (type == typeof(GameObject))
                field.SetValue(behaviour, Child(behaviour.transform, field.Name));
            else if (type == typeof(Text) || type == typeof(Image) || type == typeof(AudioSource) || type == typeof(Button))
                field.SetValue(behaviour, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type)
                    .Invoke(Child(behaviour.transform, field.Name), null));
        }
    }

    // 0: sound hub, ad layer and FirstScene, kept across loads by SoundScripts.Awake.
    static void BuildFirstScene()
    {
        GameObject root = new GameObject("FirstScene");
        // SoundScripts is filled and added before FirstScene, so it comes first in the root's
        // component order when Awake runs after the build.
        Fill(root.AddComponent<SoundScripts>());
        root.AddComponent<AllAdsScript>();
        FirstScene first = root.AddComponent<FirstScene>();
        Fill(first);
        // BlackBG is the Image that Fill created; it is set here to opaque black.
        first.BlackBG.color = new Color(0f, 0f, 0f, 1f);
        first.StoreScreen.SetActive(false);
        first.NotEnoughCoinsScreen.SetActive(false);
        // Each stat list has five entries, so the same index reads across all of them. For
        // example, index 2 gives power 400, gearbox 6, weight 1300 and top speed 240.
        first.CarNameCategory = new List<string> { "Sports", "Muscle", "Rally", "Super", "Hyper" };
        first.CarPower = new List<float> { 300, 350, 400, 450, 500 };
        first.CarGearbox = new List<float> { 5, 5, 6, 6, 7 };
        first.CarWeight = new List<float> { 1400, 1500, 1300, 1250, 1200 };
        first.CarTopSpeed = new List<float> { 200, 220, 240, 260, 280 };
        first.OtherCarTopSpeed = new List<float> { 110, 120, 130, 140, 150 };
        first.CarAcceleration = new List<float> { 5, 6, 7, 8, 9 };
        first.CarNitro = new List<float> { 40, 50, 60, 70, 80 };
        first.CarGrip = new List<float> { 5000, 6000, 7000, 8000, 9000 };
        first.CS_CarNameList = Sprites("Car1Name", "Car2Name", "Car3Name", "Car4Name", "Car5Name");
    }

    // 1: main menu, its local and online leaderboard panel and a line animation.
    static void BuildMainMenu()
    {
        GameObject root = new GameObject("MainMenu");
        MainSceneController menu = root.AddComponent<MainSceneController>();
        Fill(menu);
        // Fill leaves every child at the origin with its default scale, so the scale and positions
        // the menu reads are set afterwards.
        menu.MM_BG.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        menu.MM_PlayBtn.transform.position = new Vector3(640f, 300f, 0f);
        menu.MM_ControlBtn1.transform.position = new Vector3(1100f, 500f, 0f);
        menu.MM_ControlBtn2.transform.position = new Vector3(1100f, 400f, 0f);
        menu.MM_ControlBtn3.transform.position = new Vector3(1100f, 300f, 0f);
        // Ties each control button to its typed command. "ChangeController 1", for example, prints
        // "is off" instead of calling the method while BtnTiltEvent is hidden, not interactable or
        // disabled.
        Host.Bind(menu.BtnTouchEvent, "ChangeController 0");
        Host.Bind(menu.BtnTiltEvent, "ChangeController 1");
        Host.Bind(menu.BtnSteeringEvent, "ChangeController 2");
        // Only the leaderboard's name is set; its other fields keep their defaults.
        Add<GUIManager>(root.transform, "Leaderboard").leaderboardName = "Local";
        Add<LineAnimScripts>(root.transform, "Line", new Vector3(200f, 600f, 0f));
    }

    // 2: car selection on the camera, five cars on a turntable.
    static void BuildCarSelection()
    {
        GameObject camera = new GameObject("MainCamera");
        Shop shop = camera.AddComponent<Shop>();
        Fill(shop);
        // Fill gives these fields plain GameObjects. Each gets a Button here only so that Host can
        // check its state before Next, Previous, BuyCarFunc or ONSelect_Car runs.
        Host.Bind(shop.BtnNext.AddComponent<Button>(), "Next");
        Host.Bind(shop.BtnPre.AddComponent<Button>(), "Previous");
        Host.Bind(shop.CS_BuyBtn.AddComponent<Button>(), "BuyCarFunc");
        Host.Bind(shop.CS_PlayObj.AddComponent<Button>(), "ONSelect_Car");
        // Both arrow images start fully transparent, with alpha 0.
        shop.CS_PrevObj.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        shop.CS_NextObj.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        // The turntable spins about the y axis at the speed set on the next line.
        Transform turntable = new GameObject("Turntable").AddComponent<Rotate>().transform;
        turntable.GetComponent<Rotate>().speed = new Vector3(0f, 1f, 0f);
        // The cars sit 10 units apart on x, from Car1 at 0 to Car5 at 40. They are added in order,
        // so Cars[0] is Car1.
        for (int i = 0; i < 5; i++)
            shop.Cars.Add(Child(turntable, "Car" + (i + 1), new Vector3(10f * i, 0f, 0f)).transform);
    }

    // 3: loading screen, which goes on to the race.
    static void BuildLoading()
    {
        // Only the loader and the references Fill gives it; SplashLoader itself moves on to the
        // next scene.
        Fill(new GameObject("Loading").AddComponent<SplashLoader>());
    }

    // 5: the name screen.
    static void BuildChangeName()
    {
        GameObject root = new GameObject("ChangeName");
        ChangeName screen = root.AddComponent<ChangeName>();
        // InputField is not one of Fill's types, and Fill is not called here. ChangeName.Start
        // reads this field at once, so it must be set here.
        screen.CN_NameInput = Add<InputField>(root.transform, "CN_NameInput");
    }

    // 4: the race: level 1 with its start spots and waypoints, five car groups (one per car) of a
    // player car and four rivals, the standings board, live position, minimap, lights and boosters.
    static void BuildRace()
    {
        GameObject root = new GameObject("PlayScene");
        PlaySceneController play = root.AddComponent<PlaySceneController>();
        // Fill runs first, and the assignments below then replace or add to what it made. NextBtn
        // is one of the Buttons Fill creates, which is why it can be bound on the next line.
        Fill(play);
        Host.Bind(play.NextBtn, "OnNext");
        Transform t = root.transform;
        // Each standings list gets five slots, one per car in a group.
        play.CS_NoCount = Many<Text>(t, "CS_NoCount");
        play.CS_Names = Many<Text>(t, "CS_Names");
        play.CS_Times = Many<Text>(t, "CS_Times");
        play.CS_Icons = Many<Image>(t, "CS_Icons");
        play.CS_RankBG = Many<Image>(t, "CS_RankBG");
        play.GP_TMPRankNameList = Many<Text>(t, "GP_TMPRankNameList");
        play.GP_TMPRankTextList = Many<Text>(t, "GP_TMPRankTextList");
        play.GP_RankBGList = Many<Image>(t, "GP_RankBGList");
        play.CS_IconSprites = Sprites("Icon0", "Icon1", "Icon2", "Icon3", "Icon4");
        // Index 0 gives Stars3, index 1 Stars2 and index 2 Stars1; indices 3 and 4 both give
        // Stars0.
        play.LevelStarSprites = Sprites("Stars3", "Stars2", "Stars1", "Stars0", "Stars0");
        // Indices 0 to 2 give "st", "nd" and "rd"; indices 3 and 4 both give "th".
        play.RankNoLastString = new List<string> { "st", "nd", "rd", "th", "th" };
        // Eight names, while each group holds five cars.
        play.AllPlayersNamesStore = new List<string> { "Ayrton", "Mario", "Mark", "Niki", "Nigel", "Jackie", "Graham", "Jim" };
        play.MSkybox = new List<Material> { new Material { name = "Day" }, new Material { name = "Night" } };
        play.SelectColor = new Color(1f, 0.5f, 0f, 1f);
        play.DeselectColor = new Color(1f, 1f, 1f, 1f);
        // Neither type is one of Fill's types, so both are set by hand.
        play.RCC_DashboardInputsIn = Add<RCC_DashboardInputs>(t, "Dashboard");
        play.RCC_MobileButtonsIn = Add<RCC_MobileButtons>(t, "MobileButtons");
        // txtPos is a Text on its own sibling object, not a child of LivePosition.
        Add<MainEntryPoint>(t, "LivePosition").txtPos = Add<Text>(t, "txtPos");
        Add<FPS>(t, "FPS");
        for (int i = 0; i < 2; i++)
        {
            // Both boosters start hidden and are added to AllBoosterObjs.
            GameObject booster = Add<PopUp>(t, "Booster" + i).gameObject;
            booster.SetActive(false);
            play.AllBoosterObjs.Add(booster);
        }
        for (int i = 0; i < 5; i++)
        {
            // Five minimap arrows, one per car, each with Distance 50.
            MiniMapCarsArrow arrow = Add<MiniMapCarsArrow>(t, "MapArrow" + i);
            arrow.Distance = 50f;
            play.MapPoint.Add(arrow);
        }

        // Level1 starts inactive. Engine.Load awakens only active root objects, and Awaken skips
        // inactive children, so nothing under the level wakes until a script activates it.
        GameObject level = new GameObject("Level1");
        level.SetActive(false);
        // This is index 0 of LapLevelSelect, which is what Host.Pass picks when
        // GlobalData.iLevelNo is 1.
        play.LapLevelSelect.Add(level);
        // StartSpots must stay child 0 and Waypoints child 1, because Host.Pass reaches the
        // waypoints through GetChild(1).
        Transform spots = Child(level.transform, "StartSpots").transform;
        // Five spots 5 units apart on x, from 0 to 20, each turned 90 degrees about y.
        for (int i = 0; i < 5; i++)
            Child(spots, "Spot" + i, new Vector3(5f * i, 0f, 0f)).transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Transform waypoints = Add<RCC_AIWaypointsContainer>(level.transform, "Waypoints").transform;
        for (int i = 0; i < 5; i++)
        {
            // Waypoint0 to Waypoint3, then EndWaypointCollider as child 4, spaced 40 units apart
            // on z from 40 to 200. So "pass 0 4" puts the player on the end collider, which
            // finishes the race in LewisHamilton.OnTriggerEnter.
            Collider waypoint = Add<Collider>(waypoints, i < 4 ? "Waypoint" + i : "EndWaypointCollider", new Vector3(0f, 0f, 40f * (i + 1)));
            // LewisHamilton acts on a collider only if it has this tag.
            waypoint.gameObject.tag = "WaypointCollider";
        }

        // One group per car choice. Host.Pass picks MainCarsObjs[GlobalData.iCarNo - 1].
        for (int g = 0; g < 5; g++)
            BuildCarGroup(play, g);
    }

    static void BuildCarGroup(PlaySceneController play, int g)
    {
        // Groups are named Cars1 to Cars5 and start inactive.
        GameObject group = new GameObject("Cars" + (g + 1));
        group.SetActive(false);
        play.MainCarsObjs.Add(group);
        // The group's RaceManager gets all five Car components in allCars, player first, then
        // Rival1 to Rival4.
        RaceManager race = group.AddComponent<RaceManager>();
        List<RCC_CarControllerV3> controllers = new List<RCC_CarControllerV3>();
        List<RCC_AICarController> rivals = new List<RCC_AICarController>();
        List<Rigidbody> rivalBodies = new List<Rigidbody>();

        // The player is created first, so it is child 0 of the group, which Host.Pass treats as
        // car 0. The rivals follow as children 1 to 4.
        Car player = Add<Car>(group.transform, "Player");
        RCC_CarControllerV3 controller = player.gameObject.AddComponent<RCC_CarControllerV3>();
        Rigidbody body = player.gameObject.AddComponent<Rigidbody>();
        // LewisHamilton's CarIn is the Car on its own object.
        player.gameObject.AddComponent<LewisHamilton>().CarIn = player;
        PlayerShadow shadow = Add<PlayerShadow>(player.transform, "Shadow");
        shadow.playerRef = player.gameObject;
        CarsLight lights = Add<CarsLight>(player.transform, "Lights");
        // Both light materials start white and fully transparent.
        lights.LeftLightMat = Add<Renderer>(lights.transform, "LeftLight");
        lights.LeftLightMat.material = new Material { color = new Color(1f, 1f, 1f, 0f) };
        lights.RightLightMat = Add<Renderer>(lights.transform, "RightLight");
        lights.RightLightMat.material = new Material { color = new Color(1f, 1f, 1f, 0f) };
        race.allCars.Add(player);
        controllers.Add(controller);

        // Four rivals with CarLogoVal 1 to 4. Only Rival1 and Rival2 get a driver script, and all
        // four get an AI controller and a Rigidbody.
        for (int r = 1; r < 5; r++)
        {
            Car car = Add<Car>(group.transform, "Rival" + r);
            car.CarLogoVal = r;
            RCC_AICarController ai = car.gameObject.AddComponent<RCC_AICarController>();
            rivalBodies.Add(car.gameObject.AddComponent<Rigidbody>());
            if (r == 1)
            {
                MarioAndretti rival = car.gameObject.AddComponent<MarioAndretti>();
                rival.PlayerCar = player;
                rival.CarIn = car;
                rival.RCC_AICarControllerIn = ai;
            }
            else if (r == 2)
            {
                MarkDonohue rival = car.gameObject.AddComponent<MarkDonohue>();
                rival.PlayerCar = player;
                rival.CarIn = car;
                rival.RCC_AICarControllerIn = ai;
            }
            race.allCars.Add(car);
            rivals.Add(ai);
            // The player's controller was added earlier, so the list ends with five controllers,
            // the player's at index 0.
            controllers.Add(car.gameObject.AddComponent<RCC_CarControllerV3>());
        }

        // The suffix comes from g + 1 with a "0" in front: g 0 gives "01" and g 4 gives "05".
        string n = "0" + (g + 1);
        // The fields differ only by their number, so they are found by name through reflection. If
        // no field has the built name, GetField returns null and the SetValue call throws.
        typeof(PlaySceneController).GetField("Car" + n + "Main").SetValue(play, group.transform);
        typeof(PlaySceneController).GetField("PlayerCar" + n).SetValue(play, controller);
        typeof(PlaySceneController).GetField("PlayerCarRigidBody" + n).SetValue(play, body);
        typeof(PlaySceneController).GetField("MuteCars" + n + "Sounds").SetValue(play, controllers);
        typeof(PlaySceneController).GetField("OtherAllPlayer" + n).SetValue(play, rivals);
        typeof(PlaySceneController).GetField("OtherAllPlayerRigidBody" + n).SetValue(play, rivalBodies);
    }
}
