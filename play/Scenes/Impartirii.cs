/*
 * Builds the one-row division scene: a two-digit dividend, a divisor, and two quotient slots with
 * hover and wrong-answer sprites, all under one Division object that carries the
 * ImpartiriiQuestion. The manager gets a single level built from these same objects, then digit
 * keys, an Eraser and a Check box. The dividend's tens run from 1 to 9 and its units from 0 to 9,
 * and the divisor runs from 2 to 9. The arrays name the quotient digits in different orders:
 * termen3 lists units first, while the level lists tens first.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // ImpartiriiGameManager: "AB : C = ??" on one row; digit keys Key0..Key9, an Eraser and a Check button.
    public static class Impartirii
    {
        public static void Build(string[] args)
        {
            ImpartiriiGameManager game = Scenes.Build.Obj("Game").AddComponent<ImpartiriiGameManager>();
            game.life = Scenes.Build.Life(3);
            game.clickFX = Scenes.Build.Clip("click");
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starFX = Scenes.Build.Fx("stars");
            game.starSpawnPos = Scenes.Build.Obj("StarSpawn", 0, 2).transform;
            game.toAsk = 3;

            // The division; the quotient slots sit where ImpartiriiQuestion places them (x 0.49 tens, 1.2 units).
            Transform level = Scenes.Build.Obj("Division").transform;
            // Everything sits on y 0 under the Division object, from the dividend tens at x -3.2
            // across to the quotient units at x 1.2.
            ImpartiriiNumber tens = Number("Tens", -3.2f, level, 1, 9);
            ImpartiriiNumber units = Number("Units", -2.5f, level, 0, 9);
            Scenes.Build.Sprite(":", -1.8f, 0, level);
            ImpartiriiNumber divisor = Number("Divisor", -1.1f, level, 2, 9);
            Scenes.Build.Sprite("=", -0.3f, 0, level);
            ImpartiriiNumber quotientTens = Number("QuotientTens", 0.49f, level, 0, 9);
            ImpartiriiNumber quotientUnits = Number("QuotientUnits", 1.2f, level, 0, 9);
            GameObject hoverTens = Scenes.Build.Sprite("Hover", 0.49f, 0, level);
            GameObject hoverUnits = Scenes.Build.Sprite("Hover", 1.2f, 0, level);
            GameObject badTens = Scenes.Build.Sprite("Wrong", 0.49f, 0, level);
            GameObject badUnits = Scenes.Build.Sprite("Wrong", 1.2f, 0, level);

            ImpartiriiQuestion question = level.gameObject.AddComponent<ImpartiriiQuestion>();
            question.termen1Raspuns = new ImpartiriiNumber[] { tens, units };
            // Both fields point at the same array, so the question's shown and answer dividend are
            // one pair of objects.
            question.termen1Intrebare = question.termen1Raspuns;
            question.termen2Raspuns = new ImpartiriiNumber[] { divisor };
            question.termen2Intrebare = question.termen2Raspuns;
            // In termen3 the units digit comes first and the tens digit second.
            question.termen3 = new ImpartiriiNumber[] { quotientUnits, quotientTens };
            question.numberLenght = 2;
            question.question2 = true;
            // Calc moves hovers[5] / badHovers[5] with the tens slot.
            question.hovers = new GameObject[] { hoverUnits, hoverUnits, hoverUnits, hoverUnits, hoverUnits, hoverTens };
            question.badHovers = new GameObject[] { badUnits, badUnits, badUnits, badUnits, badUnits, badTens };

            game.levelsGameObject = new GameObject[] { level.gameObject };
            // There is one level, made from the objects above.
            game.levels = new ImpartiriiLevels[] { new ImpartiriiLevels() };
            game.levels[0].questionNumbersTerm1 = question.termen1Raspuns;
            game.levels[0].questionNumbersTerm2 = divisor;
            game.levels[0].question = question;
            // The level lists its answers, hovers and wrong-answer sprites tens first, each array
            // in the same order.
            game.levels[0].asnwers = new ImpartiriiNumber[] { quotientTens, quotientUnits };
            game.levels[0].hovers = new GameObject[] { hoverTens, hoverUnits };
            game.levels[0].badHovers = new GameObject[] { badTens, badUnits };

            game.buttons = Scenes.Build.Keys("Key", -5.4f, -3.5f, 1.2f, 0.8f, true);
            game.eraser = Scenes.Build.Box("Eraser", 3.5f, -1.8f);
            game.checkButton = Scenes.Build.Box("Check", 5.5f, -1.8f, null, 2, 2);
            // The 2 by 2 check box is scaled by 0.6, so it ends up 1.2 units on each side.
            game.checkButton.transform.localScale = Vector3.one * 0.6f;
        }

        static ImpartiriiNumber Number(string name, float x, Transform level, int min, int max)
        {
            // The number is a digit sequence on the level row at y 0; the min and max set below
            // bound the value it takes.
            ObjectSequence digits = Scenes.Build.Digits(name, x, 0, level);
            ImpartiriiNumber number = digits.gameObject.AddComponent<ImpartiriiNumber>();
            number.number = digits;
            number.minNumber = min;
            number.maxNumber = max;
            return number;
        }
    }
}
