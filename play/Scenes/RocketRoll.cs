using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // RocketRollGame: two levels; in each the rocket stands on its fuel pad and flies (mouse held) to the flag.
    public static class RocketRoll
    {
        public static void Build(string[] args)
        {
            RocketRollGame game = Scenes.Build.Obj("Game").AddComponent<RocketRollGame>();
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.flyFX = Scenes.Build.Clip("fly");
            game.lifeHud = Scenes.Build.Life(3);

            ObjectSequenceNumberDisplay fuel = Scenes.Build.Number("Fuel", -7.5f, 4.5f, 3);
            ParticleSystemCleaner boom = Scenes.Build.Prefab(Scenes.Build.Obj("Boom").AddComponent<ParticleSystemCleaner>());

            // Level 1: pad on the left, the flag up right, a rock above the middle.
            Transform level1 = Level("Level1", -6, fuel, boom);
            Solid("Rock", "rock", 0, 3, 2, 2, level1);
            Scenes.Build.Box("Flag", 6, 2, level1).tag = "flag";
            level1.Find("Flag").GetComponent<BoxCollider2D>().isTrigger = true;

            // Level 2: pad on the right, a wall in the middle, the flag up left and a wandering enemy.
            Transform level2 = Level("Level2", 6, fuel, boom);
            Solid("Wall", "wall", 0, -1.5f, 1, 7, level2);
            Scenes.Build.Box("Flag", -6, 3, level2).tag = "flag";
            level2.Find("Flag").GetComponent<BoxCollider2D>().isTrigger = true;
            GameObject enemy = Scenes.Build.Box("Enemy", -6, -2, level2, 0.8f, 0.8f);
            enemy.tag = "enemy";
            enemy.AddComponent<Enemy>().tSpeed = 1.5f;

            game.Levels = new Transform[] { level1, level2 };
        }

        // A level template (a prefab): the ground, a fuel pad at padX and the rocket standing on it.
        static Transform Level(string name, float padX, ObjectSequenceNumberDisplay fuel, ParticleSystemCleaner boom)
        {
            Transform level = Scenes.Build.Obj(name).transform;
            Solid("Ground", "ground", 0, -5.25f, 20, 0.5f, level);
            Solid("Pad", "fuel", padX, -4.8f, 2, 0.4f, level);

            GameObject rocket = Scenes.Build.Box("Rocket", padX, -4.2f, level, 0.6f, 0.8f);
            rocket.tag = "racheta";
            Rigidbody2D rb = rocket.AddComponent<Rigidbody2D>();
            rb.mass = 0.25f;
            rb.gravityScale = 0.5f;
            rb.drag = 3;
            RocketFollowController control = rocket.AddComponent<RocketFollowController>();
            control.rb = rb;
            control.FuelPrecentageNumber = fuel;
            control.BoomFX = boom;
            control.boost = Scenes.Build.Sprite("Flame", padX, -4.8f, rocket.transform).transform;
            control.boost.gameObject.SetActive(false);
            control.DangerSprite = Scenes.Build.Sprite("Danger", padX, -3.5f, rocket.transform).transform;
            control.DangerSprite.gameObject.SetActive(false);
            control.startFuelIndex = 100;
            control.decreaseFuelIndex = 5;
            control.decreaseRate = 0.25f;
            control.maxGravity = 0.5f;
            control.lookSpeed = 5;
            control.acceptedSpeed = 3;
            control.maxDangerDelay = 2;

            Host.MarkPrefab(level.gameObject);
            return level;
        }

        static void Solid(string name, string tag, float x, float y, float w, float h, Transform level)
        {
            Scenes.Build.Box(name, x, y, level, w, h).tag = tag;
        }
    }
}
