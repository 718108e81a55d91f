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
            AppleNumber[] first = Row("First", 2.5f, q, 2);
            AppleNumber[] second = Row("Second", 1.5f, q, 2);
            Scenes.Build.Sprite("Plus", -1, 1.5f, q);
            game.liniuta = Scenes.Build.Sprite("Line", 0, 0.8f, q).transform;
            AppleNumber[] result = Row("Result", 0, q, 3);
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
                game.hovers[i] = Scenes.Build.Seq("Hover", 1 - i, 0, null, "hover", "X");
            }
            game.buttons = new ObjectSequence[10];
            for (int i = 0; i < 10; i++)
            {
                ObjectSequence button = Scenes.Build.Digits("Button" + i, -4.5f + i, -3, null);
                button.setCurrentChildIndex(i);
                button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
                game.buttons[i] = button;
            }
        }

        // The digits of one line of the column (index 0 = units, rightmost at x = 1), created from the left.
        static AppleNumber[] Row(string name, float y, Transform parent, int length)
        {
            Transform row = Scenes.Build.Obj(name, 0, y, parent).transform;
            string[] place = { "Units", "Tens", "Hundreds" };
            AppleNumber[] digits = new AppleNumber[length];
            for (int i = length - 1; i >= 0; i--)
            {
                digits[i] = Scenes.Build.Digits(place[i], 1 - i, y, row).gameObject.AddComponent<AppleNumber>();
                digits[i].number = digits[i].GetComponent<ObjectSequence>();
                digits[i].minNumber = i == 0 ? 0 : 1;
                digits[i].maxNumber = 9;
            }
            return digits;
        }
    }
}
