using UnityEngine;
using EduUtils.Visual;

namespace Play.Scenes
{
    // BottleVolumeGameManager: three bottles Bottle1..Bottle3 (each shows one of the sizes Big, Medium, Small in a
    // skin) and three labels Label1..Label3 (each shows one volume: Number and Unit); pair each bottle with its label.
    public static class BottleVolume
    {
        static readonly string[] Sizes = { "Big", "Medium", "Small" };
        static readonly float[] Scales = { 1.5f, 1f, 0.6f };
        static readonly string[] Volumes = { "1", "500", "250" };
        static readonly string[] Units = { "l", "ml", "ml" };

        public static void Build(string[] args)
        {
            BottleVolumeGameManager game = Scenes.Build.Obj("Game").AddComponent<BottleVolumeGameManager>();
            game.life = Scenes.Build.Life(3);
            game.goodFX = Scenes.Build.Clip("good");
            game.badFX = Scenes.Build.Clip("bad");
            game.toAsk = 2;
            game.bottles = new ObjectSequence[3];
            game.labels = new ObjectSequence[3];
            game.labelsInitPos = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                float x = -4 + 4 * i;
                game.bottles[i] = Bottle("Bottle" + (i + 1), x, 1.5f);
                game.labelsInitPos[i] = Scenes.Build.Obj("LabelPlace" + (i + 1), x, -3).transform;
                game.labels[i] = Label("Label" + (i + 1), x, -3);
            }
        }

        // A bottle: one child per size, each a sequence of skins.
        static ObjectSequence Bottle(string name, float x, float y)
        {
            GameObject bottle = Scenes.Build.Obj(name, x, y);
            bottle.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
            for (int k = 0; k < Sizes.Length; k++)
            {
                ObjectSequence size = Scenes.Build.Seq(Sizes[k], x, y, bottle.transform, "Water", "Juice", "Milk");
                size.transform.localScale = Vector3.one * Scales[k];
                size.gameObject.SetActive(k == 0);
            }
            return bottle.AddComponent<ObjectSequence>();
        }

        // A label: one child per volume (in the bottles' size order), each with its number and unit.
        static ObjectSequence Label(string name, float x, float y)
        {
            string[] names = new string[Volumes.Length];
            for (int k = 0; k < Volumes.Length; k++)
            {
                names[k] = Volumes[k] + Units[k];
            }
            ObjectSequence label = Scenes.Build.Seq(name, x, y, null, names);
            label.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
            for (int k = 0; k < Volumes.Length; k++)
            {
                BottleVolumeLabel volume = label.children[k].AddComponent<BottleVolumeLabel>();
                volume.number = Scenes.Build.Seq("Number", x - 0.4f, y, volume.transform, Volumes[k]);
                volume.text = Scenes.Build.Seq("Unit", x + 0.4f, y, volume.transform, Units[k]);
            }
            return label;
        }
    }
}
