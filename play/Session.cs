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
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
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
                    if (MoveTo(w[1]))
                    {
                        Host.Step();
                        Press(true);
                        Press(false);
                    }
                    return true;
                case "down":
                    if (w.Length == 1 || MoveTo(w[1]))
                    {
                        Press(true);
                    }
                    return true;
                case "up":
                    Press(false);
                    return true;
                case "move":
                    if (w.Length > 2)
                    {
                        Host.MouseWorld = new Vector3(Number(w[1]), Number(w[2]), 0);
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
                    if (w.Length < 2 || !Enum.TryParse(w[1], true, out key))
                    {
                        return false;
                    }
                    Host.SetKey(key, true);
                    if (w[0] == "hold" && w.Length > 2)
                    {
                        Host.Run(Number(w[2]));
                    }
                    else
                    {
                        Host.Step();
                    }
                    Host.SetKey(key, false);
                    Host.Step();
                    return true;
                case "wait":
                    if (w.Length < 2)
                    {
                        return false;
                    }
                    Host.Run(Number(w[1]));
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

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
