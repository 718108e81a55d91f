/*
 * Builds the monster game's scene in code when Session finds this class by name and calls its
 * static Build. Each object comes from a Scenes.Build helper, and enemies, bullets, hit numbers,
 * bonuses and effects become prefabs. Every part is wired into the one MonsterGameManager. The
 * wizard and its aim tracer are made last and linked both ways: tracer to wizard, wizard to
 * tracer, and game to wizard.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

namespace Play.Scenes
{
    // MonsterGameManager ("Game"): walls at x -4.5, 4.5 and y 5.5, a laser strip at the bottom; a grid of 5 rows
    // (y 4 .. -0.8) by 4 columns (x -3 .. 3); the wizard shoots from (0,-4); three rounds (hp as the editor's
    // MonsterDefinition.ApplyDefaults gives: elite x1.75); DestroyButton at (6.5,-4.5); a Bonus falls at 15, 18, 20 hits.
    public static class Wizard
    {
        public static void Build(string[] args)
        {
            MonsterGameManager game = Scenes.Build.Obj("Game").AddComponent<MonsterGameManager>();
            game.PopFX = Scenes.Build.Clip("pop");
            game.swishFX = Scenes.Build.Clip("swish");
            game.puffFX = Scenes.Build.Clip("puff");
            // Explosion is a particle prefab, not a clip like the three sounds above.
            game.explosionFX = Cleaner("explosion");
            game.projectileStartCount = 3;

            Scenes.Build.Box("WallLeft", -4.5f, 0, null, 1, 12);
            Scenes.Build.Box("WallRight", 4.5f, 0, null, 1, 12);
            Scenes.Build.Box("WallTop", 0, 5.5f, null, 10, 1);
            GameObject laser = Scenes.Build.Box("Laser", 0, -5.5f, null, 10, 0.5f);
            laser.tag = "laser";
            // A trigger collider reports overlaps without physically blocking the bodies that
            // touch it.
            laser.GetComponent<Collider2D>().isTrigger = true;

            game.bg = Scenes.Build.Sprite("Background").AddComponent<ScrolingBg>();
            game.ProjectileCountSequence = Scenes.Build.Number("Projectiles", 6.5f, 4, 2);
            game.ComboCounterSequence = Scenes.Build.Number("Combo", 6.5f, 2, 2);
            game.ComboCounterSequence.gameObject.SetActive(false);
            game.BonusSequence = Scenes.Build.Prefab(Scenes.Build.Seq("Bonus", 0, 0, null, "OneProjectile", "TwoProjectiles", "Life"));
            // Parallel to bonusType by index: 15 hits pairs with ONEPROJECTILE, 18 with
            // TWOPROJECTILE and 20 with LIFE, so both arrays must keep the same length and order.
            game.bonusArr = new[] { 15, 18, 20 };
            game.bonusType = new[] { MonsterGameManager.BonusType.ONEPROJECTILE, MonsterGameManager.BonusType.TWOPROJECTILE, MonsterGameManager.BonusType.LIFE };
            game.DestroyButton = Scenes.Build.Box("DestroyButton", 6.5f, -4.5f, null, 2, 1).transform;
            game.DestroyButton.gameObject.SetActive(false);

            GameObject hit = Scenes.Build.Obj("HitNumber");
            Scenes.Build.Number("Damage", 0, 0, 2, hit.transform);
            game.HitNumber = Scenes.Build.Prefab(hit.transform);

            MonsterGrid grid = Scenes.Build.Obj("Grid").AddComponent<MonsterGrid>();
            grid.rows = new MonsterGridArray[5];
            for (int r = 0; r < 5; r++)
            {
                // Rows step down 1.2 units from y 4, so row 2 sits at 4 - 2.4 = 1.6.
                Transform row = Scenes.Build.Obj("Row" + r, 0, 4 - 1.2f * r, grid.transform).transform;
                grid.rows[r] = new MonsterGridArray(4);
                for (int c = 0; c < 4; c++)
                {
                    // Columns are 2 units apart from x -3, so column 1 sits at -1; each cell takes
                    // its row's y.
                    grid.rows[r][c] = Scenes.Build.Obj("cell" + c, -3 + 2 * c, row.position.y, row).AddComponent<EnemyCell>();
                }
            }
            game.Grid = grid;

            // One arrow prefab is shared by all three enemy prefabs.
            Transform arrow = Scenes.Build.Prefab(Scenes.Build.Sprite("Arrow").transform);
            game.EnemiesPrefabs = new[] { Monster("Normal", arrow), Monster("Shielded", arrow), Monster("Agresive", arrow) };
            // Each round is a child of the game object holding its monsters; Round2 has an elite
            // AGRESIVE monster in cell 2 with 70 hp and action rate 2, and Round3 spawns two
            // monsters.
            game.Rounds = new[]
            {
                Round("Round1", game.transform, Def(MonsterDefinition.MonsterType.NORMAL, 1, 50)),
                Round("Round2", game.transform, Def(MonsterDefinition.MonsterType.AGRESIVE, 2, 70, true, 2)),
                Round("Round3", game.transform, Def(MonsterDefinition.MonsterType.SHIELDED, 0, 60), Def(MonsterDefinition.MonsterType.NORMAL, 3, 50)),
            };

            // global:: is needed because this static class, also named Wizard, hides the wizard
            // component type inside Play.Scenes.
            global::Wizard wizard = Scenes.Build.Sprite("Wizard", 0, -4.5f).AddComponent<global::Wizard>();
            wizard.manager = game;
            // currentLife is the starting value; CurrentLife, which differs only in case, is the
            // number display at (-6.5, 4).
            wizard.currentLife = 30;
            wizard.CurrentLife = Scenes.Build.Number("Life", -6.5f, 4, 2);
            wizard.EffectiveLife = Scenes.Build.Number("StartLife", -6.5f, 3, 2);
            wizard.LaunchPoint = Scenes.Build.Obj("LaunchPoint", 0, -4, wizard.transform).transform;
            wizard.vel = 12;
            wizard.shootDecay = 0.15f;

            GameObject bullet = Scenes.Build.Sprite("Bullet");
            // NameToLayer finds Bullet only because Session maps layer 8 to that name before Build
            // runs.
            bullet.layer = LayerMask.NameToLayer("Bullet");
            CircleCollider2D circle = bullet.AddComponent<CircleCollider2D>();
            circle.radius = 0.15f;
            // Bounciness 1 with no friction keeps a bullet's speed through each bounce off the
            // walls, and the zero gravity below keeps its path straight.
            circle.sharedMaterial = new PhysicsMaterial2D { bounciness = 1, friction = 0 };
            bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            bullet.AddComponent<Bullet>().PunchFX = Cleaner("punch");
            wizard.BulletPrefab = Scenes.Build.Prefab(bullet.transform);

            // The tracer sits at (0, -4), the same point given for the launch point, and draws
            // from wizard.LaunchPoint.
            GameObject tracer = Scenes.Build.Obj("Tracer", 0, -4);
            tracer.AddComponent<LineRenderer>();
            ProjectileTracer projectile = tracer.AddComponent<ProjectileTracer>();
            projectile.wizard = wizard;
            projectile.Origin = wizard.LaunchPoint;
            projectile.circle = Scenes.Build.Sprite("Aim").transform;
            projectile.circle.gameObject.SetActive(false);
            wizard.projectile = projectile;
            game.wizard = wizard;
        }

        /// <summary>
        /// Builds one enemy prefab: collider, animator, a Look sequence with Plain and Armored
        /// frames, a life bar above and a hidden danger sign below. The three kinds differ only in
        /// name.
        /// </summary>
        static NormalEnemy Monster(string name, Transform arrow)
        {
            GameObject monster = Scenes.Build.Obj(name);
            monster.AddComponent<BoxCollider2D>();
            monster.AddComponent<Animator>();
            Scenes.Build.Seq("Look", 0, 0, monster.transform, "Plain", "Armored");
            NormalEnemy enemy = monster.AddComponent<NormalEnemy>();
            enemy.lifeBar = Scenes.Build.Sprite("LifeBar", 0, 0.6f, monster.transform).AddComponent<ScalingBar>();
            enemy.DangerSign = Scenes.Build.Sprite("Danger", 0, -0.6f, monster.transform).transform;
            enemy.DangerSign.gameObject.SetActive(false);
            enemy.ArrowPrefab = arrow;
            enemy.vel = 1;
            // The prefab starts at zero scale, so an enemy has no visible size until something
            // scales it.
            monster.transform.localScale = Vector3.zero;
            return Scenes.Build.Prefab(enemy);
        }

        static MonsterDefinition Def(MonsterDefinition.MonsterType type, int cell, float hp, bool elite = false, int actionRate = 0)
        {
            return new MonsterDefinition { monsterType = type, spawnCell = cell, hp = hp, isElite = elite, actionRate = actionRate };
        }

        /// <summary>
        /// params lets a round take any number of monsters, kept in the order given.
        /// </summary>
        static RoundPatternDefinition Round(string name, Transform parent, params MonsterDefinition[] monsters)
        {
            RoundPatternDefinition round = Scenes.Build.Obj(name, 0, 0, parent).AddComponent<RoundPatternDefinition>();
            round.Monsters = monsters;
            return round;
        }

        /// <summary>
        /// Wraps a named ParticleSystemCleaner object as a prefab, used for the explosion and the
        /// bullet's punch effect.
        /// </summary>
        static ParticleSystemCleaner Cleaner(string name)
        {
            return Scenes.Build.Prefab(Scenes.Build.Obj(name).AddComponent<ParticleSystemCleaner>());
        }
    }
}
