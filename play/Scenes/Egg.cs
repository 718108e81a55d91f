/*
 * Builds the egg scene. A label shows three fractions whose EggLabel numbers are the denominators
 * 2, 3 and 5. Ten nests stand in two rows of five, and each nest is held both in the flat
 * eggsGrass array and in its row. Each egg has three looks, with index 1 listed as good and index
 * 2 as bad.
 */
using UnityEngine;
using EduUtils.ElevUtils;

namespace Play.Scenes
{
    // EggGameManager: the fraction on the Label (Half, Third, Fifth) and two rows of nests Nest1..Nest10, some holding
    // an egg; a click on a nest selects it or lets it go (Selected), Check checks the selection.
    public static class Egg
    {
        public static void Build(string[] args)
        {
            EggGameManager game = Scenes.Build.Obj("Game").AddComponent<EggGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starFX = Scenes.Build.Fx("star");
            game.starSpawnPos = Scenes.Build.Obj("StarPos", 0, 3).transform;
            game.toAsk = 3;
            game.label = Scenes.Build.Seq("Label", 0, 3, null, "Half", "Third", "Fifth");
            // parts[i] goes with label child i: Half 2, Third 3, Fifth 5.
            int[] parts = { 2, 3, 5 };
            for (int i = 0; i < 3; i++)
            {
                game.label.children[i].AddComponent<EggLabel>().number = parts[i];
            }

            game.eggsGrass = new EggGrass[10];
            game.eggsRow = new EggRow[2];
            for (int r = 0; r < 2; r++)
            {
                // The two rows sit at y = 1 and y = -1.
                game.eggsRow[r] = Scenes.Build.Obj("Row" + (r + 1), 0, 1 - 2 * r).AddComponent<EggRow>();
                game.eggsRow[r].eggsGrass = new EggGrass[5];
                for (int i = 0; i < 5; i++)
                {
                    // A nest's number is its eggsGrass index plus one. Row 2, place 3 (r = 1, i =
                    // 2) is Nest8 at (0, -1), stored at index 7.
                    EggGrass nest = Scenes.Build.Box("Nest" + (5 * r + i + 1), -4 + 2 * i, 1 - 2 * r, game.eggsRow[r].transform, 1.5f, 1.5f).AddComponent<EggGrass>();
                    nest.egg = Scenes.Build.Seq("Egg", -4 + 2 * i, 1 - 2 * r, nest.transform, "Plain", "Good", "Bad");
                    // Selected sits 0.6 below its nest and starts hidden.
                    nest.eggHover = Scenes.Build.Sprite("Selected", -4 + 2 * i, 1 - 2 * r - 0.6f, nest.transform);
                    nest.eggHover.SetActive(false);
                    nest.goodIndexes = new[] { 1 };
                    nest.badIndexes = new[] { 2 };
                    game.eggsGrass[5 * r + i] = nest;
                    game.eggsRow[r].eggsGrass[i] = nest;
                }
            }
            game.checkButton = Scenes.Build.Box("Check", 0, -3, null, 2, 1);
        }
    }
}
