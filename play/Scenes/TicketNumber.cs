/*
 * Builds the ticket ordering scene: the manager with three lives, sounds, a star effect and two
 * questions, an arrow sequence, a train with three slot sprites and three clickable tickets. Each
 * ticket has a polygon collider, a colour sequence kept by the manager, and two digit sequences
 * kept by its own script.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // TicketNumberGameManager: the Arrow (Ascending or Descending) and three tickets Ticket1..Ticket3 with a two-digit
    // number (Digit1 Digit2; a leading 0 is not shown); click them in that order onto the train's Slot1..Slot3.
    public static class TicketNumber
    {
        public static void Build(string[] args)
        {
            TicketNumberGameManager game = Scenes.Build.Obj("Game").AddComponent<TicketNumberGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.starFX = Scenes.Build.Fx("star");
            game.toAsk = 2;
            game.arrow = Scenes.Build.Seq("Arrow", 0, 3.5f, null, "Ascending", "Descending");

            Transform train = Scenes.Build.Sprite("Train", 0, 1.5f).transform;
            game.trainTicketHover = new SpriteRenderer[3];
            game.tickets = new TrainTicketPrefabScript[3];
            game.ticketColor = new ObjectSequence[3];
            for (int i = 0; i < 3; i++)
            {
                // Slots and tickets share x -4, 0 and 4; the slots sit on the train at y 1.5 and
                // the tickets below at y -2.5.
                float x = -4 + 4 * i;
                game.trainTicketHover[i] = Scenes.Build.Sprite("Slot" + (i + 1), x, 1.5f, train).GetComponent<SpriteRenderer>();

                GameObject ticket = Scenes.Build.Sprite("Ticket" + (i + 1), x, -2.5f);
                ticket.AddComponent<PolygonCollider2D>();
                TrainTicketPrefabScript script = ticket.AddComponent<TrainTicketPrefabScript>();
                game.ticketColor[i] = Scenes.Build.Seq("Color", x, -2.5f, ticket.transform, "Red", "Green", "Blue");
                // Digit1 and Digit2 sit 0.2 to the left and right of the ticket's centre.
                script.numbers = new[]
                {
                    Scenes.Build.Digits("Digit1", x - 0.2f, -2.5f, ticket.transform),
                    Scenes.Build.Digits("Digit2", x + 0.2f, -2.5f, ticket.transform),
                };
                game.tickets[i] = script;
            }
        }
    }
}
