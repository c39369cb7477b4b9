// The start: plays Unity's part for the game. Reads one command a line from standard input:
//   N [Button ...] [Axis=value ...]   run N frames; buttons pressed on the first, axes held for all N
//   click Method [argument]           call that public ButtonManager method, as a UI button does
// and prints one line of state after each. Debug.Log goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scene builders must be registered before the first Load, which looks the name up in
    /// Host.Scenes. The loop ends at the end of input or once a frame sets Host.quit, and a blank
    /// line runs nothing and prints no state.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.Load("Menu");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Console.WriteLine(State());
            }
            catch (ArgumentException e)
            {
                // Run can throw after it has pressed buttons or set axes but before its own
                // Host.Release, so the release is repeated here. Only ArgumentException is caught,
                // so any other exception ends the program.
                Host.Release();
                Console.WriteLine(e.Message + " (line skipped)");
            }
        }
    }

    public static void Run(string[] words)
    {
        if (words[0] == "click")
        {
            // A bare "click" looks up the empty name, which finds no method and so reaches the
            // error below.
            MethodInfo method = typeof(ButtonManager).GetMethod(words.Length > 1 ? words[1] : "");
            // Arguments stay strings, so only parameters that accept a string work. Invoke rejects
            // any other argument with an ArgumentException, which Main reports like a bad line.
            object[] arguments = words.Skip(2).ToArray();
            if (method == null || method.GetParameters().Length != arguments.Length)
                throw new ArgumentException("ButtonManager has no public method " + string.Join(" ", words.Skip(1)));
            method.Invoke(GameObject.Find("ButtonManager").GetComponent<ButtonManager>(), arguments);
            Host.Step();
            return;
        }
        if (!int.TryParse(words[0], out int frames)) throw new ArgumentException("Not a command: " + string.Join(" ", words));
        foreach (string word in words.Skip(1))
        {
            // A word with exactly one '=' sets an axis. "12 Jump Horizontal=1" presses Jump on the
            // first of 12 frames and holds Horizontal at 1 for all of them. Any other word,
            // including one with two '=' signs, is taken as a button.
            string[] axis = word.Split('=');
            // The value is parsed with the invariant culture, so 0.5 must be written with a point.
            if (axis.Length == 2) Host.SetAxis(axis[0], float.TryParse(axis[1], CultureInfo.InvariantCulture, out float value) ? value : throw new ArgumentException("Not a number: " + word));
            else Host.Press(word);
        }
        // A count of zero or less runs no frame but still releases the input.
        for (int i = 0; i < frames && !Host.quit; i++) Host.Step();
        Host.Release();
    }

    public static string State()
    {
        string state = SceneManager.GetActiveScene().name + " t=" + Time.time.ToString("0.00");
        GameObject playerObject = GameObject.Find("Player");
        if (playerObject)
        {
            PlayerController player = playerObject.GetComponent<PlayerController>();
            state += " player=" + (Vector2)player.transform.position + " health=" + player.player_CurrentHealth + " daggers=" + player.player_CurrentDaggerAmmo
                + " bat=" + player.getIsTransformed() + " batSlider=" + GameObject.Find("slider_BatTimer").GetComponent<Slider>().value.ToString("0.00");
        }
        state += " souls=" + PlayerPrefs.GetInt("Souls");
        GameObject gameManager = GameObject.Find("GameManager");
        if (gameManager) state += " paused=" + gameManager.GetComponent<GameManager>().paused;
        // Every object in Host.Objects that carries an EnemyBase adds one section, and texts with
        // an empty string are left out.
        foreach (EnemyBase enemy in Host.Objects.Select(g => g.GetComponent<EnemyBase>()).Where(e => e))
            state += " | " + enemy.name + " " + (Vector2)enemy.transform.position + " health=" + enemy.enemy_currentHealth;
        GameObject boss = GameObject.Find("slider_BossHealth");
        if (boss) state += " | boss=" + boss.GetComponent<Slider>().value.ToString("0.00");
        foreach (Text text in Host.Objects.Select(g => g.GetComponent<Text>()).Where(t => t && t.text != ""))
            state += " | \"" + text.text + "\"";
        return state;
    }
}
