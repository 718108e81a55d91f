/*
 * Builds the shop scene: the manager with three lives, confetti, sounds and three questions, a
 * sequence of five toys, two sum labels for the price and the paid amount, eleven money items, and
 * the reload and check buttons. The money array lists the four bani coins first and the seven lei
 * notes after them, each item knowing its value and its kind. Each label shows lei and bani
 * through layout sequences whose children hold one, two or three digit sequences.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // ShopGameManager: a toy with its price; coins (bani) and notes (lei) to pay it, a reload and a check button.
    public static class Shop
    {
        static readonly int[] Bani = { 1, 5, 10, 50 };
        static readonly int[] Lei = { 1, 5, 10, 50, 100, 200, 500 };

        public static void Build(string[] args)
        {
            ShopGameManager game = Scenes.Build.Obj("Game").AddComponent<ShopGameManager>();
            game.life = Scenes.Build.Life(3);
            game.confetiFX = Scenes.Build.Fx("confetti");
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 3;
            game.toys = Scenes.Build.Seq("Toys", -4, 2, null, "Car", "Doll", "Ball", "Bear", "Train");
            game.completedLabel = Label("Price", 1, 2.5f);
            game.toCompleteLabel = Label("Paid", 1, 0.5f);

            game.money = new ShopMoney[Bani.Length + Lei.Length];
            for (int i = 0; i < game.money.Length; i++)
            {
                // Indexes 0 to 3 are bani and 4 to 10 are lei; for example, i = 5 gives Lei[1] =
                // 5, the name "Lei5" and x = -6.6 + 1.2 × 5 = -0.6.
                bool bani = i < Bani.Length;
                int value = bani ? Bani[i] : Lei[i - Bani.Length];
                ShopMoney m = Scenes.Build.Box((bani ? "Bani" : "Lei") + value, -6.6f + 1.2f * i, -2).AddComponent<ShopMoney>();
                m.value = value;
                // bani and lei are always set to opposite values.
                m.bani = bani;
                m.lei = !bani;
                game.money[i] = m;
            }
            game.reloadButton = Scenes.Build.Box("Reload", -2, -4, null, 1.5f, 1);
            game.checkButton = Scenes.Build.Box("Check", 2, -4, null, 1.5f, 1);
        }

        // A sum shown as lei (1 to 3 digits) and bani (1 or 2 digits).
        static ShopLabel Label(string name, float x, float y)
        {
            ShopLabel label = Scenes.Build.Obj(name, x, y).AddComponent<ShopLabel>();
            label.leiSequence = Scenes.Build.Seq("Lei", x, y, label.transform, "one", "two", "three");
            // Only the single digit of the one-digit layout is kept, hence the [0].
            label.oneDigitLei = Digits(label.leiSequence, 0, 1)[0];
            label.twoDigitLei = Digits(label.leiSequence, 1, 2);
            label.threeDigitLei = Digits(label.leiSequence, 2, 3);
            label.baniSequence = Scenes.Build.Seq("Bani", x + 3, y, label.transform, "one", "two");
            label.oneDigitBani = Digits(label.baniSequence, 0, 1)[0];
            label.twoDigitBani = Digits(label.baniSequence, 1, 2);
            return label;
        }

        // count digit sequences, left to right, under child i of a layout sequence.
        static ObjectSequence[] Digits(ObjectSequence layout, int i, int count)
        {
            Transform parent = layout.children[i].transform;
            ObjectSequence[] digits = new ObjectSequence[count];
            for (int d = 0; d < count; d++)
            {
                // Each digit sits 0.6 right of the one before, starting at the child's world
                // position: D1 at x, D2 at x + 0.6, D3 at x + 1.2.
                digits[d] = Scenes.Build.Digits("D" + (d + 1), parent.position.x + 0.6f * d, parent.position.y, parent);
            }
            return digits;
        }
    }
}
