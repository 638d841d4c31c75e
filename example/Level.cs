using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the one level in code, left to right, wiring each piece as the scene would.
/// </summary>
public static class Level
{
    public const int GroundLayer = 8;
    public const int CatLayer = 9;

    public static void Build()
    {
        // The cat and the camera that follows it.
        GameObject cat = Make("Cat", 0, 0.5f, 1, 1, "Player", CatLayer);
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<Animator>();
        CatController catController = cat.AddComponent<CatController>();
        catController.maxSpeed = 5;
        catController.groundCheck = Make("GroundCheck", 0, 0, parent: cat).transform;
        catController.ground = 1 << GroundLayer;
        GameObject camera = Make("Main Camera", 0, 0.5f);
        camera.transform.position = new Vector3(0, 0.5f, -10);
        camera.AddComponent<CameraController>().player = cat;

        // Ground from -5 to 30, the first pit to 44, ground to 60, the bridge's pit to 70, ground to 100.
        Make("Ground", 12.5f, -0.5f, 35, 1, layer: GroundLayer);
        Make("Ground", 52, -0.5f, 16, 1, layer: GroundLayer);
        Make("Ground", 85, -0.5f, 30, 1, layer: GroundLayer);
        Make("Pit", 37, -5, 14, 1, trigger: true).AddComponent<DeadlyArea>();
        Make("Pit", 65, -5, 10, 1, trigger: true).AddComponent<DeadlyArea>();
        Make("Below", 47.5f, -20, 140, 1, trigger: true).AddComponent<DeadArea>();
        Make("Ice", 7, 0.25f, 6, 0.5f, "IceFloor", trigger: true);

        // The dialog and question boxes with their buttons, and the sign.
        GameObject dialogBox = Make("DialogBox", 0, 0);
        DialogManager dialogManager = dialogBox.AddComponent<DialogManager>();
        dialogManager.dialogText = dialogBox.AddComponent<Text>();
        dialogManager.anim = dialogBox.AddComponent<Animator>();
        dialogManager.continueButton = Make("Continue", 0, 0, parent: dialogBox).AddComponent<Button>();
        GameObject questionBox = Make("QuestionBox", 0, 0);
        QuestionManager questionManager = questionBox.AddComponent<QuestionManager>();
        questionManager.dialogText = questionBox.AddComponent<Text>();
        questionManager.anim = questionBox.AddComponent<Animator>();
        questionManager.continueButton = Make("Next", 0, 0, parent: questionBox).AddComponent<Button>();
        GameObject[] choices = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            choices[i] = Make("Choice" + (i + 1), 0, 0, parent: questionBox);
            Make("Label", 0, 0, parent: choices[i]).AddComponent<Text>();
            choices[i].SetActive(false);
        }
        choices[0].AddComponent<Button>().onClick.AddListener(questionManager.FirstChoiceSelected);
        choices[1].AddComponent<Button>().onClick.AddListener(questionManager.SecondChoiceSelected);
        choices[2].AddComponent<Button>().onClick.AddListener(questionManager.ThirdChoiceSelected);
        GameObject sign = Make("Sign", 2, 1);
        DialogTrigger signDialog = sign.AddComponent<DialogTrigger>();
        signDialog.dialog = Say("Ice ahead, mind your paws.", "Beware of what hangs above.");
        sign.AddComponent<Button>().onClick.AddListener(signDialog.TriggerDialog);

        // The walking enemy, then the spike whose trigger reaches down to the cat.
        EnnemieController walker = Enemy("Walker", 18, 0.5f, 8);
        walker.maxSpeed = 2;
        GameObject spike = Make("Spike", 24, 3, 1, 5, trigger: true);
        spike.AddComponent<Rigidbody2D>().gravityScale = 0;
        spike.AddComponent<FallingSpike>();
        Make("SpikeTip", 24, 5, 0.6f, 1, trigger: true, parent: spike).AddComponent<DeadlyArea>();

        // The platform over the first pit, with the alien patrolling on it; its door stands past the pit.
        GameObject platform = Make("Platform", 33.5f, -0.25f, 6, 0.5f, "MovingPlatform", GroundLayer);
        MovingPlateform mover = Make("PlatformMover", 37, 0).AddComponent<MovingPlateform>();
        mover.plateform = platform;
        mover.points = new[] { Make("PlatformLeft", 33.5f, -0.25f).transform, Make("PlatformRight", 40.5f, -0.25f).transform };
        mover.moveSpeed = 2;
        mover.pauseTime = 1;
        GameObject alienObject = Make("Alien", 35, 0.5f, 1, 1);
        alienObject.AddComponent<Rigidbody2D>();
        alienObject.AddComponent<Animator>();
        Alien alien = alienObject.AddComponent<Alien>();
        alien.maxSpeed = 1;
        alien.points = new[] { Make("AlienLeft", 34.5f, 0.5f).transform, Make("AlienRight", 36, 0.5f).transform };
        alien.dialog = Say("Greetings, little cat.", "I will open the door for you.");
        alien.door = Make("Door", 47, 3, 1, 6, layer: GroundLayer);

        // The bridge over the second pit, its question and the door just ahead.
        GameObject bridge = Make("Bridge", 65, -0.25f, 10, 0.5f, layer: GroundLayer);
        QuestionTigger questionTrigger = Make("QuestionCheck", 62, 0.5f).AddComponent<QuestionTigger>();
        questionTrigger.boxCheck = questionTrigger.transform;
        questionTrigger.mask = 1 << CatLayer;
        questionTrigger.question = new Question
        {
            questions = new[] { "A riddle before you cross.", "What do cats chase?" },
            firstChoice = "Dogs",
            secondChoice = "Mice",
            thirdChoice = "Cars",
            firstSelectedText = "Wrong! The bridge is gone.",
            secondSelectedText = "Right! The door opens.",
            thirdSelectedText = "Wrong! The bridge is gone.",
            rightAnswer = 2,
            objFirstChoice = choices[0],
            objSecondChoice = choices[1],
            objThirdChoice = choices[2],
            door = Make("Door2", 68, 3, 1, 6, layer: GroundLayer),
            bridge = bridge
        };

        // The flying enemy, and the end.
        EnnemieController flyer = Enemy("Flyer", 82, 3, 6);
        flyer.flying = true;
        flyer.maxSpeed = 2;
        flyer.GetComponent<Rigidbody2D>().gravityScale = 0;
        Make("LevelEnd", 95, 1.5f, 1, 3, trigger: true).AddComponent<LevelEnd>().dialog = Say("You made it!", "Once more?");
    }

    /// <summary>
    /// An object at (x, y) under an optional parent, with a box of size (w, h) when w is not 0.
    /// </summary>
    private static GameObject Make(string name, float x, float y, float w = 0, float h = 0, string tag = "Untagged", int layer = 0,
        bool trigger = false, GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = new Vector3(x, y);
        go.transform.parent = parent?.transform;
        if (w != 0)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
        }
        return go;
    }

    /// <summary>
    /// An enemy that starts within distance of the cat and can be stomped on the head.
    /// </summary>
    private static EnnemieController Enemy(string name, float x, float y, float distance)
    {
        GameObject enemy = Make(name, x, y, 1, 1, "Ennemie");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        EnnemieController controller = enemy.AddComponent<EnnemieController>();
        controller.playerDistanceBeforStarting = distance;
        controller.deadCheck = Make("DeadCheck", x, y + 0.5f, parent: enemy).transform;
        controller.deadly = 1 << CatLayer;
        return controller;
    }

    private static Dialog Say(params string[] sentences)
    {
        return new Dialog { sentences = sentences };
    }
}
