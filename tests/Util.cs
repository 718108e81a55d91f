using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A game started through play's own Session, with what it prints captured.
    public class Run
    {
        readonly StringWriter output = new StringWriter();
        readonly Session session;

        public Run(string game, int seed, params string[] args)
        {
            // Set before the Session is built so its startup output is captured too; one shared
            // writer works only because this assembly runs tests one at a time.
            Console.SetOut(output);
            // Seeded before the Session starts so each seed replays the same game.
            UnityEngine.Random.InitState(seed);
            session = new Session(game, args);
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        public bool Ended
        {
            get { return session.Ended; }
        }

        // Runs command lines; fails on one the start doesn't know, or when a script threw.
        public Run Do(params string[] lines)
        {
            foreach (string line in lines)
            {
                Assert.True(session.Do(line), "unknown command: " + line);
            }
            // Output accumulates, so after a script throws, every later Do on this Run fails.
            Assert.DoesNotContain("[exception]", Output);
            return this;
        }

        public static T Game<T>(string path) where T : Component
        {
            return Host.Find(path).GetComponent<T>();
        }

        public static T Get<T>(object target, string field)
        {
            return Play.Scenes.Build.Get<T>(target, field);
        }
    }
}
