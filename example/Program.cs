/*
 * Plays each line read from standard input as a number of frames with keys held, then prints time,
 * positions, yaws and lives; the PlayerMovement argument picks the CharacterController player.
 */
using System;
using System.Linq;
using UnityEngine;

// The Unity player's part: plays typed lines "FRAMES KEY KEY…" and prints a status line after each.
Arena.Build(args.Contains("PlayerMovement"));
string line;
while ((line = Console.ReadLine()) != null) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Key names match case-sensitively, and IsDefined refuses numbers outside the enum, so "50 W
    // Space" plays one second and "5 w" is refused.
    var keys = words.Skip(1).Select(w => Enum.TryParse(w, out KeyCode key) && Enum.IsDefined(key) ? key : (KeyCode?)null).ToArray();
    if (words.Length == 0 || !uint.TryParse(words[0], out uint frames) || keys.Contains(null)) {
        Console.WriteLine("cannot read: " + line);
        continue;
    }
    for (int i = 0; i < frames; i++) PlayerLoop.Frame(keys.Select(k => k.Value).ToArray());
    var player = Arena.player.transform;
    Console.WriteLine($"t {Time.time:F2} | player {player.position} yaw {player.eulerAngles.y:F1} life {CharacterInfo.playerLife}"
        + $" | boss {Arena.boss.transform.position} life {CharacterInfo.bossLife}" + (PlayerLoop.scene.Contains(Arena.boss) ? "" : " defeated")
        + $" | camera yaw {Arena.camera.transform.eulerAngles.y:F1}");
}
