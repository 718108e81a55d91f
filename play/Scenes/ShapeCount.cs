/*
 * Builds the shape counting scene: the manager with three lives, sounds, an explosion effect and
 * three questions, a sequence of four pictures and four answer buttons. Each picture holds its
 * shape sprites and a count of them. Each button holds a layout with a single digit under its
 * first child and tens and units digits under its second.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.ElevUtils;

namespace Play.Scenes
{
    // ShapeCountGameManager: a picture of shapes and four number buttons Button1..Button4; the player presses
    // the button with the number of shapes.
    public static class ShapeCount
    {
        /// <summary>
        /// The pictures have 3, 4, 5 and 7 shapes; repeated names are separate sprites, and each
        /// one counts.
        /// </summary>
        static readonly string[][] Pictures =
        {
            new string[] { "Circle", "Circle", "Square" },
            new string[] { "Star", "Triangle", "Star", "Circle" },
            new string[] { "Square", "Square", "Triangle", "Star", "Circle" },
            new string[] { "Triangle", "Star", "Star", "Circle", "Square", "Square", "Triangle" }
        };

        public static void Build(string[] args)
        {
            ShapeCountGameManager game = Scenes.Build.Obj("Game").AddComponent<ShapeCountGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.explosionFX = Scenes.Build.Fx("explosion");
            game.toAsk = 3;
            // These index into Pictures: the 3-shape and 4-shape pictures.
            game.formeUsoareIndex = new int[] { 0, 1 };

            string[] names = new string[Pictures.Length];
            for (int p = 0; p < Pictures.Length; p++)
            {
                names[p] = "Picture" + (p + 1);
            }
            game.shapeSequence = Scenes.Build.Seq("Pictures", 0, 2, null, names);
            for (int p = 0; p < Pictures.Length; p++)
            {
                GameObject picture = game.shapeSequence.children[p];
                // children[p] is taken to follow the order of names, so picture p gets
                // Pictures[p].Length, for example 7 for the last picture.
                picture.AddComponent<ShapeCountShape>().shapeCount = Pictures[p].Length;
                for (int i = 0; i < Pictures[p].Length; i++)
                {
                    // Shape i goes at x = -4.5 + 1.5i, with y alternating between 1.5 and 2.5; the
                    // seven shapes of the last picture span x -4.5 to 4.5.
                    Scenes.Build.Sprite(Pictures[p][i], -4.5f + 1.5f * i, 1.5f + (i % 2), picture.transform);
                }
            }

            game.numberButtons = new FormCompareFractionNumber[4];
            for (int i = 0; i < 4; i++)
            {
                // Buttons sit at x -4.5, -1.5, 1.5 and 4.5; their tens and units digits sit 0.3 to
                // either side.
                float x = -4.5f + 3 * i;
                FormCompareFractionNumber button = Scenes.Build.Box("Button" + (i + 1), x, -3, null, 2, 2).AddComponent<FormCompareFractionNumber>();
                button.numberSeqeunce = Scenes.Build.Seq("Layout", x, -3, button.transform, "one", "two");
                button.oneDigit = Scenes.Build.Digits("Digit", x, -3, button.numberSeqeunce.children[0].transform);
                Transform two = button.numberSeqeunce.children[1].transform;
                button.twoDigit = new ObjectSequence[] { Scenes.Build.Digits("Tens", x - 0.3f, -3, two), Scenes.Build.Digits("Units", x + 0.3f, -3, two) };
                game.numberButtons[i] = button;
            }
        }
    }
}
