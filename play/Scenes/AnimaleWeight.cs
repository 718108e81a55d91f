/*
 * Builds the animal-weight scene. A game object gets lives, sounds and three stage positions, then
 * a sequence of six animals, each with its weight and unit. Three labels follow, each able to show
 * a unit and a number of one, two or three digits. The animal table is read twice, once for the
 * sequence names and once for each child's component, so its row order fixes which child gets
 * which data.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // AnimaleWeightGameManager: an animal walks in and three labels Label1..Label3 show its weight with the units
    // g, kg and t; a number shows through its layout (Digits1..Digits3), most significant digit first (Digit1).
    public static class AnimaleWeight
    {
        public static void Build(string[] args)
        {
            AnimaleWeightGameManager game = Scenes.Build.Obj("Game").AddComponent<AnimaleWeightGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.bubbleFX = Scenes.Build.Fx("bubble");
            game.toAsk = 3;
            game.left = Scenes.Build.Obj("Left", -10, 1).transform;
            game.middle = Scenes.Build.Obj("Middle", 0, 1).transform;
            game.right = Scenes.Build.Obj("Right", 10, 1).transform;
            game.bubblePos = Scenes.Build.Obj("BubblePos", 0, 3).transform;

            // name, weight, unit (0 g, 1 kg, 2 t), walks in from the right
            object[][] animals =
            {
                new object[] { "Elephant", 6, 2, true },
                new object[] { "Cat", 4, 1, false },
                new object[] { "Hamster", 100, 0, true },
                new object[] { "Horse", 500, 1, false },
                new object[] { "Whale", 150, 2, true },
                new object[] { "Mouse", 20, 0, false },
            };
            // Names are taken in table order, and children[i] is later matched to row i with the
            // same index.
            string[] names = new string[animals.Length];
            for (int i = 0; i < animals.Length; i++)
            {
                names[i] = (string)animals[i][0];
            }
            game.animal = Scenes.Build.Seq("Animal", -10, 1, null, names);
            for (int i = 0; i < animals.Length; i++)
            {
                AnimaleWeightAnimal a = game.animal.children[i].AddComponent<AnimaleWeightAnimal>();
                a.weight = (int)animals[i][1];
                // Exactly one of g, kg and t is set for unit codes 0..2; any other code would
                // leave all three false. Elephant, with code 2, sets only t.
                a.g = (int)animals[i][2] == 0;
                a.kg = (int)animals[i][2] == 1;
                a.t = (int)animals[i][2] == 2;
                a.right = (bool)animals[i][3];
            }

            game.labels = new AnimalWeightLabel[3];
            for (int i = 0; i < 3; i++)
            {
                // For i = 0, 1, 2 the labels sit at x = -4, 0, 4, all at y = -3.
                float x = -4 + 4 * i, y = -3;
                AnimalWeightLabel label = Scenes.Build.Box("Label" + (i + 1), x, y, null, 3, 1.5f).AddComponent<AnimalWeightLabel>();
                label.text = Scenes.Build.Seq("Unit", x, y, label.transform, "g", "kg", "t");
                // The three layout children hold one, two and three digits, in that order.
                label.number = Scenes.Build.Seq("Number", x - 0.6f, y, label.transform, "Digits1", "Digits2", "Digits3");
                label.oneDigit = Scenes.Build.Digits("Digit1", x - 0.6f, y, label.number.children[0].transform);
                label.twoDigits = new ObjectSequence[2];
                label.treeDigits = new ObjectSequence[3];
                for (int d = 0; d < 3; d++)
                {
                    if (d < 2)
                    {
                        label.twoDigits[d] = Scenes.Build.Digits("Digit" + (d + 1), x - 0.9f + 0.3f * d, y, label.number.children[1].transform);
                    }
                    // Digits are 0.3 apart and every layout ends at x - 0.6, so the last digit
                    // always lines up. For the first label (x = -4) the single digit is at -4.6,
                    // the two digits at -4.9 and -4.6, and the three digits at -5.2, -4.9 and
                    // -4.6.
                    label.treeDigits[d] = Scenes.Build.Digits("Digit" + (d + 1), x - 1.2f + 0.3f * d, y, label.number.children[2].transform);
                }
                // The loop always builds three labels, matching the array of 3.
                game.labels[i] = label;
            }
            // The units the labels are given: one per label.
            game.text = game.labels[0].text;
        }
    }
}
