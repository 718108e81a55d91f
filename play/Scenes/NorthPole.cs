/*
 * Builds the north-pole addition scene. A "Game" object carries the manager, with three lives, the
 * good and bad sounds and three questions to ask. A "Question" object holds two 2-digit term
 * columns, a plus sign, a line and a 3-digit result column. The same term columns serve as both
 * the shown terms and the answer terms, and the manager also gets their four digits directly.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // NorthPoleGameManager: a column addition of two 2-digit numbers; the result (up to 3 digits) is entered from the
    // units digit with the buttons Button0..Button9, the hover marking the digit asked.
    public static class NorthPole
    {
        public static void Build(string[] args)
        {
            NorthPoleGameManager game = Scenes.Build.Obj("Game").AddComponent<NorthPoleGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 3;

            AppleQuestion question = Scenes.Build.Obj("Question").AddComponent<AppleQuestion>();
            Transform q = question.transform;
            AppleNumber[] first = Scenes.Build.Column("First", 1, 2.5f, q, 2);
            AppleNumber[] second = Scenes.Build.Column("Second", 1, 1.5f, q, 2);
            Scenes.Build.Sprite("Plus", -1, 1.5f, q);
            game.liniuta = Scenes.Build.Sprite("Line", 0, 0.8f, q).transform;
            AppleNumber[] result = Scenes.Build.Column("Result", 1, 0, q, 3);
            // Only element 1 of each term is given a minimum of 1; element 0 keeps the minimum
            // Column gave it.
            first[1].minNumber = second[1].minNumber = 1;
            question.termen1Raspuns = question.termen1Intrebare = first;
            question.termen2Raspuns = question.termen2Intrebare = second;
            question.termen3 = result;
            question.adunare = true;
            question.numberLenght = result.Length;
            game.question1 = question;
            game.questionNumbers = new AppleNumber[] { first[0], first[1], second[0], second[1] };
            game.asnwers = result;

            game.hovers = new ObjectSequence[result.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // Hover i sits at x = 1 - i, so the three hovers land at x 1, 0 and -1, on the
                // result row's y of 0.
                game.hovers[i] = Scenes.Build.Seq("Hover", 1 - i, 0, null, "hover", "X");
            }
            game.buttons = Scenes.Build.Keys("Button", -4.5f, -3, 1, 0.9f, false);
        }
    }
}
