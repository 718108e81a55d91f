/*
 * Builds the flying-bird level in code: one Game object carrying FlyingBirdGame gets its sounds,
 * effect prefabs and tuning numbers, and then the sling, bird, aiming arrow, camera follower, lift
 * markers and the row of level items are created and wired into it. The bird starts as a kinematic
 * body, so physics does not move it, and the follower camera starts disabled, so it does not
 * follow at first. Items sit at x 0 to 64, and endX is 70, past the last one. Each object is made
 * through Scenes.Build, with Item and Effect wrapping the two repeated patterns.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // FlyingBirdGame: the bird waits on its sling; the first click launches it along the arrow, then it flies right
    // past wings (to collect), lightning clouds, paper and a kite (to miss), a cannon cloud and a rocket to the end.
    public static class FlyingBird
    {
        public static void Build(string[] args)
        {
            FlyingBirdGame game = Scenes.Build.Obj("Game").AddComponent<FlyingBirdGame>();
            game.lifeHUD = Scenes.Build.Life(3);
            game.mouseLaunchForce = 8;
            game.jumpMaxForce = 300;
            game.clickFX = Scenes.Build.Clip("click");
            game.collectFX = Scenes.Build.Clip("collect");
            game.badFX = Scenes.Build.Clip("bad");
            game.bamfFX = Scenes.Build.Clip("bamf");
            game.rocketFlyFX = Scenes.Build.Clip("rocketFly");
            game.badEffectPrefab = Effect("BadFx");
            game.pickupEffectPrefab = Effect("PickupFx");
            game.endX = 70;
            game.moveTime = 4;

            Transform sling = Scenes.Build.Sprite("Sling", -7, -1.5f).transform;
            // The bird is parented to the sling and sits at its x, half a unit higher, with two
            // states, "Up" and "Down".
            ObjectSequence bird = Scenes.Build.Seq("Bird", -7, -1, sling, "Up", "Down");
            // The polygon collider sits on the same object as the Rigidbody2D added next, so it
            // becomes the body's shape when the bird meets the trigger boxes made by Item.
            bird.gameObject.AddComponent<PolygonCollider2D>();
            game.bird = bird.gameObject.AddComponent<Rigidbody2D>();
            // With a kinematic body, gravity and forces do not act on the bird while it waits on
            // the sling.
            game.bird.isKinematic = true;
            game.arrow = Scenes.Build.Sprite("Arrow", -7, -1, sling).transform;
            // Tip sits one unit right of and half a unit above the arrow's origin at (-7, -1), so
            // the arrow is built pointing up and to the right.
            Scenes.Build.Obj("Tip", -6, -0.5f, game.arrow);

            Transform cam = Camera.main.transform;
            game.followerCam = cam.gameObject.AddComponent<FollowerCam>();
            game.followerCam.target = bird.transform;
            // The follower is set up with its target now but left disabled.
            game.followerCam.enabled = false;
            game.liftArrows = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // The wing markers are children of the camera, at x 5, 6 and 7 and y 4, so they
                // move with the view; all three start hidden.
                game.liftArrows[i] = Scenes.Build.Sprite("Wing" + (i + 1), 5 + i, 4, cam);
                game.liftArrows[i].SetActive(false);
            }

            Item("Wing", "aripi", 0, -0.5f);
            Item("Cloud", "norFulger", 9, -2);
            Item("Wing", "aripi", 14, 0);
            Item("Paper", "paper", 20, -2.5f);
            Item("Cannon", "norTun", 30, -3);
            Item("Kite", "zmeu", 33, 3.5f);
            Item("Wing", "aripi", 37, 1);
            // Only this item gets RocketFly; it is the same kind of trigger box as the others,
            // with flight values added.
            RocketFly rocket = Item("Rocket", "racheta", 44, -1).AddComponent<RocketFly>();
            rocket.maxFlyDistance = 12;
            rocket.flySpeed = 1.5f;
            // The fire sprite is a child of the rocket, placed 0.8 to the left of the rocket's x
            // of 44, and starts hidden.
            rocket.RocketFire = Scenes.Build.Sprite("Fire", 43.2f, -1, rocket.transform).transform;
            rocket.RocketFire.gameObject.SetActive(false);
            rocket.ExplosionFX = Effect("Explosion");
            Item("Cloud", "norFulger", 62, -2);
            Item("Wing", "aripi", 64, 1);
        }

        // A level item: a trigger box the bird flies through.
        static GameObject Item(string name, string tag, float x, float y)
        {
            // The box is 1.5 by 1.5 with no parent, so x and y place it directly in the scene.
            GameObject item = Scenes.Build.Box(name, x, y, null, 1.5f, 1.5f);
            item.tag = tag;
            // As a trigger, the box reports the bird passing through it without blocking the
            // bird's flight.
            item.GetComponent<BoxCollider2D>().isTrigger = true;
            return item;
        }

        /// <summary>
        /// Creates a named object with a ParticleSystemCleaner, passes it to Build.Prefab and
        /// returns the prefab's component for the game to spawn.
        /// </summary>
        static ParticleSystemCleaner Effect(string name)
        {
            return Scenes.Build.Prefab(Scenes.Build.Obj(name).AddComponent<ParticleSystemCleaner>());
        }
    }
}
