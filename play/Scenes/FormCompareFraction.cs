/*
 * Builds the fraction-comparison scene: the same Side helper makes both halves from the shared
 * shape and piece tables, with the finished shape on the left at x -4.5 and the shape to colour on
 * the right at x 1.5. A sign sequence with ">", "<" and "=" sits between them at x 0. Only the
 * right side is given a list, so only its pieces get colliders, and that list becomes allForm. On
 * each side, the three shape forms share one numerator and one denominator.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.ElevUtils;

namespace Play.Scenes
{
    // FormCompareFractionGameManager: a filled shape (pieces L1..), a sign and an empty shape (pieces R1..);
    // the player clicks pieces R1.. to colour them, then Check.
    public static class FormCompareFraction
    {
        /// <summary>
        /// Shapes and Pieces are parallel arrays: index f gives a shape and its piece count (square
        /// 4, circle 6, triangle 3), so the two must keep the same length.
        /// </summary>
        static readonly string[] Shapes = { "Square", "Circle", "Triangle" };
        static readonly int[] Pieces = { 4, 6, 3 };

        public static void Build(string[] args)
        {
            FormCompareFractionGameManager game = Scenes.Build.Obj("Game").AddComponent<FormCompareFractionGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.confetiFX = Scenes.Build.Fx("confetti");
            game.toAsk = 3;

            game.completedForm = Side("Left", "L", -4.5f, null);
            game.semn = Scenes.Build.Seq("Sign", 0, 0, null, ">", "<", "=");
            List<ObjectSequence> pieces = new List<ObjectSequence>();
            // Side fills the list while it builds, and ToArray then copies it in build order: R1
            // to R4 of the square, R1 to R6 of the circle, then R1 to R3 of the triangle, 13
            // pieces in all.
            game.toCompleteForm = Side("Right", "R", 1.5f, pieces);
            game.allForm = pieces.ToArray();
            game.checkButton = Scenes.Build.Box("Check", 0, -3.5f);
        }

        // One side: a sequence of the shapes, each made of pieces (0 = empty, 1 = filled), over a fraction.
        static ObjectSequence Side(string name, string piece, float x, List<ObjectSequence> pieces)
        {
            FormCompareFractionNumber numerator = Number(name + "Numerator", x + 1.5f, -1.5f);
            FormCompareFractionNumber denominator = Number(name + "Denominator", x + 1.5f, -2.5f);
            // The sequence's children follow the order of Shapes, so children[f] is the shape
            // whose piece count is Pieces[f].
            ObjectSequence side = Scenes.Build.Seq(name, x, 1, null, Shapes);
            for (int f = 0; f < Shapes.Length; f++)
            {
                FormCompareFractionForm form = side.children[f].AddComponent<FormCompareFractionForm>();
                form.formPiece = new ObjectSequence[Pieces[f]];
                for (int i = 0; i < Pieces[f]; i++)
                {
                    // Pieces are spaced 0.6 apart from the side's x; for example, the right
                    // circle's six pieces run from x 1.5 to 4.5.
                    form.formPiece[i] = Scenes.Build.Seq(piece + (i + 1), x + 0.6f * i, 1, form.transform, "empty", "filled");
                    // A null list marks the left, display-only side, whose pieces get no collider
                    // and are not collected.
                    if (pieces != null)
                    {
                        // At 0.5 wide, each collider is narrower than the 0.6 spacing, so the
                        // click areas of neighbouring pieces do not overlap.
                        form.formPiece[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
                        pieces.Add(form.formPiece[i]);
                    }
                }
                form.numaratorScript = numerator;
                form.numitorScript = denominator;
            }
            return side;
        }

        static FormCompareFractionNumber Number(string name, float x, float y)
        {
            FormCompareFractionNumber number = Scenes.Build.Obj(name, x, y).AddComponent<FormCompareFractionNumber>();
            // Layout switches between a one-digit and a two-digit display; the number is built at
            // its own x and y.
            number.numberSeqeunce = Scenes.Build.Seq("Layout", x, y, number.transform, "one", "two");
            number.oneDigit = Scenes.Build.Digits("Digit", x, y, number.numberSeqeunce.children[0].transform);
            Transform two = number.numberSeqeunce.children[1].transform;
            // The tens and units digits sit 0.3 to either side of the number's centre.
            number.twoDigit = new ObjectSequence[] { Scenes.Build.Digits("Tens", x - 0.3f, y, two), Scenes.Build.Digits("Units", x + 0.3f, y, two) };
            return number;
        }
    }
}
