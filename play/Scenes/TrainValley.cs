using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

namespace Play.Scenes
{
    // TrainValleyMain (object "Game"), two levels. Each level: a grid of 3 rows by 8 columns, cell "Cell<row>-<col>"
    // at world (col - 3.5, 1 - row); two stations (red "gara1", blue "gara2") come on one row, at its two ends, facing
    // each other; a rock or a tree lies on that row. Panel below: a button for each piece ("RailButton" the straight,
    // "<Piece>Button" the others), "ExcavatorButton", and the money "Coins". A station's "Button" starts its train. A
    // leaving train's wagons (1 apart) keep its station's box (1.3 wide) covered, so the start button stays hidden.
    public static class TrainValley
    {
        const int Rows = 3, Cols = 8;
        // Cell child k + 1, panel button k: two single-cell pieces; four curves over 2×2 cells (the cell, the one
        // below, and their right neighbours for LeftDown/UpRight, left ones for RightDown/UpLeft); a junction over the
        // same cells as LeftDown. Trains run straight only (no steering in src).
        static readonly string[] Pieces = { "Straight", "Vertical", "LeftDown", "RightDown", "UpLeft", "UpRight", "Junction" };
        static ParticleSystemCleaner poof, boom;
        static ObjectSequence cursor;
        static SpriteRenderer highlight;
        static ObjectSequenceNumberDisplay price;
        static ExcavatorRailDestroy digger;

        public static void Build(string[] args)
        {
            poof = Cleaner("Poof");
            boom = Cleaner("Boom");
            cursor = Scenes.Build.Prefab(Scenes.Build.Seq("RailCursor", 0, 0, null, Pieces));
            highlight = Scenes.Build.Prefab(Scenes.Build.Sprite("Highlight").GetComponent<SpriteRenderer>());
            digger = Scenes.Build.Prefab(Scenes.Build.Sprite("Digger").AddComponent<ExcavatorRailDestroy>());
            price = Scenes.Build.Number("Price", 0, 0, 4, null);
            Scenes.Build.Seq("Icon", 1.6f, 0, price.transform, "Excavator", "Coin");
            Scenes.Build.Prefab(price);

            Train train = Locomotive(Wagon());
            Station[] stations = { Station("gara1", 0, train), Station("gara2", 1, train) };
            TrainValleyMain game = Scenes.Build.Obj("Game").AddComponent<TrainValleyMain>();
            game.Levels = new[]
            {
                Level("Level1", 1, 0, 7, 4, TrainCell.ShapeObstacleType.ROCK, 2, stations),
                Level("Level2", 2, 1, 6, 3, TrainCell.ShapeObstacleType.TREE, 1, stations),
            };
        }

