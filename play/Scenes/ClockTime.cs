using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // ClockTimeGameManager: a digital time (HourTens HourUnits : MinuteTens MinuteUnits) and a wall clock centred at
    // (0, -1): the ends of its hands are MinuteTip (radius 2) and HourTip (radius 1). Click MinuteTip to take the
    // minute hand, move the mouse round the centre (steps of 30 degrees or less), click MinuteTip again, then Check.
    public static class ClockTime
    {
        public static void Build(string[] args)
        {
            ClockTimeGameManager game = Scenes.Build.Obj("Game").AddComponent<ClockTimeGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 2;
            game.checkButton = Scenes.Build.Box("Check", 5, -3, null, 2, 1);

            Transform clock = Scenes.Build.Sprite("Clock", 0, -1).transform;
            Transform hour = Scenes.Build.Obj("HourHand", 0, -1, clock).transform;
            Scenes.Build.Sprite("HourTip", 0, 0, hour);
            Transform minute = Scenes.Build.Obj("MinuteHand", 0, -1, clock).transform;
            minute.rotation = Quaternion.Euler(0, 0, 90);
            game.acMinutCollider = Scenes.Build.Box("MinuteTip", 0, 1, minute, 0.8f, 0.8f);
            game.acMinut = minute.gameObject.AddComponent<ClockTimeWallClock>();
            game.acMinut.acOra = hour;

            Transform digital = Scenes.Build.Obj("Digital", 0, 3.5f).transform;
            string[] names = { "HourTens", "HourUnits", "MinuteTens", "MinuteUnits" };
            int[][] numbers = { new[] { 0, 1, 2 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, new[] { 0, 1, 2, 3, 4, 5 }, new[] { 0, 5 } };
            int[][] restricted = { new int[0], new[] { 0, 1, 2, 3 }, new[] { 0, 1, 2, 3, 4, 5 }, new int[0] };
            game.digitalNumbers = new ClockTimeNumber[4];
            for (int i = 0; i < 4; i++)
            {
                float x = -1.5f + i + (i < 2 ? 0 : 0.5f);
                ClockTimeNumber digit = Scenes.Build.Obj(names[i], x, 3.5f, digital).AddComponent<ClockTimeNumber>();
                digit.numberSequence = Scenes.Build.Digits("Digit", x, 3.5f, digit.transform);
                digit.numbers = numbers[i];
                digit.numberWithRestriction = restricted[i];
                digit.canBeSkip = i == 0;
                game.digitalNumbers[i] = digit;
            }
        }
    }
}
