using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // FanGameMainScript (object "Game"), two levels. The animal runs from "Start" (-6,0) to "End" (6,0) through the
    // path handles "Handle1" (-2,0) and "Handle2" (2,0), which drag between x -6 and 6. Level 1: a hay ("Coin") and an
    // "Enemy"; level 2: a hay that swings until the run starts, an "Enemy" and a "Rock" that walks to and fro.
    // "AnimalButton" (Play/Pause) runs the animal, "ReloadButton" restarts the level. 3 lives.
    public static class Fan
    {
        /// <summary>
        /// Builds the path game. The main script gets lives, sounds, two particle prefabs, two
        /// buttons and a list of two level prefabs. Each level is first built as a scene object and
        /// filled with tagged trigger sprites, then turned into a prefab. A level holds limits at x
        /// ±7, a path line from Start through two draggable handles to End, and a kinematic animal
        /// with a trigger collider.
        /// </summary>
        public static void Build(string[] args)
        {
            FanGameMainScript game = Scenes.Build.Obj("Game").AddComponent<FanGameMainScript>();
            game.lifeHud = Scenes.Build.Life(3);
            game.GoodFX = Scenes.Build.Clip("good");
            game.BadFX = Scenes.Build.Clip("bad");
            game.ClickFX = Scenes.Build.Clip("click");
            // Cleaner builds an object with a ParticleSystemCleaner and keeps only the prefab made
            // from it.
            game.PoofFX = Cleaner("Poof");
            game.StarsFX = Cleaner("Stars");
            game.AnimalButton = Scenes.Build.Seq("AnimalButton", -7, -4, null, "Play", "Pause");
            // AnimalButton gets a collider of default size; ReloadButton's box comes from Box.
            game.AnimalButton.gameObject.AddComponent<BoxCollider2D>();
            game.ReloadButton = Scenes.Build.Box("ReloadButton", 7, -4).transform;

            BooringLevelManager one = Level("Level1");
            Hit("Coin", "coin", 2, 2, one.transform);
            Hit("Enemy", "enemy", -2, -2, one.transform);
            BooringLevelManager two = Level("Level2");
            // Level 2's hay gets a SpecialCircleControl between SwingA (-1, 2) and SwingB (1, 2),
            // with distance 1.
            SpecialCircleControl swing = Hit("Coin", "coin", -1, 2, two.transform).AddComponent<SpecialCircleControl>();
            swing.PointA = Scenes.Build.Obj("SwingA", -1, 2, two.transform).transform;
            swing.PointB = Scenes.Build.Obj("SwingB", 1, 2, two.transform).transform;
            swing.distance = 1;
            Hit("Enemy", "enemy", 0, 0, two.transform);
            // The rock's ObstacleController gets RockLeft (-4, -2) and RockRight (4, -2) as its
            // ends.
            ObstacleController rock = Hit("Rock", "obstacle", -4, -2, two.transform).AddComponent<ObstacleController>();
            rock.Left = Scenes.Build.Obj("RockLeft", -4, -2, two.transform).transform;
            rock.Right = Scenes.Build.Obj("RockRight", 4, -2, two.transform).transform;
            rock.switchPos = true;
            // Levels holds the Prefab results in order, with level 1 at index 0.
            game.Levels = new[] { Scenes.Build.Prefab(one), Scenes.Build.Prefab(two) };
        }

        static BooringLevelManager Level(string name)
        {
            GameObject root = Scenes.Build.Obj(name);
            BooringLevelManager level = root.AddComponent<BooringLevelManager>();
            Transform left = Scenes.Build.Obj("LeftLimit", -7, 0, root.transform).transform;
            Transform right = Scenes.Build.Obj("RightLimit", 7, 0, root.transform).transform;
            PathLineCreator path = Scenes.Build.Obj("PathLine", 0, 0, root.transform).AddComponent<PathLineCreator>();
            path.pathRenderer = path.gameObject.AddComponent<LineRenderer>();
            path.startObject = Scenes.Build.Sprite("Start", -6, 0, root.transform).transform;
            path.endObject = Scenes.Build.Sprite("End", 6, 0, root.transform).transform;
            path.IntermediateObject = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                // The handles start at x = -2 and 2 (4 * i - 2). Each is bound by the -7 and 7
                // limits of its own level.
                DragableLimit handle = Scenes.Build.Box("Handle" + (i + 1), 4 * i - 2, 0, root.transform, 0.6f, 0.6f).AddComponent<DragableLimit>();
                handle.LeftTarget = left;
                handle.RighTarget = right;
                // The handles become the path's intermediate points, Handle1 first.
                path.IntermediateObject[i] = handle.transform;
            }
            level.pathLine = path;
            level.character = Scenes.Build.Sprite("Animal", -6, 0, root.transform).transform;
            // The animal starts on Start at (-6, 0). Its trigger radius of 0.3 matches every Hit
            // object.
            level.character.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
            level.character.GetComponent<CircleCollider2D>().isTrigger = true;
            // Unity reports 2D trigger contacts only when one of the two colliders has a
            // Rigidbody2D, so this kinematic body lets the animal's triggers fire.
            level.character.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            return level;
        }

        // A hay, enemy or obstacle: what the animal's trigger meets, by its tag.
        static GameObject Hit(string name, string tag, float x, float y, Transform level)
        {
            GameObject go = Scenes.Build.Sprite(name, x, y, level);
            // The tag tells a hay (coin), an enemy and an obstacle apart. Unity throws when a tag
            // is set that the project does not define.
            go.tag = tag;
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            circle.radius = 0.3f;
            circle.isTrigger = true;
            return go;
        }

        static ParticleSystemCleaner Cleaner(string name)
        {
            return Scenes.Build.Prefab(Scenes.Build.Obj(name).AddComponent<ParticleSystemCleaner>());
        }
    }
}
