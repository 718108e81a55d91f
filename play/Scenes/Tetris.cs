/*
 * Builds the falling-block scene on an object named "SCRIPT". The Tetris script gets its sounds,
 * two particle prefabs, a 10 by 10 grid, a fall speed of 1 and one prefab per piece, each piece
 * made of four block sprites. It also gets the ice cube and final cube prefabs, the yeti with a
 * hidden catch sprite, and an igloo whose two shapes start fully transparent.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // Tetris (object "SCRIPT"): a well of 10 columns by 10 rows (world cells (0,0)..(9,9)); pieces come in just
    // above it at (6,10); an igloo of two shapes beside it. Optional argument: one piece name (I O T S Z J L)
    // to get only that piece (the script's spawnRandom off, itemIndex set), else pieces come at random.
    public static class Tetris
    {
        static readonly string[] Names = { "I", "O", "T", "S", "Z", "J", "L" };
        /// <summary>
        /// Each row holds four (x, y) block offsets for the piece of the same index in Names; the O
        /// row, for example, gives (0,0), (1,0), (0,1) and (1,1).
        /// </summary>
        static readonly int[][] Blocks =
        {
            new[] { -1, 0, 0, 0, 1, 0, 2, 0 },
            new[] { 0, 0, 1, 0, 0, 1, 1, 1 },
            new[] { -1, 0, 0, 0, 1, 0, 0, 1 },
            new[] { -1, 0, 0, 0, 0, 1, 1, 1 },
            new[] { 0, 0, 1, 0, -1, 1, 0, 1 },
            new[] { -1, 0, 0, 0, 1, 0, -1, 1 },
            new[] { -1, 0, 0, 0, 1, 0, 1, 1 },
        };

        public static void Build(string[] args)
        {
            global::Tetris game = Scenes.Build.Obj("SCRIPT").AddComponent<global::Tetris>();
            game.popfx = Scenes.Build.Clip("pop");
            game.gatherfx = Scenes.Build.Clip("gather");
            game.poofEffectPrefab = Cleaner("poof");
            game.starsFX = Cleaner("stars");
            game.gridWidth = 10;
            game.gridHeight = 10;
            game.itemFallSpeed = 1;
            game.spawnRandom = args.Length == 0;
            // With no argument the index is 0 and pieces come at random; otherwise the argument's
            // position in Names is used, so "T" gives 2.
            game.itemIndex = args.Length == 0 ? 0 : System.Array.IndexOf(Names, args[0]);

            game.itemPrefabs = new GameObject[Names.Length];
            for (int p = 0; p < Names.Length; p++)
            {
                GameObject piece = Scenes.Build.Obj(Names[p]);
                // Steps two at a time to read one offset pair per block.
                for (int b = 0; b < Blocks[p].Length; b += 2)
                {
                    Scenes.Build.Sprite("Block", Blocks[p][b], Blocks[p][b + 1], piece.transform);
                }
                TetrisItem item = piece.AddComponent<TetrisItem>();
                item.moveUnit = 1;
                // O does not rotate; I, S and Z rotate with limitRotation set, while T, J and L
                // rotate without it.
                item.allowRotation = Names[p] != "O";
                item.limitRotation = Names[p] == "I" || Names[p] == "S" || Names[p] == "Z";
                Host.MarkPrefab(piece);
                game.itemPrefabs[p] = piece;
            }

            game.iceCub = Scenes.Build.Prefab(Scenes.Build.Sprite("IceCube").transform);
            game.FinalCub = Scenes.Build.Prefab(Scenes.Build.Sprite("FinalCube").transform);
            game.Yieti = Scenes.Build.Obj("Yeti", 12.2f, 2).transform;
            Scenes.Build.Sprite("Catch", 12.2f, 2, game.Yieti).SetActive(false);

            Igloo igloo = Scenes.Build.Obj("Igloo", 14, 0).AddComponent<Igloo>();
            igloo.shapeRenders = new[] { Shape("Base", igloo.transform, 0), Shape("Dome", igloo.transform, 1) };
            igloo.fadeIndex = 0.5f;
            game.igloo = igloo;
        }

        static ParticleSystemCleaner Cleaner(string name)
        {
            return Scenes.Build.Prefab(Scenes.Build.Obj(name).AddComponent<ParticleSystemCleaner>());
        }

        static SpriteRenderer Shape(string name, Transform igloo, float y)
        {
            SpriteRenderer shape = Scenes.Build.Sprite(name, igloo.position.x, y, igloo).GetComponent<SpriteRenderer>();
            // Alpha 0 leaves each igloo shape invisible at the start; each shape takes the igloo's
            // x of 14 and a y of 0 or 1.
            shape.color = new Color(1, 1, 1, 0);
            return shape;
        }
    }
}
