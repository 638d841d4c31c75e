using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the level as scene 0, loads it, then plays the commands read from
/// standard input, one a line, printing a status line after each.
/// </summary>
public static class Program
{
    private const string Usage = "commands: right N | left N | down N | wait N | jump | click NAME";

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Play(line));
    }

    public static void Start()
    {
        SceneManager.Register(0, Level.Build);
        SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    /// <summary>
    /// Plays one command; returns the status line, or the usage line for a command it doesn't know.
    /// </summary>
    public static string Play(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        if (words.Length == 2 && words[0] == "click")
            return Click(words[1]) + Status();
        if (words.Length != 1 || words[0] != "jump")
        {
            if (words.Length != 2 || !int.TryParse(words[1], out frames) || frames < 0)
                return Usage;
            switch (words[0])
            {
                case "right": Input.SetAxis("Horizontal", 1); break;
                case "left": Input.SetAxis("Horizontal", -1); break;
                case "down": Input.SetAxis("Vertical", -1); break;
                case "wait": break;
                default: return Usage;
            }
        }
        for (int i = 0; i < frames; i++)
        {
            if (words[0] == "jump")
                Input.PressKey(KeyCode.Space);
            Engine.RunFrame();
        }
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        return Status();
    }

    /// <summary>
    /// Clicks a shown button: an active one, in an open box if it is in one.
    /// </summary>
    private static string Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        Animator box = button?.transform.parent?.GetComponent<Animator>();
        if (button is null || box is not null && !box.GetBool("IsOpen"))
            return "no button " + name + " is shown\n";
        button.onClick.Invoke();
        return string.Empty;
    }

    private static string Status()
    {
        GameObject cat = GameObject.FindGameObjectWithTag("Player");
        CatController controller = cat.GetComponent<CatController>();
        string status = $"frame {Time.frameCount}: cat {Show(cat.transform.position)} {(controller.IsAlive() ? "alive" : "dead")}"
            + $"{(controller.IsGrounded() ? " grounded" : "")}, camera {Show(GameObject.Find("Main Camera").transform.position)}";
        foreach (GameObject box in new[] { GameObject.Find("DialogBox"), GameObject.Find("QuestionBox") })
        {
            if (box.GetComponent<Animator>().GetBool("IsOpen"))
            {
                string buttons = string.Join(" ", box.GetComponentsInChildren<Button>().Select(Label));
                status += $" | \"{box.GetComponent<Text>().text}\" [{buttons}]";
            }
        }
        return status;
    }

    /// <summary>
    /// The button's name, with its own text where it has one, as the choices do.
    /// </summary>
    private static string Label(Button button)
    {
        Text text = button.gameObject.GetComponentInChildren<Text>();
        return button.gameObject.name + (text is null ? "" : $" ({text.text})");
    }

    private static string Show(Vector3 position)
    {
        return $"({position.x:0.00}, {position.y:0.00})";
    }
}
