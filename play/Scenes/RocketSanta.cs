/*
 * Builds the Santa flight scene around the main camera. The camera gains a follow script, a wide
 * trigger strip and, as children, the fuel and boost bars and the coin counter, so this HUD moves
 * with it. A hidden shop uses the same coin counter as its currency and is linked to the jetpack.
 * The manager gets the sounds, the gift counters, the camera, the shop, the jetpack and the hidden
 * map. The map holds the cannon, pickups, coins and Santa, whose controller shares the camera and
 * jetpack.
 */
using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // RocketSantaManin ("Game"): Santa on the cannon at (0,-4); the map (a template copied each flight) holds gifts at
    // y 6, 16, 40, 3 coins and a fuel can; the camera carries the HUD and a trigger strip 7 below its centre. The shop:
    // BoostButton, FuelButton, CannonButton, CloseButton.
    public static class RocketSanta
    {
        public static void Build(string[] args)
        {
            GameObject camera = Camera.main.gameObject;
            FollowerCam cam = camera.AddComponent<FollowerCam>();
            BoxCollider2D strip = camera.AddComponent<BoxCollider2D>();
            strip.isTrigger = true;
            // With offset (0, -7) and size 40 by 1, the strip spans x -20 to 20 and y -7.5 to -6.5
            // relative to the camera; being a camera component, it moves along with it.
            strip.offset = new Vector2(0, -7);
            strip.size = new Vector2(40, 1);

            JetpackBoost jetPack = Scenes.Build.Obj("JetPack", 0, 0, camera.transform).AddComponent<JetpackBoost>();
            // Both HUD bars start at 100 percent; the step and decay values set below are left for
            // the jetpack to apply.
            jetPack.jetPackBar = Bar("FuelBar", -7, 4, camera.transform, 100);
            jetPack.jetPackBarDecreaseValue = 4;
            jetPack.jetPackBarIncreaseValue = 50;
            jetPack.boostBar = Bar("BoostBar", -7, 3.5f, camera.transform, 100);
            jetPack.boostBarDecreaseValue = 2;
            jetPack.CoinNumber = Scenes.Build.Number("Coins", 7, 4, 3, camera.transform);
            jetPack.CoinNumber.setNumber(0);
            jetPack.maxCannonBoost = 45;
            jetPack.maxBoostBarDecayRate = 0.5f;
            jetPack.maxFuelBarDecayRate = 12;

            SantaShop shop = Scenes.Build.Obj("Shop").AddComponent<SantaShop>();
            // The shop and the jetpack hold the same ObjectSequenceNumberDisplay, so both read and
            // set one coin count.
            shop.Currency = jetPack.CoinNumber;
            shop.boostBtn = Scenes.Build.Box("BoostButton", -3, 1, shop.transform, 2, 1).transform;
            shop.fuelBtn = Scenes.Build.Box("FuelButton", 0, 1, shop.transform, 2, 1).transform;
            shop.cannonBtn = Scenes.Build.Box("CannonButton", 3, 1, shop.transform, 2, 1).transform;
            shop.CloseButton = Scenes.Build.Box("CloseButton", 0, -2.5f, shop.transform, 2, 1).transform;
            // Each price display and each bar is parented to its own button, so they move and hide
            // with it; the shop bars start empty at 0.
            shop.BoostNumber = Scenes.Build.Number("Price", -3, 2, 2, shop.boostBtn);
            shop.FuelNumber = Scenes.Build.Number("Price", 0, 2, 2, shop.fuelBtn);
            shop.CannonNumber = Scenes.Build.Number("Price", 3, 2, 2, shop.cannonBtn);
            shop.boostBar = Bar("Bar", -3, 0, shop.boostBtn, 0);
            shop.fuelBar = Bar("Bar", 0, 0, shop.fuelBtn, 0);
            shop.cannonBar = Bar("Bar", 3, 0, shop.cannonBtn, 0);
            shop.boostPrice = 10;
            shop.fuelPrice = 20;
            shop.cannonPrice = 20;
            // The shop starts inactive; the jetpack and the manager each keep a reference to it.
            shop.gameObject.SetActive(false);
            jetPack.shop = shop;

            RocketSantaManin game = Scenes.Build.Obj("Game").AddComponent<RocketSantaManin>();
            game.boostFX = Scenes.Build.Clip("boost");
            game.GoodFX = Scenes.Build.Clip("good");
            game.BadFX = Scenes.Build.Clip("bad");
            game.launchFX = Scenes.Build.Clip("launch");
            game.clickFX = Scenes.Build.Clip("click");
            game.ToCollect = Scenes.Build.Number("ToCollect", 7, 3, 1, camera.transform);
            // The target of 3 matches the three gifts placed on the map below.
            game.ToCollect.setNumber(3);
            game.Collected = Scenes.Build.Number("Collected", 6, 3, 1, camera.transform);
            game.cam = cam;
            game.Shop = shop;
            game.jetPack = jetPack;

            Map map = Scenes.Build.Obj("Map").AddComponent<Map>();
            Scenes.Build.Sprite("Cannon", 0, -4.5f, map.transform);
            Pickup("Gift", 0, 6, map.transform, "gift");
            Pickup("Gift", 0, 16, map.transform, "gift");
            Pickup("Gift", 0, 40, map.transform, "gift");
            Pickup("Fuel", 3, 12, map.transform, "fuel");
            map.Coins = new[] { Coin(0, 10, map.transform), Coin(0, 22, map.transform), Coin(-2, 28, map.transform) };
            map.currency_1 = 1;
            map.currency_10 = 1;
            map.currency_50 = 1;

            ObjectSequence pose = Scenes.Build.Seq("Santa", 0, -4, map.transform, "Rocket", "Landing");
            RocketSantaFlyController santa = pose.gameObject.AddComponent<RocketSantaFlyController>();
            santa.cam = cam;
            santa.jetPack = jetPack;
            santa.SantaRb = pose.gameObject.AddComponent<Rigidbody2D>();
            santa.SantaRb.gravityScale = 0;
            // Santa carries both a Rigidbody2D and a BoxCollider2D, which Unity's 2D physics needs
            // before the trigger gifts, coins and camera strip can report contact with him.
            pose.gameObject.AddComponent<BoxCollider2D>();
            santa.RocketSmoke = Scenes.Build.Sprite("Smoke", 0, -4.6f, pose.transform).transform;
            santa.RocketSmoke.gameObject.SetActive(false);
            santa.Parachute = Scenes.Build.Sprite("Parachute", 0, -3.2f, pose.transform).transform;
            santa.Parachute.gameObject.SetActive(false);
            santa.Shoop = shop.transform;
            santa.originalBoost = 5;
            santa.riseBoostValue = 5;
            santa.smooth = 5;
            map.Santa = santa;
            // The map, with Santa inside it, starts inactive and is handed to the manager.
            map.gameObject.SetActive(false);
            game.map = map;
        }

        static void Pickup(string name, float x, float y, Transform parent, string tag)
        {
            GameObject item = Scenes.Build.Box(name, x, y, parent);
            item.tag = tag;
            // This relies on Box having already added a Collider2D; the pickup is made a trigger
            // so it is passed through rather than blocking.
            item.GetComponent<Collider2D>().isTrigger = true;
        }

        // A coin worth 1, 10 or 50 (the child shown); each child is a trigger tagged "coin".
        static ObjectSequence Coin(float x, float y, Transform parent)
        {
            ObjectSequence coin = Scenes.Build.Seq("Coin", x, y, parent, "1", "10", "50");
            // Each value child gets its own trigger collider and tag, so whichever of the three
            // children is showing can be met.
            foreach (GameObject value in coin.children)
            {
                value.AddComponent<BoxCollider2D>().isTrigger = true;
                value.tag = "coin";
            }
            return coin;
        }

        static ScalingBar Bar(string name, float x, float y, Transform parent, float percentage)
        {
            // The bar's starting fill comes from percentage: 100 for the HUD bars and 0 for the
            // shop bars.
            ScalingBar bar = Scenes.Build.Sprite(name, x, y, parent).AddComponent<ScalingBar>();
            bar.precentage = percentage;
            return bar;
        }
    }
}
