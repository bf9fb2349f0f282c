/*
 * Host reads standard input, treats each line as one frame of play for a Player_Movement, and
 * prints the player's state after each frame. Main sets up the player first: it creates the two
 * texts, turns the player, sets the frame time and calls Start. Each frame then passes on the held
 * keys, any Wall or Goal hits and any Start request, runs Update, and prints x, z and both texts.
 * Application.quitting stops the loop.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: sets the player up, then runs one frame a line of standard input.
/// </summary>
public static class Host
{
    static bool quit;

    public static void Main()
    {
        var player = new Player_Movement { distanceText = new Text(), bestDistanceText = new Text() };
        // With the stub's rotation, a Translate along local forward moves toward world -x, and a
        // Translate along local right moves toward +z.
        player.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
        Time.deltaTime = 0.1f;
        quit = false;
        Application.quitting += stop;
        player.SendMessage("Start");
        Console.WriteLine(player.bestDistanceText.text);

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Words naming a KeyCode are held for this frame. The keys from the previous line
            // become the last frame's keys, so a key repeated on consecutive lines is held but not
            // newly pressed.
            Input.SetKeys(words.Where(word => Enum.IsDefined(typeof(KeyCode), word)).Select(Enum.Parse<KeyCode>));
            foreach (var word in words.Where(word => word == "Wall" || word == "Goal"))
            {
                player.OnCollisionEnter(new Collision { gameObject = new GameObject { tag = word } });
            }
            if (words.Contains("Start"))
            {
                player.startGame();
            }
            // Collisions and startGame run before Update, so Update already sees their effects in
            // the same frame.
            player.SendMessage("Update");
            var position = player.transform.position;
            // The 0.## format drops trailing zeros, so a zero coordinate prints as 0 and 1.50
            // prints as 1.5.
            Console.WriteLine($"x {position.x:0.##} z {position.z:0.##} |{player.distanceText.text}| {player.bestDistanceText.text}");
        }
        // Unhooking the handler keeps a later Main call from gaining a second subscription.
        Application.quitting -= stop;
    }

    static void stop() => quit = true;
}
