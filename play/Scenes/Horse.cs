/*
 * Builds the column-addition scene: the three terms' tens and units digits are made under a Draw
 * object that is then hidden, while the question shows Number1 to Number3 at y 3. The Sum pair is
 * also put under Draw, so it is hidden too. Eight boxes in a row at y 0.5 each carry a hidden
 * digit and a normal or bad frame. The asnwers array lists, in the same order as the boxes, the
 * number each box belongs to, and ten keys and a Check box complete the scene.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // HorseGameManager: three two-digit numbers to add in columns; eight answer boxes (tens, units of each
    // number, then of the sum), ten digit keys and a check button.
    public static class Horse
    {
        /// <summary>
        /// This order must match the asnwers array: box i belongs to asnwers[i].
        /// </summary>
        static readonly string[] BoxNames = { "Tens1", "Units1", "Tens2", "Units2", "Tens3", "Units3", "SumTens", "SumUnits" };

        public static void Build(string[] args)
        {
            HorseGameManager game = Scenes.Build.Obj("Game").AddComponent<HorseGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.checkButton = Scenes.Build.Box("Check", 5, -1.5f, null, 1.5f, 1);

            // The drawn digits the game picks (kept out of sight) and the question it shows.
            Transform draw = Scenes.Build.Obj("Draw").transform;
            // The first term's tens digit runs from 3 to 4 and the second's and third's from 2 to
            // 9 and 1 to 9; all units run from 0 to 9.
            game.termen1Raspuns = new[] { Number("T", -1, 0, draw, 3, 4), Number("U", 0, 0, draw, 0, 9) };
            game.termen2Raspuns = new[] { Number("T", -1, 0, draw, 2, 9), Number("U", 0, 0, draw, 0, 9) };
            game.termen3Raspuns = new[] { Number("T", -1, 0, draw, 1, 9), Number("U", 0, 0, draw, 0, 9) };
            HorseQuestion question = Scenes.Build.Obj("Question", 0, 3).AddComponent<HorseQuestion>();
            question.termen1Raspuns = game.termen1Raspuns;
            question.termen2Raspuns = game.termen2Raspuns;
            question.termen3Raspuns = game.termen3Raspuns;
            question.termen1Intrebare = Pair("Number1", -4, question.transform);
            question.termen2Intrebare = Pair("Number2", -1, question.transform);
            question.termen3Intrebare = Pair("Number3", 2, question.transform);
            // The Sum pair is parented to Draw, so it is hidden with Draw rather than shown in the
            // question row.
            question.termen4Intrebare = Pair("Sum", 5, draw);
            // The figure arrays are empty, so no apple figures are built for this scene.
            question.termen1Figura = new AppleNumber[0];
            question.termen2Figura = new AppleNumber[0];
            question.termen3Figura = new AppleNumber[0];
            question.numberLenght = 2;
            game.question = question;
            game.asnwers = new[]
            {
                game.termen1Raspuns[0], game.termen1Raspuns[1], game.termen2Raspuns[0], game.termen2Raspuns[1],
                game.termen3Raspuns[0], game.termen3Raspuns[1], question.termen4Intrebare[0], question.termen4Intrebare[1]
            };
            // Draw is hidden only after every term and the Sum pair are built and stored, and the
            // stored components stay referenced while hidden.
            draw.gameObject.SetActive(false);

            game.hovers = new HorseHover[BoxNames.Length];
            for (int i = 0; i < BoxNames.Length; i++)
            {
                // The boxes are 1.5 apart, with an extra 0.5 before the two sum boxes: i = 5 sits
                // at x 2.5, i = 6 at 4.5 and i = 7 at 6.
                HorseHover hover = Scenes.Build.Box(BoxNames[i], -5 + 1.5f * i + (i >= 6 ? 0.5f : 0), 0.5f).AddComponent<HorseHover>();
                hover.hoverRenderer = hover.GetComponent<SpriteRenderer>();
                // Both the frame and the digit use the box's x after placement, so they stay
                // centred on it.
                hover.sequence = Scenes.Build.Seq("Frame", hover.transform.position.x, 0.5f, hover.transform, "normal", "bad");
                hover.number = Number("Digit", hover.transform.position.x, 0.5f, hover.transform, 0, 9);
                // The digit starts hidden.
                hover.number.gameObject.SetActive(false);
                game.hovers[i] = hover;
            }

            game.buttons = Scenes.Build.Keys("Key", -6.75f, -3, 1.5f, 1, true);
        }

        static AppleNumber Number(string name, float x, float y, Transform parent, int min, int max)
        {
            // The ObjectSequence that Digits returns is on the same object as the new AppleNumber,
            // so number.number is that number's own digit display.
            AppleNumber number = Scenes.Build.Digits(name, x, y, parent).gameObject.AddComponent<AppleNumber>();
            number.number = number.GetComponent<ObjectSequence>();
            number.minNumber = min;
            number.maxNumber = max;
            return number;
        }

        // A two-digit number shown as tens and units.
        static AppleNumber[] Pair(string name, float x, Transform parent)
        {
            // The pair takes its parent's y, and its units digit sits 0.6 to the right of its tens
            // digit.
            Transform pair = Scenes.Build.Obj(name, x, parent.position.y, parent).transform;
            return new[] { Number("Tens", x, pair.position.y, pair, 0, 9), Number("Units", x + 0.6f, pair.position.y, pair, 0, 9) };
        }
    }
}
