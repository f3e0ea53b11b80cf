// The game's scenes, built as the scene files and the inspector would build them: objects, tags,
// components and the fields set on them. This is the engine's part; no game logic is here.
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;

public static class Scenes
{
    public static void Register()
    {
        // Registration order sets the build indices that LoadLevel(int) uses: UIMainMenu 0,
        // ItemSelectionScene 1, UILevelSelection 2, Level_1 to Level_5 3 to 7, and TimedObjects 8.
        Host.Register("UIMainMenu", MainMenu, null);
        Host.Register("ItemSelectionScene", ItemSelection, null);
        Host.Register("UILevelSelection", LevelSelection, null);
        for (int n = 1; n <= 5; n++)
        {
            // A fresh local for each pass gives each delegate its own level. Capturing n, which is
            // one variable for the whole loop, would make every scene build Level(6).
            int level = n;
            // Each level gets FollowCar, because its car exists only after the Spawner's Awake.
            Host.Register("Level_" + n, delegate { Level(level); }, FollowCar);
        }
        Host.Register("TimedObjects", TimedObjects, null);
    }

    /// <summary>
    /// The position is set before parenting. Transforms keep world positions, so a child keeps its
    /// own coordinates and does not take the parent's. The active flag is set last.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    static GameObject Make(string name, GameObject parent, bool active)
    {
        return Make(name, parent, active, 0, 0, 0);
    }

    // A private [SerializeField] field, set as the inspector sets it.
    static void Set(object component, string field, object value)
    {
        // GetField with these flags finds only private fields declared on the component's own
        // class, not ones inherited from a base class.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static void MainMenu()
    {
        UIMainMenu menu = Make("UIMainMenu", null, true).AddComponent<UIMainMenu>();
        menu.gamePanel = Make("GamePanel", null, true);
        // The exit panel starts hidden, and the game panel is shown.
        menu.exitPanel = Make("ExitPanel", null, false);
    }

    static void ItemSelection()
    {
        // The camera starts at (0, 2, -12). Car i stands at x = 10·i, and Position i and Cube i
        // both at (10·i, 2, -6); for example, i = 2 gives x = 20 for all three.
        CameraLerping lerping = Make("Camera", null, true, 0, 2, -12).AddComponent<CameraLerping>();
        lerping.NPCanvas = Make("NextPreviousCanvas", null, true);
        lerping.UICars = new GameObject[3];
        lerping.Positions = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            lerping.UICars[i] = Make("UICar" + i, null, true, 10 * i, 0, 0);
            lerping.Positions[i] = Make("Position" + i, null, true, 10 * i, 2, -6);
            CameraCollisionCube cube = Make("Cube" + i, null, true, 10 * i, 2, -6).AddComponent<CameraCollisionCube>();
            // Each cube's canvas is its child and starts inactive.
            cube.NPCanvas_at_Collision = Make("CubeCanvas" + i, cube.gameObject, false);
        }
        ItemSelectionScript items = Make("ItemSelection", null, true).AddComponent<ItemSelectionScript>();
        items.goItemSelection = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Only ItemPanel0 starts active.
            items.goItemSelection[i] = Make("ItemPanel" + i, items.gameObject, i == 0);
        }
    }

    static void LevelSelection()
    {
        UILevelSelection selection = Make("UILevelSelection", null, true).AddComponent<UILevelSelection>();
        selection.levelsSelection = Make("Levels", null, true);
        for (int n = 1; n <= 5; n++)
        {
            GameObject level = Make("Level" + n, selection.levelsSelection, true);
            // Lock is active for levels 2 to 5, so at first only Level1 is unlocked.
            Make("Lock", level, n > 1);
            Make("Selected", level, false);
        }
        selection.totalLevels = 5;
        selection.loadingScreen = Make("LoadingScreen", null, false);
    }

    static void Level(int n)
    {
        GameObject manager = Make("Manager", null, true);
        manager.tag = "Manager";
        CheckPointSystem checkPoints = manager.AddComponent<CheckPointSystem>();
        // Level_1 gets 120 and Level_5 gets 200.
        checkPoints.speed_for_level = 100 + 20 * n;
        checkPoints.CheckPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Checkpoints stand at x = 50, 100 and 150, named CheckPoint1 to CheckPoint3, and all
            // start inactive.
            checkPoints.CheckPoints[i] = Make("CheckPoint" + (i + 1), null, false, 50 * (i + 1), 0, 0);
            // Each checkpoint's Manager points back at the object that holds the CheckPointSystem.
            checkPoints.CheckPoints[i].AddComponent<CheckPointCollisionResponse>().Manager = manager;
        }
        Spawner spawner = Make("Spawner", null, true).AddComponent<Spawner>();
        // The Spawner faces along +x, a yaw of 90 degrees.
        spawner.transform.eulerAngles = new Vector3(0, 90, 0);
        spawner.cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Make("Car" + i, null, true);
            car.tag = "Drivable";
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCCCarControllerV2>();
            car.AddComponent<BarrelCollisionResponse>();
            // Host.Prefab takes the car out of the scene only after its components are added, so
            // every copy the Spawner instantiates carries them and the Drivable tag. The prefab
            // itself is never found, woken or updated.
            spawner.cars[i] = Host.Prefab(car);
        }
        // The barrel stands at x = 80, between the first and second checkpoints.
        Make("Barrel", null, true, 80, 0, 0).tag = "Barrel";
        Make("Wall", null, true, 0, 0, 20);
        SmoothFollow follow = Make("Camera", null, true, 0, 20, -10).AddComponent<SmoothFollow>();
        // The damping fields are private serialized fields, so they can only be set through
        // reflection.
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);
        Make("FPS", null, true).AddComponent<FPSDisplay>();
    }

    // The chase camera's target is the car that the Spawner made in Awake.
    static void FollowCar()
    {
        // FindWithTag finds the first active Drivable object. Prefabs are out of the object list,
        // so only a car instantiated in Awake can match.
        Set(Object.FindObjectOfType(typeof(SmoothFollow)), "target", GameObject.FindWithTag("Drivable").transform);
    }

    static void TimedObjects()
    {
        TimedObjectActivator activator = Make("Activator", null, true).AddComponent<TimedObjectActivator>();
        // The four entries fire after 1, 2, 3 and 4 seconds, each on its own target.
        activator.entries.entries = new TimedObjectActivator.Entry[]
        {
            Entry(Make("ToActivate", null, false), TimedObjectActivator.Action.Activate, 1),
            Entry(Make("ToDeactivate", null, true), TimedObjectActivator.Action.Deactivate, 2),
            Entry(Make("ToDestroy", null, true), TimedObjectActivator.Action.Destroy, 3),
            Entry(Make("ToReload", null, true), TimedObjectActivator.Action.ReloadLevel, 4),
        };
        TimedObjectDestructor destructor = Make("Destructor", null, true).AddComponent<TimedObjectDestructor>();
        // The destructor's private fields are set to a timeout of 2.5 seconds, and its child is
        // detached rather than destroyed with it.
        Set(destructor, "m_DetachChildren", true);
        Set(destructor, "m_TimeOut", 2.5f);
        Make("DestructorChild", destructor.gameObject, true);
    }

    static TimedObjectActivator.Entry Entry(GameObject target, TimedObjectActivator.Action action, float delay)
    {
        return new TimedObjectActivator.Entry { target = target, action = action, delay = delay };
    }
}
