/*
 * Builds the shape-equation scene: a Background box, a Game object with FormsMathGameManager, four
 * rows of three shapes with a sign and an equals sprite, and ten digit buttons. Shape f is named
 * from shapes[f] and f + 1, and its three slots go to allHovers at 3f, 3f + 1 and 3f + 2. The
 * forms are then grouped two ways: per question in the order each question reads them, and into
 * formsSet1 to formsSet4 by shape. Values run from minValue 2 to maxValue 9.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // FormsMathGameManager: four equations of coloured shapes (Circle1 × Circle2 = Square3, Square4 − Circle5 = Triangle6,
    // Triangle7 ÷ Circle8 = Star9, Star10 ÷ Star11 = Heart12); the same shape and colour is the same number. Click a
    // shape, then its digit slot (Slot, or TensSlot and UnitsSlot), then a digit button Button0..Button9; Background
    // lets the shape go.
    public static class FormsMath
    {
        public static void Build(string[] args)
        {
            // At 18 by 10, the background box covers the scene and is handed to the game as bg.
            GameObject bg = Scenes.Build.Box("Background", 0, 0, null, 18, 10);
            FormsMathGameManager game = Scenes.Build.Obj("Game").AddComponent<FormsMathGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.bg = bg;
            game.minValue = 2;
            game.maxValue = 9;

            // There is one entry per shape in reading order, indexed by f = 3q + i: row q,
            // position i.
            string[] shapes = { "Circle", "Circle", "Square", "Square", "Circle", "Triangle", "Triangle", "Circle", "Star", "Star", "Star", "Heart" };
            // There is one sign per row, placed at x -2.5 between the first and second shapes.
            string[] signs = { "Times", "Minus", "Divide", "Divide" };
            game.allForm = new FormsMathForm[12];
            // The array holds 36 slots, three per shape for 12 shapes (one one-digit slot and two
            // two-digit slots).
            game.allHovers = new FormsMathFormNumberHover[36];
            FormsMathQuestion[] questions = new FormsMathQuestion[4];
            for (int q = 0; q < 4; q++)
            {
                // The rows sit at y 3, 1.5, 0 and -1.5.
                float y = 3 - 1.5f * q;
                questions[q] = Scenes.Build.Obj("Question" + (q + 1), 0, y).AddComponent<FormsMathQuestion>();
                Scenes.Build.Sprite(signs[q], -2.5f, y, questions[q].transform);
                Scenes.Build.Sprite("Equals", 0.5f, y, questions[q].transform);
                for (int i = 0; i < 3; i++)
                {
                    // For example, q = 1 and i = 2 give f = 5, the shape named Triangle6, placed
                    // at x 2 and y 1.5.
                    int f = 3 * q + i;
                    game.allForm[f] = Form(shapes[f] + (f + 1), -4 + 3 * i, y, questions[q].transform);
                    FormsMathFormNumber n = game.allForm[f].numberScript;
                    // For f = 5, the slots land at allHovers 15, 16 and 17.
                    game.allHovers[3 * f] = n.oneDigitHover;
                    game.allHovers[3 * f + 1] = n.twoDigitHover[0];
                    game.allHovers[3 * f + 2] = n.twoDigitHover[1];
                }
            }
            FormsMathForm[] a = game.allForm;
            // Each question's shapes in the order its code reads them (in Question2 and Question3 the first one read is the divisor or subtrahend).
            questions[0].formsQuestion1 = new[] { a[0], a[1], a[2] };
            questions[1].formsQuestion2 = new[] { a[4], a[3], a[5] };
            questions[2].formsQuestion3 = new[] { a[7], a[6], a[8] };
            questions[3].formsQuestion4 = new[] { a[9], a[10], a[11] };
            game.question1 = questions[0];
            game.question2 = questions[1];
            game.question3 = questions[2];
            game.question4 = questions[3];
            // The sets group shapes with the same name: Circle1, Circle2, Circle5 and Circle8;
            // Square3 and Square4; Triangle6 and Triangle7; Star9, Star10 and Star11. Heart12 is
            // in none of them and appears only in formsToComplete.
            game.formsSet1 = new[] { a[0], a[1], a[4], a[7] };
            game.formsSet2 = new[] { a[2], a[3] };
            game.formsSet3 = new[] { a[5], a[6] };
            game.formsSet4 = new[] { a[8], a[9], a[10] };
            game.startForm = a[0];
            game.formsToComplete = a;

            game.numberButtons = new ObjectSequence[10];
            for (int i = 0; i < 10; i++)
            {
                // The buttons run from x -4.5 to 4.5, one unit apart, at y -3.5.
                Transform button = Scenes.Build.Sprite("Button" + i, -4.5f + i, -3.5f).transform;
                game.numberButtons[i] = Scenes.Build.Digits("Digit", -4.5f + i, -3.5f, button);
                // Each button's digit sequence is set to its own index, so Button3 shows 3.
                game.numberButtons[i].setCurrentChildIndex(i);
                // The 0.9 by 0.9 collider is smaller than the 1-unit spacing, so neighbouring
                // buttons' click areas do not touch.
                game.numberButtons[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
            }
        }

        // A shape in four colours, showing its number through OneDigit (Value, Slot) or TwoDigits (Tens, Units,
        // TensSlot, UnitsSlot).
        static FormsMathForm Form(string name, float x, float y, Transform parent)
        {
            // The shape is a 1.4 by 1.2 box under its question row, and that box is what the
            // player clicks.
            FormsMathForm form = Scenes.Build.Box(name, x, y, parent, 1.4f, 1.2f).AddComponent<FormsMathForm>();
            form.formSequence = Scenes.Build.Seq("Colour", x, y, form.transform, "Red", "Blue", "Green", "Yellow");
            // The number component sits on the shape's own object and is also stored in
            // numberScript.
            FormsMathFormNumber n = form.numberScript = form.gameObject.AddComponent<FormsMathFormNumber>();
            n.numberSequence = Scenes.Build.Seq("Number", x, y, form.transform, "OneDigit", "TwoDigits");
            Transform one = n.numberSequence.children[0].transform, two = n.numberSequence.children[1].transform;
            n.oneDigitSequence = Scenes.Build.Digits("Value", x, y, one);
            // The one-digit slot covers Value; the two two-digit slots below cover Tens and Units,
            // 0.3 to either side.
            n.oneDigitHover = Slot("Slot", x, y, one, n.oneDigitSequence);
            n.twoDigitSequence = new[] { Scenes.Build.Digits("Tens", x - 0.3f, y, two), Scenes.Build.Digits("Units", x + 0.3f, y, two) };
            n.twoDigitHover = new[] { Slot("TensSlot", x - 0.3f, y, two, n.twoDigitSequence[0]), Slot("UnitsSlot", x + 0.3f, y, two, n.twoDigitSequence[1]) };
            return form;
        }

        // The slot over a digit: clicked to be filled.
        static FormsMathFormNumberHover Slot(string name, float x, float y, Transform parent, ObjectSequence digit)
        {
            FormsMathFormNumberHover slot = Scenes.Build.Box(name, x, y, parent, 0.5f, 0.8f).AddComponent<FormsMathFormNumberHover>();
            // The slot's renderer is the one on its own box and is kept for the hover display.
            slot.hoverRenderer = slot.GetComponent<SpriteRenderer>();
            slot.numberHovering = digit.gameObject;
            // Every slot starts inactive.
            slot.gameObject.SetActive(false);
            return slot;
        }
    }
}
