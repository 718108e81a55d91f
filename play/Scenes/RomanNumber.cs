using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

namespace Play.Scenes
{
    // RomanNumberGameManager: a roman numeral and three number buttons.
    public static class RomanNumber
    {
        /// <summary>
        /// The twelve numerals are in order, so index i shows the value i + 1.
        /// </summary>
        static readonly string[] Roman = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII" };

        public static void Build(string[] args)
        {
            RomanNumberGameManager game = Scenes.Build.Obj("Game").AddComponent<RomanNumberGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.poofFX = Scenes.Build.Fx("poof");
            game.toAsk = 3;
            game.romanNumbers = Scenes.Build.Seq("Roman", 0, 2, null, Roman);
            game.buttonsNumber = new ButtonNumber[3];
            for (int i = 0; i < 3; i++)
            {
                // The buttons are 2 by 2, at x -3, 0 and 3; each button's digits sit at the same
                // spot as its child.
                ButtonNumber button = Scenes.Build.Box("Button" + (i + 1), -3 + 3 * i, -2, null, 2, 2).AddComponent<ButtonNumber>();
                button.number = Scenes.Build.Digits("Number", -3 + 3 * i, -2, button.transform, 1, 12);
                game.buttonsNumber[i] = button;
            }
        }
    }
}
