/*
 * Builds the sides-counting scene: a shape object holds one sequence per kind of polygon, with 3
 * to 6 sides, each listing its variants, and four answer boxes sit below at y -3, labelled 3, 4, 5
 * and 6 sides. The shape starts at ShapeOut (x -10), and ShapeIn marks x 0. FormSideBox is used
 * both for the shape and for the answer boxes, and each side is driven by a sideNumberSequence
 * whose index k means k + 3 sides.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // FormSideGameManager: a shape slides in; four boxes Box1..Box4 are labelled 3, 4, 5 and 6 sides;
    // the player presses the box with the shape's number of sides.
    public static class FormSide
    {
        /// <summary>
        /// Kinds and Variants are parallel arrays, and Kinds[k] holds shapes with k + 3 sides,
        /// matching the label of box k.
        /// </summary>
        static readonly string[] Kinds = { "Triangles", "Quadrilaterals", "Pentagons", "Hexagons" };
        static readonly string[][] Variants =
        {
            new string[] { "RightTriangle", "EquilateralTriangle" },
            new string[] { "Square", "Rectangle", "Rhombus" },
            new string[] { "Pentagon", "HouseFront" },
            new string[] { "Hexagon", "HoneycombCell" }
        };

        public static void Build(string[] args)
        {
            FormSideGameManager game = Scenes.Build.Obj("Game").AddComponent<FormSideGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starFX = Scenes.Build.Fx("stars");
            game.toAsk = 3;
            game.boxYposOffset = -3;
            game.formInitialPos = Scenes.Build.Obj("ShapeIn", 0, 2).transform;
            game.formOutPos = Scenes.Build.Obj("ShapeOut", -10, 2).transform;

            game.form = Scenes.Build.Obj("Shape", -10, 2).AddComponent<FormSideBox>();
            Transform kinds = Scenes.Build.Obj("Kinds", -10, 2, game.form.transform).transform;
            game.formSideTypes = new ObjectSequence[Kinds.Length];
            GameObject[] kindObjects = new GameObject[Kinds.Length];
            for (int k = 0; k < Kinds.Length; k++)
            {
                game.formSideTypes[k] = Scenes.Build.Seq(Kinds[k], -10, 2, kinds, Variants[k]);
                kindObjects[k] = game.formSideTypes[k].gameObject;
                // Only the first kind, triangles, starts active; the other three are hidden.
                kindObjects[k].SetActive(k == 0);
            }
            // The shape's sequence is added by hand and handed the kind objects, so its child k is
            // the kind with k + 3 sides, the same index as the answer box.
            game.form.sideNumberSequence = kinds.gameObject.AddComponent<ObjectSequence>();
            game.form.sideNumberSequence.children = kindObjects;

            game.boxes = new FormSideBox[4];
            for (int i = 0; i < 4; i++)
            {
                // The four boxes sit at x -4.5, -1.5, 1.5 and 4.5, three units apart.
                float x = -4.5f + 3 * i;
                FormSideBox box = Scenes.Build.Box("Box" + (i + 1), x, game.boxYposOffset, null, 2, 2).AddComponent<FormSideBox>();
                box.sideNumberSequence = Scenes.Build.Seq("Label", x, game.boxYposOffset, box.transform, "3-sides", "4-sides", "5-sides", "6-sides");
                // Box i shows label i, so box 0 reads "3-sides" and box 3 reads "6-sides".
                box.sideNumberSequence.setCurrentChildIndex(i);
                game.boxes[i] = box;
            }
        }
    }
}
