/*
 * Builds the city question. Four clickable cities sit at fixed map positions, each with a hidden
 * hover and links to its nearest and farthest city. The question holds a text and a city name; it
 * is built at y 7, with a QuestionIn position at y 4.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // CityDistanceGameManager: four cities on a map (their positions give the distances) and the question
    // "nearest to / farthest from <city>"; the player clicks a city.
    public static class CityDistance
    {
        static readonly string[] Names = { "Arad", "Cluj", "Iasi", "Bucuresti" };
        static readonly Vector2[] Places = { new Vector2(-5, 1), new Vector2(-1, 2), new Vector2(4, 3), new Vector2(1, -3) };
        // Nearest and farthest city of each, by those positions.
        static readonly int[] Nearest = { 1, 0, 1, 1 };
        /// <summary>
        /// Squared distances bear the tables out: from Arad, Cluj is 17, Bucuresti 52 and Iasi 85,
        /// so the nearest is 1 and the farthest 2. The tables must change whenever Places does.
        /// </summary>
        static readonly int[] Farthest = { 2, 3, 0, 0 };

        public static void Build(string[] args)
        {
            CityDistanceGameManager game = Scenes.Build.Obj("Game").AddComponent<CityDistanceGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 3;

            game.citys = new CityDistanceCity[Names.Length];
            for (int i = 0; i < Names.Length; i++)
            {
                game.citys[i] = Scenes.Build.Box(Names[i], Places[i].x, Places[i].y).AddComponent<CityDistanceCity>();
                game.citys[i].hover = Scenes.Build.Sprite("Hover", Places[i].x, Places[i].y, game.citys[i].transform);
                game.citys[i].hover.SetActive(false);
            }
            // Links are set in a second pass because a city's target may come later in the array.
            for (int i = 0; i < Names.Length; i++)
            {
                game.citys[i].OrasAproape = game.citys[Nearest[i]];
                game.citys[i].OrasDeparte = game.citys[Farthest[i]];
            }

            game.questionInitPos = Scenes.Build.Obj("QuestionOut", 0, 7).transform;
            game.questionMidPos = Scenes.Build.Obj("QuestionIn", 0, 4).transform;
            CityDistanceQuestion question = Scenes.Build.Obj("Question", 0, 7).AddComponent<CityDistanceQuestion>();
            question.text = Scenes.Build.Seq("Text", -2, 7, question.transform, "nearest-to", "farthest-from");
            // The name sequence is built from Names, so name i and citys[i] come from the same
            // entry.
            question.city = Scenes.Build.Seq("Name", 1, 7, question.transform, Names);
            game.question = question;
            // textQuestion and city point at the same sequences the question holds.
            game.textQuestion = question.text;
            game.city = question.city;
        }
    }
}