        static TrainValleyLevelManager Level(string name, int row, int left, int right, int obstacleCol,
            TrainCell.ShapeObstacleType obstacle, int arrivals, Station[] stations)
        {
            GameObject root = Scenes.Build.Obj(name);
            TrainValleyLevelManager level = root.AddComponent<TrainValleyLevelManager>();
            TrainGrid grid = Scenes.Build.Obj("Grid", 0, 0, root.transform).AddComponent<TrainGrid>();
            grid.rows = new TrainCellArray[Rows];
            for (int r = 0; r < Rows; r++)
            {
                // Each row a little behind the one below it (z = y / 100): a train's buttons, over the row above its
                // own, are in front of it whichever way the train faces (an offset in z flips as it turns to run left).
                Transform rowObject = Scenes.Build.Obj("Row" + r, 0, 1 - r, grid.transform).transform;
                rowObject.localPosition += new Vector3(0, 0, (1 - r) * 0.01f);
                grid.rows[r] = new TrainCellArray(Cols);
                for (int c = 0; c < Cols; c++)
                {
                    grid.rows[r][c] = Cell(r, c, rowObject, r == row && c == obstacleCol ? obstacle : TrainCell.ShapeObstacleType.NONE);
                }
            }

            ObjectSequenceNumberDisplay coins = Scenes.Build.Number("Coins", 2.5f, -3, 3, root.transform);
            coins.setNumber(100);
            RailsPanel panel = Scenes.Build.Obj("Panel", 0, -3, root.transform).AddComponent<RailsPanel>();
            RailGridBuilder builder = Scenes.Build.Obj("Builder", 0, 0, root.transform).AddComponent<RailGridBuilder>();
            panel.Rails = new ObjectSequence[Pieces.Length];
            for (int k = 0; k < Pieces.Length; k++)
            {
                panel.Rails[k] = Scenes.Build.Seq(k == 0 ? "RailButton" : Pieces[k] + "Button", k - 8, -3, panel.transform, Pieces);
                panel.Rails[k].setCurrentChildIndex(k);
                Trigger(panel.Rails[k].gameObject, 1, 1);
            }
            panel.RailPrefab = cursor;
            panel.sprite = highlight;
            panel.Excavator = Scenes.Build.Sprite("Excavator", 0, -3, panel.transform).transform;
            panel.Excavator.gameObject.SetActive(false);
            panel.ExcavatorButton = Trigger(Scenes.Build.Sprite("ExcavatorButton", -1, -3, panel.transform), 1, 1).transform;
            panel.ExcavatorButton.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            panel.grid = grid;
            panel.railBuilder = builder;

            builder.Grid = grid;
            builder.rail = panel;
            builder.CoinSequence = coins;
            builder.Price = price;
            builder.ExcavatorPrefab = digger;
            builder.BoomFX = boom;
            builder.buildFX = Scenes.Build.Clip("build");
            builder.destroyFX = Scenes.Build.Clip("destroy");
            builder.clickFX = Scenes.Build.Clip("click");
            builder.currentPrice = 10;
            builder.rockPrice = 15;
            builder.treePrice = 15;

            level.Grid = grid;
            level.CoinSequence = coins;
            level.railPanel = panel;
            level.poofFX = poof;
            level.AllStations = stations;
            level.StationSpawnPoints = new[] { new GridPoint(row, left), new GridPoint(row, right) };
            level.rotAngles = new float[] { 0, 180 };
            level.maxStationsOnLevel = 2;
            level.MaxProcessedTrains = arrivals;
            level.fixedDelay = 2;
            level.minRange = 12;
            level.maxRange = 15;
            Host.MarkPrefab(root);
            return level;
        }

        // A cell: child 0 empty, then the pieces (colliders off until built), each over its cells (a 2×2 one at scale
        // 2); an obstacle after them.
        static TrainCell Cell(int r, int c, Transform row, TrainCell.ShapeObstacleType obstacle)
        {
            float x = c - 3.5f, y = 1 - r;
            GameObject go = Trigger(Scenes.Build.Sprite("Cell" + r + "-" + c, x, y, row), 1, 1);
            go.GetComponent<SpriteRenderer>().color = Color.clear;
            TrainCell cell = go.AddComponent<TrainCell>();
            cell.children = new GameObject[Pieces.Length + 1];
            cell.children[0] = Scenes.Build.Obj("Empty", x, y, go.transform);
            for (int k = 0; k < Pieces.Length; k++)
            {
                GameObject piece = Rail(Scenes.Build.Sprite(Pieces[k], x, y, go.transform));
                if (k > 1)
                {
                    piece.transform.localPosition = new Vector3(k == 3 || k == 4 ? -0.5f : 0.5f, -0.5f, 0.1f);
                    piece.transform.localScale = new Vector3(2, 2, 1);
                }
                if (k == 6)
                {
                    Junction(piece.AddComponent<Shape>(), x, y);
                }
                piece.GetComponent<Collider2D>().enabled = false;
                piece.SetActive(false);
                cell.children[k + 1] = piece;
            }
            if (obstacle != TrainCell.ShapeObstacleType.NONE)
            {
                cell.currentObstacle = Scenes.Build.Sprite(obstacle == TrainCell.ShapeObstacleType.ROCK ? "Rock" : "Tree", x, y, go.transform).transform;
                cell.currentObstacleType = obstacle;
                cell.oldObstacleType = obstacle;
                cell.hasObstacle = true;
            }
            return cell;
        }

