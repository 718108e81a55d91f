/*
 * Builds the multiplication scene. Candies and a number sit on the left, and a column question
 * multiplies a three-digit term by one digit. The result row has three digits whose sprites start
 * fully transparent. The same digit arrays serve as both the asked and the answer terms, feed
 * questionNumbers and the answers, and each result digit gets one hover.
 */
using System.Linq;
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // CandyGameManager: a 3-digit number times the candies shown (Candies, Number); the product is entered from the
    // units digit with the buttons Button0..Button9, the hover marking the digit asked.
    public static class Candy
    {
        public static void Build(string[] args)
        {
            CandyGameManager game = Scenes.Build.Obj("Game").AddComponent<CandyGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 3;
            game.candys = Scenes.Build.Digits("Candies", -5, 2, null, 0, 5);
            game.number = Scenes.Build.Digits("Number", -5, 0.5f, null).gameObject.AddComponent<AppleNumber>();
            // Points the AppleNumber at the ObjectSequence that Digits created on the same object.
            game.number.number = game.number.GetComponent<ObjectSequence>();

            AppleQuestion question = Scenes.Build.Obj("Question").AddComponent<AppleQuestion>();
            Transform q = question.transform;
            AppleNumber[] first = Scenes.Build.Column("First", 1, 2.5f, q, 3);
            AppleNumber[] second = Scenes.Build.Column("Second", 1, 1.5f, q, 1);
            Scenes.Build.Sprite("Times", -2, 1.5f, q);
            Scenes.Build.Sprite("Line", 0, 0.8f, q);
            AppleNumber[] result = Scenes.Build.Column("Result", 1, 0, q, 3);
            question.termen1Raspuns = question.termen1Intrebare = first;
            question.termen2Raspuns = question.termen2Intrebare = second;
            question.termen3 = result;
            question.inmultire = true;
            // numberLenght follows the result row, so it is 3 here.
            question.numberLenght = result.Length;
            game.question1 = question;
            // The multiplier digit is limited to 2..5.
            second[0].minNumber = 2;
            second[0].maxNumber = 5;
            first[2].minNumber = 1;
            // questionNumbers lists the single multiplier digit first, then the three digits of
            // the first term.
            game.questionNumbers = second.Concat(first).ToArray();
            game.asnwers = result;
            foreach (AppleNumber digit in result)
            {
                foreach (GameObject child in digit.number.children)
                {
                    // Alpha 0 hides each result digit's sprites while leaving them in place.
                    child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
            }

            game.hovers = new ObjectSequence[result.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // For i = 0, 1, 2 the hovers go at x = 1, 0, -1, half a unit below the result row.
                // hovers[i] pairs with asnwers[i].
                game.hovers[i] = Scenes.Build.Seq("Hover", 1 - i, -0.5f, null, "hover", "X");
            }
            game.buttons = Scenes.Build.Keys("Button", -4.5f, -3, 1, 0.9f, false);
        }
    }
}
