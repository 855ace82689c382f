/*
 * Drives the game from standard input in place of the engine's own loop. Main starts the level
 * table, runs one frame and then passes each typed line to Run, which dispatches on its first
 * word. Most commands find an active object by name, feed key, pointer or contact events to the
 * engine, and run frames so the scripts react. Show reports the state of objects matched by the
 * end of their path. PlayerPrefs are saved once the loop ends.
 */
using System;
using System.Linq;
using SmoothMoves;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The start: plays the engine's part. Loads "MainMenu", then reads typed commands from
    /// standard input, one per line, and prints what each did.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Levels.Start();
            Engine.RunFrames(1);
            Console.WriteLine("level " + Application.loadedLevelName);
            string line;
            // QuitRequested is checked before each read, so a command that makes the game quit
            // ends the loop before another line is read; end of input also ends it.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped, so a command script can carry
                // its own notes.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") break;
                Console.WriteLine(Run(line));
            }
            // Reached on every way out of the loop (end of input, quit, or the game quitting), so
            // stored preferences are always written.
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>Runs one typed command and says what it did.</summary>
        public static string Run(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps;
            // Main only passes trimmed non-empty lines, so words[0] exists.
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var arg = words.Length > 1 ? words[1] : string.Empty;
            // Everything after the command word, so a name with spaces survives: "show Main
            // Camera" passes "Main Camera" to Show.
            var rest = line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "press":
                    if (words.Length > 2)
                    {
                        // With a value, the slider on the named object is set before the press; a
                        // value is ignored if the object has no slider.
                        var slider = Active(arg)?.GetComponents<UISlider>().FirstOrDefault();
                        // Invariant culture, so "0.5" reads the same whatever the machine's
                        // locale.
                        if (slider != null) slider.Value = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    return AutoSpriteControlBase.PressControl(arg) ? "pressed " + arg : "no active control " + arg;
                case "key":
                    // The key is down for exactly the one frame run here; hold and release run no
                    // frames and leave it down until a later release.
                    Input.Tap(arg);
                    Engine.RunFrames(1);
                    return "key " + arg + " for one frame";
                case "hold":
                    Input.Hold(arg);
                    return "holding " + arg;
                case "release":
                    Input.Release(arg);
                    return "released " + arg;
                case "frames":
                    var n = int.Parse(arg);
                    Engine.RunFrames(n);
                    return "ran " + n + " frames" + (Engine.QuitRequested ? ", the game quit" : string.Empty) + ", level " + Application.loadedLevelName;
                case "touch":
                    var a = Active(arg);
                    var b = words.Length > 2 ? Active(words[2]) : null;
                    // Names the first missing object: the first name if it is absent, else the
                    // second, or nothing when no second name was given.
                    if (a == null || b == null) return "no active object " + (a == null ? arg : words.Length > 2 ? words[2] : "");
                    // "exit" parts them: the way off a standing NPC, as nothing else sends it.
                    if (words.Length > 3 && words[3] == "exit")
                    {
                        Physics2D.Touch(a, b, "Exit");
                        return "parted " + arg + " and " + words[2];
                    }
                    // The contact is sent twice, first with no phase name and then as Stay, so a
                    // script reacting to either kind sees it.
                    Physics2D.Touch(a, b);
                    Physics2D.Touch(a, b, "Stay");
                    return "touched " + arg + " and " + words[2];
                case "mouse":
                case "click":
                    var over = Active(arg);
                    if (over == null) return "no active object " + arg;
                    // The pointer moves to the object with the button down only for click. One
                    // frame runs, then the button is let go at the same spot, so the pointer stays
                    // over the object.
                    Input.SetMouse(over.transform.position, words[0] == "click");
                    Engine.RunFrames(1);
                    Input.SetMouse(over.transform.position, false);
                    return (words[0] == "click" ? "clicked " : "pointer over ") + arg;
                case "show":
                    return Show(rest);
                case "level":
                    if (arg.Length == 0) return "level " + Application.loadedLevelName;
                    if (!Levels.Names.Contains(arg)) return "no level " + arg;
                    // Stands in for the stage select, which is only reached in a stage: through the game's own fade and save.
                    if (StageChange.instence == null) return "level " + Application.loadedLevelName + ": the stage select is only in a stage; from the main menu the way in is Start or MyHeroN";
                    if (!arg.StartsWith("Stage_")) return "the stage select loads only Stage_N";
                    // "Stage_3" gives "3" from Substring(6). arg is already known to be a table
                    // name, so the digits exist.
                    StageChange.instence.StarteChange(true, int.Parse(arg.Substring(6)));
                    return "changing to " + arg + " (the fade loads it after 100 frames)";
                default:
                    return "commands: press NAME [VALUE], key K, hold K, release K, frames N, touch A B [exit], mouse NAME, click NAME, show NAME, level [NAME], quit";
            }
        }

        static GameObject Active(string name)
        {
            // Only objects active in the hierarchy count; returns null when none of that name is
            // active.
            return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        /// <summary>The state of the object of that name or "a/b" path: active, position, rotation,
        /// velocity, text, value, sprite, colour. Where several share it, each that the scripts use (not the blank
        /// made for a script's field that they replaced), with its path.</summary>
        public static string Show(string name)
        {
            // The match is on whole path segments: "/" is put before the trimmed name, so "Text"
            // does not match "HelpText", while "MyItmScro" in a stage matches both the smith's and
            // the merchant's list.
            var found = Engine.Objects.Where(g => Path(g).EndsWith("/" + name.Trim('/'))).ToList();
            if (found.Count == 0) return name + ": no such object";
            // Blanks are dropped only when at least one real object matches, so a name held only
            // by blanks still shows them.
            if (found.Any(g => !g.blank)) found = found.Where(g => !g.blank).ToList();
            if (found.Count == 1) return Show(name, found[0]);
            // Substring(1) drops the path's leading slash.
            return string.Join(Environment.NewLine, found.Select(g => Show(Path(g).Substring(1), g)));
        }

        static string Path(GameObject g)
        {
            // Built root first with a slash before every name: "/AllRole/RoleRectRun/Role".
            return (g.transform.parent == null ? string.Empty : Path(g.transform.parent.gameObject)) + "/" + g.name;
        }

        static string Show(string name, GameObject go)
        {
            // Only the parts the object has are added, taking the first component of each kind.
            var s = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position;
            var angle = go.transform.eulerAngles.z;
            // Rotation is left out when it is exactly zero.
            if (angle != 0) s += ", rotation " + angle.ToString("F2");
            var body = go.GetComponents<Rigidbody2D>().FirstOrDefault();
            if (body != null) s += ", velocity " + body.velocity;
            var control = go.GetComponents<AutoSpriteControlBase>().FirstOrDefault();
            var text = go.GetComponents<SpriteText>().FirstOrDefault();
            if (text != null) s += ", text \"" + text.Text + "\"";
            else if (control != null && control.Text.Length > 0) s += ", text \"" + control.Text + "\"";
            var slider = go.GetComponents<UISlider>().FirstOrDefault();
            if (slider != null) s += ", value " + slider.Value;
            var bar = go.GetComponents<UIProgressBar>().FirstOrDefault();
            if (bar != null) s += ", value " + bar.Value;
            var radio = go.GetComponents<UIRadioBtn>().FirstOrDefault();
            if (radio != null) s += ", value " + radio.Value;
            var toggle = go.GetComponents<UIStateToggleBtn>().FirstOrDefault();
            if (toggle != null) s += ", state " + toggle.StateNum;
            var panel = go.GetComponents<UIPanel>().FirstOrDefault();
            if (panel != null) s += panel.shown ? ", shown" : ", dismissed";
            var audio = go.GetComponents<AudioSource>().FirstOrDefault();
            if (audio != null) s += ", value " + audio.volume;
            var sprite = go.GetComponents<SpriteRenderer>().FirstOrDefault();
            if (sprite != null) s += ", sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name);
            // The colour drawn: the renderer's tint times its material's.
            if (sprite != null && sprite.color * sprite.material.color != Color.white) s += ", colour " + sprite.color * sprite.material.color;
            var animator = go.GetComponents<Animator>().FirstOrDefault();
            // Every animator parameter is read with GetBool, whatever its kind.
            if (animator != null) s += string.Concat(animator.parameters.Select(p => ", " + p.name + " " + animator.GetBool(p.name)));
            var anim = go.GetComponents<BoneAnimation>().FirstOrDefault();
            if (anim != null) s += ", clip " + anim.PlayingClip + (anim.isPlaying ? " playing" : " ended");
            return s;
        }
    }
}
