/*
 * Builds the fraction-writing scene: a Game object with FormFractionGameManager gets lives,
 * sounds, a numerator and a denominator, a shape sequence, ten digit keys and a Check box. Each of
 * the three shape forms gets its pieces and both fraction terms, so all the forms point at the
 * same two numbers. Unlike the comparison scene, pieces here get no collider and are spaced one
 * unit apart, starting at x -4.5.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.ElevUtils;

namespace Play.Scenes
{
    // FormFractionGameManager: a shape made of pieces (some filled); the player clicks Numerator or Denominator,
    // then a digit key Key0..Key9, and Check.
    public static class FormFraction
    {
        /// <summary>
        /// These are parallel arrays: Pieces[f] is the piece count of Shapes[f], and both loops
        /// below index them together.
        /// </summary>
        static readonly string[] Shapes = { "Square", "Circle", "Triangle" };
        static readonly int[] Pieces = { 4, 6, 3 };

        public static void Build(string[] args)
        {
            FormFractionGameManager game = Scenes.Build.Obj("Game").AddComponent<FormFractionGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.confetiFX = Scenes.Build.Fx("confetti");
            game.toAsk = 3;

            // The numerator and denominator are stacked at x 3, at y 1 and y -1, on the opposite
            // side from the shape at x -3.
            game.numarator = Number("Numerator", 3, 1);
            game.numitor = Number("Denominator", 3, -1);

            game.form = Scenes.Build.Seq("Shape", -3, 0, null, Shapes);
            for (int f = 0; f < Shapes.Length; f++)
            {
                FormFractionForm form = game.form.children[f].AddComponent<FormFractionForm>();
                form.formPiece = new ObjectSequence[Pieces[f]];
                for (int i = 0; i < Pieces[f]; i++)
                {
                    // With a spacing of 1, the square's pieces lie at x -4.5 to -1.5 and the
                    // circle's at -4.5 to 0.5.
                    form.formPiece[i] = Scenes.Build.Seq("Piece" + (i + 1), -4.5f + i, 0, form.transform, "empty", "filled");
                }
                form.numaratorScript = game.numarator;
                form.numitorScript = game.numitor;
            }

            // These key-row arguments match the ones the division scene uses.
            game.numberButtons = Scenes.Build.Keys("Key", -5.4f, -3.5f, 1.2f, 0.8f, true);
            game.checkButton = Scenes.Build.Box("Check", 5.5f, 0);
        }

        // A fraction term: a one-digit and a two-digit layout, each with its blinking hover.
        static FormFractionNumber Number(string name, float x, float y)
        {
            // Building the term on a 1.5 by 1 box gives the player the area to click when choosing
            // numerator or denominator.
            FormFractionNumber number = Scenes.Build.Box(name, x, y, null, 1.5f, 1).AddComponent<FormFractionNumber>();
            number.numberSeqeunce = Scenes.Build.Seq("Layout", x, y, number.transform, "one", "two");
            Transform one = number.numberSeqeunce.children[0].transform;
            Transform two = number.numberSeqeunce.children[1].transform;
            number.oneDigit = Scenes.Build.Digits("Digit", x, y, one);
            // Each hover sprite sits on its digit's position inside the same layout, so it shows
            // and hides with that layout.
            number.oneDigitHover = Scenes.Build.Sprite("Hover", x, y, one);
            number.twoDigit = new ObjectSequence[] { Scenes.Build.Digits("Tens", x - 0.3f, y, two), Scenes.Build.Digits("Units", x + 0.3f, y, two) };
            number.twoDigitHover = new GameObject[] { Scenes.Build.Sprite("Hover", x - 0.3f, y, two), Scenes.Build.Sprite("Hover", x + 0.3f, y, two) };
            return number;
        }
    }
}
