/*
 * Builds the ball-counting scene. Each of the two frames gets a drawn ball set starting off screen
 * at x -14, plus inactive place sets inside and outside it. Each frame also gets a count display
 * whose digits start transparent. Five answer buttons carry the numbers 1 to 5, and the main
 * frame's two highlight children are moved onto the frames.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // CountBallsGameManager: balls Balls1/Ball, Balls2/Ball roll into the frames Frame1 and Frame2; the highlighted
    // frame (Highlight1 or Highlight2) asks how many balls it holds: click Button1..Button5.
    public static class CountBalls
    {
        const int Frames = 2, Balls = 5;

        public static void Build(string[] args)
        {
            CountBallsGameManager game = Scenes.Build.Obj("Game").AddComponent<CountBallsGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 2;
            game.mainFrame = Scenes.Build.Seq("MainFrame", 0, 1, null, "Highlight1", "Highlight2");
            game.ballSets = new BallSet[Frames];
            game.ballSetsInside = new BallSet[Frames];
            game.ballSetsOutside = new BallSet[Frames];
            game.frames = new FrameController[Frames];
            for (int i = 0; i < Frames; i++)
            {
                // Frames sit at x = -3.5 and 3.5.
                float x = -3.5f + 7 * i;
                // Highlight i is placed over frame i.
                game.mainFrame.children[i].transform.position = new Vector3(x, 1, 0);
                game.ballSetsOutside[i] = Set("Outside" + (i + 1), -14, 1, false);
                // Inside places run from x - 2 to x + 2, centred on the frame; for frame 1 that is
                // -5.5 to -1.5.
                game.ballSetsInside[i] = Set("Inside" + (i + 1), x - 2, 1, false);
                game.ballSets[i] = Set("Balls" + (i + 1), -14, 1, true);

                FrameController frame = Scenes.Build.Sprite("Frame" + (i + 1), x, 1).AddComponent<FrameController>();
                frame.gameObjectRenderer = frame.GetComponent<SpriteRenderer>();
                // The frame uses the same drawn set that game.ballSets[i] holds.
                frame.ballSet = game.ballSets[i];
                frame.numberSequence = Scenes.Build.Digits("Count", x, 2.5f, frame.transform, 0, Balls);
                foreach (GameObject digit in frame.numberSequence.children)
                {
                    digit.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
                game.frames[i] = frame;
            }

            game.numberButtons = new ButtonCountBallsGame[Balls];
            for (int i = 0; i < Balls; i++)
            {
                // Buttons sit at x = -4, -2, 0, 2, 4. buttonNumber runs 1..5, one more than the
                // index.
                float x = -4 + 2 * i;
                ButtonCountBallsGame button = Scenes.Build.Box("Button" + (i + 1), x, -3.5f, null, 1.5f, 1.5f).AddComponent<ButtonCountBallsGame>();
                button.numberSequence = Scenes.Build.Digits("Number", x, -3.5f, button.transform);
                button.buttonNumber = i + 1;
                game.numberButtons[i] = button;
            }
        }

        // A set of ball places in a row; drawn balls, or (inactive) positions only.
        static BallSet Set(string name, float x, float y, bool drawn)
        {
            BallSet set = Scenes.Build.Obj(name, x, y).AddComponent<BallSet>();
            set.balls = new GameObject[Balls];
            for (int a = 0; a < Balls; a++)
            {
                // Places are one unit apart starting at x. Only drawn sets get Ball sprites; the
                // others are bare positions.
                set.balls[a] = drawn ? Scenes.Build.Sprite("Ball", x + a, y, set.transform) : Scenes.Build.Obj("Place", x + a, y, set.transform);
            }
            // Place sets start inactive, and drawn sets start active.
            set.gameObject.SetActive(drawn);
            return set;
        }
    }
}
