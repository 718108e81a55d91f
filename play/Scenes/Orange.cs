/*
 * Builds the orange addition scene: the manager with three lives, two sounds and two questions,
 * and a question whose shown terms are 2-digit columns above a 3-digit result column. Its answer
 * terms are separate units and tens digits made under a "Draw" object. That object is hidden once
 * the manager has been handed those four digits and the result digits.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // OrangeGameManager: a column addition of two two-digit numbers; its result is typed with ten digit keys,
    // units first (the shown Hover marks the digit asked).
    public static class Orange
    {
        public static void Build(string[] args)
        {
            OrangeGameManager game = Scenes.Build.Obj("Game").AddComponent<OrangeGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 2;

            // Digits are listed units first; columns: hundreds x=-1, tens x=0, units x=1.
            Transform draw = Scenes.Build.Obj("Draw").transform;
            AppleQuestion question = Scenes.Build.Obj("Question", 0, 2).AddComponent<AppleQuestion>();
            // The tens digit gets a minimum of 1 and the units digit 0, both capped at 9 by
            // Number, so each answer term's tens digit ranges from 1 to 9.
            question.termen1Raspuns = new[] { Number("U", 1, 0, draw, 0), Number("T", 0, 0, draw, 1) };
            question.termen2Raspuns = new[] { Number("U", 1, 0, draw, 0), Number("T", 0, 0, draw, 1) };
            question.termen1Intrebare = Scenes.Build.Column("Number1", 1, 2, question.transform, 2);
            question.termen2Intrebare = Scenes.Build.Column("Number2", 1, 1, question.transform, 2);
            question.termen3 = Scenes.Build.Column("Result", 1, -0.5f, question.transform, 3);
            question.adunare = true;
            // The 3 matches the three digits of the result column built just above.
            question.numberLenght = 3;
            game.question1 = question;
            game.questionNumbers = new[] { question.termen1Raspuns[0], question.termen1Raspuns[1], question.termen2Raspuns[0], question.termen2Raspuns[1] };
            game.asnwers = question.termen3;
            draw.gameObject.SetActive(false);

            game.hovers = new ObjectSequence[3];
            for (int i = 0; i < 3; i++)
            {
                // The hovers share the result column's y of -0.5 and step left from x 1 to -1, one
                // for each result digit.
                game.hovers[i] = Scenes.Build.Seq("Hover", 1 - i, -0.5f, null, "mark", "bad");
            }
            game.buttons = Scenes.Build.Keys("Key", -6.75f, -3, 1.5f, 1, false);
        }

        /// <summary>
        /// Adds an AppleNumber to a new digit sequence and points its number field at the
        /// ObjectSequence found on that same object.
        /// </summary>
        static AppleNumber Number(string name, float x, float y, Transform parent, int min)
        {
            AppleNumber number = Scenes.Build.Digits(name, x, y, parent).gameObject.AddComponent<AppleNumber>();
            number.number = number.GetComponent<ObjectSequence>();
            number.minNumber = min;
            number.maxNumber = 9;
            return number;
        }
    }
}
