/*
 * Builds the match game. A main script gets an explosion sound and a score bar starting at 0, and
 * a 5 × 5 grid of cells is laid out. A generator holds four candy prefabs, and a play object ties
 * the grid and the generator together. Each prefab comes from a sprite whose type is its index in
 * Kinds, and all four share the one Pop object as their explode effect.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

namespace Play.Scenes
{
    // CandyCrushMainScript and CandyCrushGame: a 5 × 5 board of cells named like a spreadsheet (columns A..E,
    // rows 1..5 from the top), four kinds of candy that fall in from above, and a score bar.
    public static class CandyCrush
    {
        const int Size = 5;
        static readonly string[] Kinds = { "Red", "Green", "Blue", "Yellow" };

        public static void Build(string[] args)
        {
            CandyCrushMainScript main = Scenes.Build.Obj("Game").AddComponent<CandyCrushMainScript>();
            main.ExplosionFX = Scenes.Build.Clip("explosion");
            main.scaleIndex = 2;
            main.scalingBar = Scenes.Build.Obj("ScoreBar", -2, 4).AddComponent<ScalingBar>();
            main.scalingBar.bar = Scenes.Build.Sprite("Fill", -2, 4, main.scalingBar.transform).transform;
            main.scalingBar.precentage = 0;

            CandyCrushGrid grid = Scenes.Build.Obj("Board", -2, 2).AddComponent<CandyCrushGrid>();
            grid.rows = new CandyCrushCellArray[Size];
            for (int x = 0; x < Size; x++)
            {
                // rows[x] is row x counted from the top; inside it, y picks the column.
                grid.rows[x] = new CandyCrushCellArray(Size);
                for (int y = 0; y < Size; y++)
                {
                    // The name is the column letter followed by the row number, so x = 1, y = 2
                    // gives "C2".
                    string name = (char)('A' + y) + (x + 1).ToString();
                    // Cell (x, y) is placed at (-2 + y, 2 - x): columns go right and rows go down.
                    // A1 lands at (-2, 2) and E5 at (2, -2).
                    CandyCrushCell cell = Scenes.Build.Box(name, -2 + y, 2 - x, grid.transform).AddComponent<CandyCrushCell>();
                    cell.position = new GridPoint(x, y);
                    grid.rows[x][y] = cell;
                }
            }

            GameObject pop = Scenes.Build.Obj("Pop");
            Host.MarkPrefab(pop);
            DefaultCandyGenerator generator = Scenes.Build.Obj("Candies").AddComponent<DefaultCandyGenerator>();
            generator.candiePrefabs = new CandyCrushElement[Kinds.Length];
            for (int i = 0; i < Kinds.Length; i++)
            {
                CandyCrushElement candy = Scenes.Build.Sprite(Kinds[i]).AddComponent<CandyCrushElement>();
                // type equals the index in Kinds, from 0 for Red to 3 for Yellow.
                candy.type = i;
                candy.movable = true;
                candy.sRenderer = candy.GetComponent<SpriteRenderer>();
                candy.explodeEffectPrefab = pop;
                // The array stores what Prefab returns, not the sprite object built above.
                generator.candiePrefabs[i] = Scenes.Build.Prefab(candy);
            }

            CandyCrushGame game = Scenes.Build.Obj("Play").AddComponent<CandyCrushGame>();
            game.grid = grid;
            game.candyGenerator = generator;
            Scenes.Build.Obj("CandyCrushConfig").AddComponent<CandyCrushConfig>();
            main.game = game;
        }
    }
}
