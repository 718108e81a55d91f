/*
 * Builds the gift multiplication scene: a toy and a gift display, a question of two terms with a
 * times sign, and three clickable answer cards, each on its own place sprite. The question is
 * given the set {10, 100}, the range 1 to 9 and the number 1000, and the answer group is linked to
 * the question and the toy. Numbers in both the question and the answers are built by the same
 * Number helper, so each can show 1 to 4 digits.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // GiftGameManager: the product Term1 × Term2 (one of them 10 or 100) and three answer cards Card1..Card3 under
    // Place1..Place3; a number shows through its layout (Digits1..Digits4), most significant digit first (Digit1).
    public static class Gift
    {
        public static void Build(string[] args)
        {
            GiftGameManager game = Scenes.Build.Obj("Game").AddComponent<GiftGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starFX = Scenes.Build.Fx("star");
            game.toAsk = 3;
            game.toy = Scenes.Build.Seq("Toy", -5, 0, null, "Bear", "Car", "Doll", "Ball");
            game.gift = Scenes.Build.Seq("Gift", 5, 0, null, "Red", "Blue", "Green");

            GiftQuestion question = Scenes.Build.Obj("Question", 0, 2).AddComponent<GiftQuestion>();
            // The terms sit at x -2 and 2, on either side of the Times sprite at x 0.
            question.terms = new[] { Number("Term1", -2, 2, question.transform), Number("Term2", 2, 2, question.transform) };
            Scenes.Build.Sprite("Times", 0, 2, question.transform);
            question.numberSet = new[] { 10, 100 };
            question.minRange = 1;
            question.maxRange = 9;
            question.badNumberToAdd = 1000;
            game.question = question;

            GiftAnswer answers = Scenes.Build.Obj("Answers", 0, -2).AddComponent<GiftAnswer>();
            answers.question = question;
            answers.toys = new[] { game.toy };
            answers.answers = new GiftTypeNumber[3];
            for (int i = 0; i < 3; i++)
            {
                // The places sit at x -4, 0 and 4, and each card is a child of its place at the
                // same position.
                Transform place = Scenes.Build.Sprite("Place" + (i + 1), -4 + 4 * i, -2).transform;
                answers.answers[i] = Number("Card" + (i + 1), -4 + 4 * i, -2, place);
                // The 3 by 1.5 collider is what makes a card clickable; the terms in the question
                // get none.
                answers.answers[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);
                // StarPos marks a point one unit above the card, under the same place.
                answers.answers[i].starPos = Scenes.Build.Obj("StarPos", -4 + 4 * i, -1, place).transform;
            }
            game.answers = answers;
            // Clone makes a new array holding the same three card components, so reordering one
            // array leaves the other in its order.
            game.answersNumber = (GiftTypeNumber[])answers.answers.Clone();
        }

        // A number of 1 to 4 digits: its layouts Digits1..Digits4, layout k holding the digits Digit1..Digitk.
        static GiftTypeNumber Number(string name, float x, float y, Transform parent)
        {
            GiftTypeNumber number = Scenes.Build.Sprite(name, x, y, parent).AddComponent<GiftTypeNumber>();
            number.gameObjectSequence = Scenes.Build.Seq("Number", x, y, number.transform, "Digits1", "Digits2", "Digits3", "Digits4");
            for (int k = 0; k < 4; k++)
            {
                GiftNumber layout = number.gameObjectSequence.children[k].AddComponent<GiftNumber>();
                // Layout k holds k + 1 digits, so Digits1 has one and Digits4 has four.
                layout.numbers = new ObjectSequence[k + 1];
                for (int i = 0; i <= k; i++)
                {
                    // Digit x is x - 0.2k + 0.4i, which centres the layout: with four digits (k =
                    // 3), they fall at x - 0.6, x - 0.2, x + 0.2 and x + 0.6.
                    layout.numbers[i] = Scenes.Build.Digits("Digit" + (i + 1), x - 0.2f * k + 0.4f * i, y, layout.transform);
                }
            }
            return number;
        }
    }
}
