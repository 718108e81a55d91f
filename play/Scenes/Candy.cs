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
            game.number.number = game.number.GetComponent<ObjectSequence>();

            AppleQuestion question = Scenes.Build.Obj("Question").AddComponent<AppleQuestion>();
            Transform q = question.transform;
            AppleNumber[] first = Row("First", 2.5f, q, 3);
            AppleNumber[] second = Row("Second", 1.5f, q, 1);
            Scenes.Build.Sprite("Times", -2, 1.5f, q);
            Scenes.Build.Sprite("Line", 0, 0.8f, q);
            AppleNumber[] result = Row("Result", 0, q, 3);
            question.termen1Raspuns = question.termen1Intrebare = first;
            question.termen2Raspuns = question.termen2Intrebare = second;
            question.termen3 = result;
            question.inmultire = true;
            question.numberLenght = result.Length;
            game.question1 = question;
            second[0].minNumber = 2;
            second[0].maxNumber = 5;
            first[2].minNumber = 1;
            game.questionNumbers = second.Concat(first).ToArray();
            game.asnwers = result;
            foreach (AppleNumber digit in result)
            {
                foreach (GameObject child in digit.number.children)
                {
                    child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
            }

            game.hovers = new ObjectSequence[result.Length];
            for (int i = 0; i < result.Length; i++)
            {
                game.hovers[i] = Scenes.Build.Seq("Hover", 1 - i, -0.5f, null, "hover", "X");
            }
            game.buttons = new ObjectSequence[10];
            for (int i = 0; i < 10; i++)
            {
                game.buttons[i] = Scenes.Build.Digits("Button" + i, -4.5f + i, -3, null);
                game.buttons[i].setCurrentChildIndex(i);
                game.buttons[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
            }
        }

        // The digits of one line (index 0 = units, at x = 1), digits 0..9.
        static AppleNumber[] Row(string name, float y, Transform parent, int length)
        {
            Transform row = Scenes.Build.Obj(name, 0, y, parent).transform;
            string[] place = { "Units", "Tens", "Hundreds" };
            AppleNumber[] digits = new AppleNumber[length];
            for (int i = length - 1; i >= 0; i--)
            {
                digits[i] = Scenes.Build.Digits(place[i], 1 - i, y, row).gameObject.AddComponent<AppleNumber>();
                digits[i].number = digits[i].GetComponent<ObjectSequence>();
                digits[i].maxNumber = 9;
            }
            return digits;
        }
    }
}
