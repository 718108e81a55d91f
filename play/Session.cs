/*
 * Drives a game through text commands. The constructor finds the scene class by name, resets the
 * host, registers the layers and runs Build between BeginScene and EndScene. Do turns each line
 * into mouse, key and timed-run calls on Host, stepping after each input change so the game sees
 * it.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Play
{
    // The host's part: builds a game's scene, runs the frame loop and feeds the player's commands.
    public class Session
    {
        public Session(string game, params string[] args)
        {
            // A game of "Wizard" resolves to Play.Scenes.Wizard; an unknown name fails before any
            // host state is reset.
            Type scene = Type.GetType("Play.Scenes." + game);
            if (scene == null)
            {
                throw new ArgumentException("No game named " + game);
            }
            Host.Reset();
            // The project's user layers (its tag manager).
            Host.SetLayer(8, "Bullet");
            Host.SetLayer(9, "Train");
            Host.BeginScene();
            // Build is static, so the target is null; args is wrapped in object[] so the string
            // array arrives as the one parameter.
            scene.GetMethod("Build").Invoke(null, new object[] { args });
            Host.EndScene();
            Host.Step();
        }

        public bool Ended
        {
            get { return Application.quitRequested; }
        }

        // Runs one command line; returns false when it is not a command.
        public bool Do(string line)
        {
            // RemoveEmptyEntries drops repeated spaces: "move  1 2" gives move, 1, 2.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines, and any line after the game has ended, count as handled commands that
            // do nothing.
            if (w.Length == 0 || Ended)
            {
                return true;
            }
            switch (w[0])
            {
                case "show":
                    Console.Write(Host.Render());
                    return true;
                case "click":
                    if (w.Length < 2)
                    {
                        return false;
                    }
                    // An unknown path prints a message but still counts as a command; the step
                    // lets the game see the mouse at its new place before the press.
                    if (MoveTo(w[1]))
                    {
                        Host.Step();
                        Press(true);
                        Press(false);
                    }
                    return true;
                case "down":
                    // Without a target, the button is pressed wherever the mouse already is.
                    if (w.Length == 1 || MoveTo(w[1]))
                    {
                        Press(true);
                    }
                    return true;
                case "up":
                    Press(false);
                    return true;
                case "move":
                    // Two numbers are world coordinates, and one word is an object path, so "move
                    // 3" looks for an object named 3.
                    if (w.Length > 2)
                    {
                        float x, y;
                        if (!Number(w[1], out x) || !Number(w[2], out y))
                        {
                            return false;
                        }
                        Host.MouseWorld = new Vector3(x, y, 0);
                    }
                    else if (w.Length < 2)
                    {
                        return false;
                    }
                    else if (!MoveTo(w[1]))
                    {
                        return true;
                    }
                    Host.Step();
                    return true;
                case "key":
                case "hold":
                    KeyCode key;
                    float seconds = 0;
                    // && binds before ||, so seconds are parsed only for hold with a third word;
                    // key, or hold alone, keeps the key down for one step.
                    if (w.Length < 2 || !Enum.TryParse(w[1], true, out key) || w[0] == "hold" && w.Length > 2 && !Number(w[2], out seconds))
                    {
                        return false;
                    }
                    Host.SetKey(key, true);
                    if (w[0] == "hold" && w.Length > 2)
                    {
                        Host.Run(seconds);
                    }
                    else
                    {
                        Host.Step();
                    }
                    Host.SetKey(key, false);
                    Host.Step();
                    return true;
                case "wait":
                    // seconds is declared in the key section and reused here, since switch
                    // sections share one scope.
                    if (w.Length < 2 || !Number(w[1], out seconds))
                    {
                        return false;
                    }
                    Host.Run(seconds);
                    return true;
            }
            return false;
        }

        void Press(bool down)
        {
            Host.SetMouseButton(down);
            Host.Step();
        }

        bool MoveTo(string path)
        {
            GameObject target = Host.Find(path);
            if (target == null)
            {
                Console.WriteLine("no object " + path);
                return false;
            }
            Host.MouseWorld = target.transform.position;
            return true;
        }

        static bool Number(string s, out float n)
        {
            // The invariant culture makes "1.5" parse the same in every locale; AllowThousands
            // also accepts "1,000".
            return float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out n);
        }
    }
}
