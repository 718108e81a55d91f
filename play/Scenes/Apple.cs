using System.Linq;
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // AppleGameManager (play argument: gameNumber 0..3, default 0): two column operations on 2-digit numbers, Question1
    // on the left, Question2 on the right (shown once Question1 is done); each result is entered from the units digit
    // with the buttons Button0..Button9, the hover marking the digit asked.
    //   0: A + B, then A + (A + B)    1: A - B, then A + (A - B)    2: A + B, then C - D    3: A - B, then B - D
    public static class Apple
    {
        // The inspector's digit ranges of the rows A, B, C, D for each gameNumber: units min, max, tens min, max.
        static readonly int[][] Ranges = {
            new[] { 0, 4, 1, 4,  0, 9, 1, 9,  0, 9, 1, 9,  0, 9, 1, 9 },
            new[] { 0, 9, 1, 9,  0, 9, 1, 9,  0, 9, 1, 9,  0, 9, 1, 9 },
            new[] { 0, 4, 1, 4,  0, 5, 1, 5,  5, 9, 5, 9,  0, 4, 1, 4 },
            new[] { 0, 9, 1, 9,  0, 9, 1, 8,  0, 9, 1, 9,  0, 9, 1, 7 },
        };

        public static void Build(string[] args)
        {
            int g = args.Length > 0 ? int.Parse(args[0]) : 0;
            AppleGameManager game = Scenes.Build.Obj("Game").AddComponent<AppleGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.gameNumber = g;

            AppleQuestion q1 = Question("Question1", -3, g == 0 || g == 2);
            AppleQuestion q2 = Question("Question2", 3, g < 2);
            AppleNumber[] a = q1.termen1Raspuns, b = q1.termen2Raspuns, c = q2.termen1Intrebare, d = q2.termen2Intrebare;
            q2.termen1Raspuns = g == 2 ? c : g == 3 ? b : a;
            q2.termen2Raspuns = g >= 2 ? d : q1.termen3;
            AppleNumber[][] rows = { a, b, c, d };
            for (int r = 0; r < 4; r++)
            {
                for (int i = 0; i < 2; i++)
                {
                    rows[r][i].minNumber = Ranges[g][4 * r + 2 * i];
                    rows[r][i].maxNumber = Ranges[g][4 * r + 2 * i + 1];
                }
            }
            game.question1 = q1;
            game.question2 = q2;

            AppleOrdin ordin = Scenes.Build.Obj("Ordin").AddComponent<AppleOrdin>();
            ordin.termen1 = g == 3 ? b : a;
            ordin.termen2 = g == 3 ? a : b;
            ordin.termen3 = d;
            ordin.questionNumbers = a.Concat(b).Concat(c).Concat(d).ToArray();
            game.questionScript = ordin;

            game.asnwers = q1.termen3.Concat(q2.termen3).ToArray();
            game.hovers = new ObjectSequence[game.asnwers.Length];
            for (int i = 0; i < game.asnwers.Length; i++)
            {
                Vector3 p = game.asnwers[i].transform.position;
                game.hovers[i] = Scenes.Build.Seq("Hover", p.x, p.y - 0.5f, null, "hover", "X");
                game.hovers[i].gameObject.SetActive(false);
            }
            game.buttons = Scenes.Build.Keys("Button", -4.5f, -3, 1, 0.9f, false);
        }

        // A column operation at x: rows First and Second, the sign, and the Result row (inactive, its digits clear).
        static AppleQuestion Question(string name, float x, bool add)
        {
            AppleQuestion question = Scenes.Build.Obj(name, x, 0).AddComponent<AppleQuestion>();
            Transform q = question.transform;
            question.termen1Raspuns = question.termen1Intrebare = Scenes.Build.Column("First", x, 2.5f, q, 2);
            question.termen2Raspuns = question.termen2Intrebare = Scenes.Build.Column("Second", x, 1.5f, q, 2);
            Scenes.Build.Sprite(add ? "Plus" : "Minus", x - 2, 1.5f, q);
            Scenes.Build.Sprite("Line", x - 0.5f, 0.8f, q);
            question.termen3 = Scenes.Build.Column("Result", x, 0, q, 2);
            foreach (AppleNumber digit in question.termen3)
            {
                foreach (GameObject child in digit.number.children)
                {
                    child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
                digit.gameObject.SetActive(false);
            }
            question.adunare = add;
            question.diferenta = !add;
            question.numberLenght = 2;
            return question;
        }
    }
}