        // Its "point" triggers (children 0-2) at the left, right and lower ends; arrows for the ways right-lower,
        // left-right and left-lower (a train entering at point i picks from the two that reach it), off the cells'
        // centres and in front of them.
        static void Junction(Shape shape, float x, float y)
        {
            shape.shapePoints = new[] { new GridPoint(0, 1), new GridPoint(1, 0), new GridPoint(1, 1) };
            Trigger(Scenes.Build.Obj("point0", x - 0.5f, y, shape.transform), 0.2f, 0.2f);
            Trigger(Scenes.Build.Obj("point1", x + 1.5f, y, shape.transform), 0.2f, 0.2f);
            Trigger(Scenes.Build.Obj("point2", x + 1, y - 1.5f, shape.transform), 0.2f, 0.2f);
            shape.Arrows = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                float ax = x + 1.3f - 0.5f * i, ay = y - 0.5f + 0.4f * (i % 2);
                shape.Arrows[i] = Trigger(Scenes.Build.Sprite("Arrow" + i, ax, ay, shape.transform), 0.3f, 0.3f).transform;
                shape.Arrows[i].localPosition += new Vector3(0, 0, -0.2f);
                Scenes.Build.Sprite("Highlight", ax, ay, shape.Arrows[i]);
            }
        }

        static Station Station(string name, int color, Train train)
        {
            GameObject go = Trigger(Scenes.Build.Sprite(name), 1.3f, 1);
            go.tag = "station";
            go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            Station station = go.AddComponent<Station>();
            station.explosionFX = go.AddComponent<AudioSource>();
            station.Pancard = Scenes.Build.Seq("Sign", 0, -0.3f, go.transform, "Red", "Blue");
            station.Pancard.setCurrentChildIndex(color);
            station.button = Scenes.Build.Seq("Button", 0, 0.7f, go.transform, "Red", "Blue");
            foreach (GameObject child in station.button.children)
            {
                Trigger(child, 0.5f, 0.5f);
            }
            Trigger(Scenes.Build.Obj("Final", 0, 0, go.transform), 0.2f, 0.2f);
            Rail(Scenes.Build.Obj("Rail", 0, 0, go.transform));
            station.train = train;
            station.DistributionPrice = 20;
            Host.MarkPrefab(go);
            return station;
        }

        static Train Locomotive(Trailer wagon)
        {
            GameObject go = Vehicle("Train", "train");
            go.AddComponent<CapsuleCollider2D>().isTrigger = true;
            Train train = go.AddComponent<Train>();
            train.trainWhistle = go.AddComponent<AudioSource>();
            train.Muzzle = Trigger(Scenes.Build.Obj("Muzzle", 0.45f, 0, go.transform), 0.2f, 0.2f).transform;
            train.BackButton = Trigger(Scenes.Build.Sprite("BackButton", -0.3f, 0.7f, go.transform), 0.4f, 0.4f).transform;
            train.ActionButton = Trigger(Scenes.Build.Obj("ActionButton", 0.3f, 0.7f, go.transform), 0.4f, 0.4f).AddComponent<ObjectSequence>();
            train.ActionButton.children = new[]
            {
                Scenes.Build.Seq("Red", 0.3f, 0.7f, train.ActionButton.transform, "Go", "Stop").gameObject,
                Scenes.Build.Seq("Blue", 0.3f, 0.7f, train.ActionButton.transform, "Go", "Stop").gameObject,
            };
            train.ActionButton.children[1].SetActive(false);
            train.Trailer = wagon;
            train.ExplosionFX = boom;
            train.moveSpeed = 2;
            train.min = 1;
            train.max = 3;
            train.waitDelay = 0.25f;
            Host.MarkPrefab(go);
            return train;
        }

        static Trailer Wagon()
        {
            GameObject go = Vehicle("Wagon", "trailer");
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.4f);
            Trailer wagon = go.AddComponent<Trailer>();
            wagon.poofFX = poof;
            return Scenes.Build.Prefab(wagon);
        }

        // A train or wagon: its colours (red, blue), layer "Train", a body the trains' hits are felt with.
        static GameObject Vehicle(string name, string tag)
        {
            GameObject go = Scenes.Build.Seq(name, 0, 0, null, "Red", "Blue").gameObject;
            go.tag = tag;
            go.layer = LayerMask.NameToLayer("Train");
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            return go;
        }

        static GameObject Rail(GameObject go)
        {
            go.tag = "rail";
            go.AddComponent<PolygonCollider2D>().isTrigger = true;
            go.transform.localPosition = new Vector3(0, 0, 0.1f);
            return go;
        }

        static GameObject Trigger(GameObject go, float w, float h)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = true;
            return go;
        }

        static ParticleSystemCleaner Cleaner(string name)
        {
            return Scenes.Build.Prefab(Scenes.Build.Obj(name).AddComponent<ParticleSystemCleaner>());
        }
    }
}
