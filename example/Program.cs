// Plays the engine's part for one script of src/: builds its scene, then turns commands read from standard input into trigger events, key releases and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

const float frameTime = 1f / 60f;
const string commands = "commands: enter [TAG], exit [TAG], press KEY, wait SECONDS";

// Type.GetType on the assembly that holds Door needs the class's full name as declared there. A
// missing name or a class not derived from MonoBehaviour fails this check, so usage is printed and
// the exit code is 1.
var scriptType = args.Length == 1 ? typeof(Door).Assembly.GetType(args[0]) : null;
if (scriptType == null || !scriptType.IsSubclassOf(typeof(MonoBehaviour)))
{
    Console.WriteLine("usage: dotnet run --project example -- SCRIPT (a class of src/, such as Door5, ScrollUV or garagedeursound)");
    return 1;
}

// These are the same three components the tests build, so any GetComponent call in the script
// finds one of each.
var gameObject = new GameObject();
gameObject.AddComponent<AudioSource>();
gameObject.AddComponent<Animator>();
gameObject.AddComponent<Renderer>();
var script = gameObject.AddComponent(scriptType);

var colliders = new Dictionary<string, Collider>();
// Makes at most one collider object per tag and then reuses it, so repeated enter and exit
// commands with one tag pass the same Collider.
Collider Tagged(string tag)
{
    if (!colliders.ContainsKey(tag))
    {
        var other = new GameObject();
        other.tag = tag;
        colliders[tag] = other.AddComponent<Collider>();
    }
    return colliders[tag];
}
// The zero-length frame runs Start on the script before any command is read, without moving
// Time.time.
Tagged("Player");
PlayerLoop.Frame(0f);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.FirstOrDefault();
    // With no second word the argument is Player, so bare enter or exit uses the Player collider,
    // while bare press or wait fails to parse and prints the command list.
    var argument = words.Length > 1 ? words[1] : "Player";
    if (command == "enter" || command == "exit")
    {
        gameObject.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Tagged(argument));
    }
    else if (command == "press" && Enum.TryParse(argument, out KeyCode key))
    {
        // A press is one frame in which GetKeyUp reports that key as released.
        PlayerLoop.Frame(frameTime, key);
    }
    else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
    {
        // Seconds are rounded to whole 1/60 s frames: wait 0.5 runs 30 frames, wait 0.01 rounds up
        // to 1, and 0 or a negative value runs none.
        for (int i = 0; i < Math.Round(seconds / frameTime); i++)
        {
            PlayerLoop.Frame(frameTime);
        }
    }
    else
    {
        Console.WriteLine(commands);
        // Unknown or unparsable input skips the state line below.
        continue;
    }
    // After each accepted command, prints the script's public fields read by reflection and then
    // the component state the scripts change, all with invariant formatting.
    var fields = scriptType.GetFields().Select(field => $"{field.Name}={field.GetValue(script)} ");
    var audio = gameObject.GetComponent<AudioSource>();
    Console.WriteLine(FormattableString.Invariant(
        $"t={Time.time:F2} {string.Concat(fields)}rotation={gameObject.transform.localEulerAngles} volume={audio.volume} playing={audio.isPlaying} animator={gameObject.GetComponent<Animator>().state} offset={gameObject.GetComponent<Renderer>().material.mainTextureOffset}"));
}
return 0;
