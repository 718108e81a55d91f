/*
 * Builds the distributive-law question. One layout holds the left side M × ( A Sign B ), the plain
 * symbols, and five right-hand symbols, each paired with a chair at the same spot. Every symbol,
 * chair and key shows its value through a twelve-child sequence built from Symbols. An index
 * therefore means the same value everywhere: 0..9 are digits, 10 is Minus and 11 is Plus. Term
 * groups link each left-side symbol with its right-hand copies and their chairs. The game's
 * buttons are the five chairs followed by the twelve keys.
 */
using System.Linq;
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // ChairCalculationGameManager: M × ( A Sign B ) = M × A Sign M × B, where two of the five right-hand symbols are
    // hidden under chairs (Chair1..Chair5, left to right); a chair and a key (Key0..Key9, KeyMinus, KeyPlus), in
    // either order, fill it in.
    public static class ChairCalculation
    {
        /// <summary>
        /// The list has twelve entries: "0".."9", then "Minus" and "Plus".
        /// </summary>
        static readonly string[] Symbols = Enumerable.Range(0, 10).Select(d => d.ToString()).Append("Minus").Append("Plus").ToArray();

        public static void Build(string[] args)
        {
            ChairCalculationGameManager game = Scenes.Build.Obj("Game").AddComponent<ChairCalculationGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starsFX = Scenes.Build.Fx("stars");
            game.starSpawnPos = Scenes.Build.Obj("StarPos", 0, 3).transform;
            game.toAsk = 3;
            game.questionType = Scenes.Build.Seq("Question", 0, 1, null, "Layout1");
            Transform layout = game.questionType.children[0].transform;
            ChairQuestionType question = layout.gameObject.AddComponent<ChairQuestionType>();
            question.numberChair = 2;

            ChairSign m = Sign("M", -7, layout, true), a = Sign("A", -5, layout, true);
            ChairSign s = Sign("Sign", -4, layout, false), b = Sign("B", -3, layout, true);
            string[] plain = { "Times", "Open", "Close", "Equals", "Times", "Times" };
            // Together with the signs, these positions lay out M × ( A Sign B ) = M × A Sign M × B
            // from x = -7 to 6.
            float[] plainX = { -6, -5.5f, -2.5f, -1.5f, 1, 5 };
            for (int i = 0; i < plain.Length; i++)
            {
                Scenes.Build.Sprite(plain[i], plainX[i], 1, layout);
            }
            string[] right = { "M", "A", "Sign", "M", "B" };
            question.signWithChairs = new ChairSign[5];
            ChairSign[] chairs = new ChairSign[5];
            for (int i = 0; i < 5; i++)
            {
                // The right-hand x positions 0, 2, 3, 4, 6 leave gaps at 1 and 5 for the two Times
                // sprites.
                float x = new float[] { 0, 2, 3, 4, 6 }[i];
                // Index 2 is the sign, so it and its chair get the range 10..11 instead of the
                // digit range 1..9.
                ChairSign shown = Sign(right[i], x, layout, i != 2);
                chairs[i] = Sign("Chair" + (i + 1), x, layout, i != 2);
                // Each chair gets its own SpriteRenderer, a 0.9 collider and a controller flagged
                // as a chair. The controller's number is the chair's own Value sequence.
                chairs[i].gameObject.AddComponent<SpriteRenderer>();
                chairs[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
                ChairButtonController button = chairs[i].gameObject.AddComponent<ChairButtonController>();
                button.chair = true;
                button.number = chairs[i].sign;
                shown.chair = chairs[i];
                question.signWithChairs[i] = shown;
            }
            ChairSign[] w = question.signWithChairs;
            // terms1 groups A with its right-hand copy and that copy's chair, and terms2 does the
            // same for B. termsMultipli holds M with both copies and their chairs, and signs holds
            // the sign.
            question.terms1 = new[] { a, w[1], chairs[1] };
            question.terms2 = new[] { b, w[4], chairs[4] };
            question.termsMultipli = new[] { m, w[0], chairs[0], w[3], chairs[3] };
            question.signs = new[] { s, w[2], chairs[2] };

            ChairButtonController[] buttons = new ChairButtonController[Symbols.Length];
            for (int i = 0; i < Symbols.Length; i++)
            {
                // Keys start at x = -5.5 and step by 1, so Key0 sits at -5.5 and KeyPlus at 5.5.
                buttons[i] = Scenes.Build.Box("Key" + Symbols[i], -5.5f + i, -3, null, 0.9f, 0.9f).AddComponent<ChairButtonController>();
                buttons[i].button = true;
                buttons[i].number = Value(-5.5f + i, -3, buttons[i].transform);
                // Each key shows child i, the very symbol it is named after.
                buttons[i].number.setCurrentChildIndex(i);
            }
            // Chairs take indices 0..4 and the keys take 5..16.
            game.buttons = chairs.Select(c => c.GetComponent<ChairButtonController>()).Concat(buttons).ToArray();
        }

        // A symbol showing a digit 1..9 or a sign through its Value.
        static ChairSign Sign(string name, float x, Transform parent, bool digit)
        {
            ChairSign sign = Scenes.Build.Obj(name, x, 1, parent).AddComponent<ChairSign>();
            sign.sign = Value(x, 1, sign.transform);
            // minRange and maxRange are indices into Symbols.
            sign.minRange = digit ? 1 : 10;
            sign.maxRange = digit ? 9 : 11;
            return sign;
        }

        // The one display of every symbol and key ("Key" + symbol): the digits 0..9, then Minus (10) and Plus (11).
        static ObjectSequence Value(float x, float y, Transform parent)
        {
            return Scenes.Build.Seq("Value", x, y, parent, Symbols);
        }
    }
}
