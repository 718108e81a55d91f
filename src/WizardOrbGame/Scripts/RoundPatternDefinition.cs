/*
 * Holds one round's monster list. In play, it checks that no two monsters share a spawn cell. In
 * the editor, it reapplies defaults when entries are added or their type changes.
 */
using System.Collections.Generic;
using UnityEngine;



[ExecuteInEditMode]
public class RoundPatternDefinition : MonoBehaviour
{
    public MonsterDefinition[] Monsters;
    private int lastLenght = int.MinValue;

    private List<MonsterDefinition.MonsterType> CurrentTypes;

    void Start()
    {
        // Pairwise check: the first duplicate spawnCell logs an error naming the object and stops
        // checking, leaving the list unchanged.
        for (int i = 0; i < Monsters.Length; i++)
        {
            MonsterDefinition item = Monsters[i];
            for (int j = 0; j < Monsters.Length; j++)
            {
                if(i != j)
                {
                    MonsterDefinition item2 = Monsters[j];
                    if(item.spawnCell == item2.spawnCell)
                    {
                        Debug.LogError("Invalid round definition: " + gameObject.name);
                        return;
                    }
                }
            }
        }
    }

    void Update()
    {
       if (Application.isEditor && !Application.isPlaying)
        {
            // Skipped until the length branch below has built CurrentTypes. An entry whose type
            // differs from the stored type at the same index is reset and gets ApplyDefaults; the
            // Count guard covers entries beyond the stored list.
            if(CurrentTypes != null)
            {
                List<MonsterDefinition.MonsterType> auxCurrT = new List<MonsterDefinition.MonsterType>();
                bool listChanged = false;
                for (int i = 0; i < Monsters.Length; i++)
                {
                    MonsterDefinition item = Monsters[i];
                    auxCurrT.Add(item.monsterType);
                    if (i < CurrentTypes.Count && item.monsterType != CurrentTypes[i])
                    {
                        item.initialized = false;
                        item.ApplyDefaults();
                        listChanged = true;
                    }
                }
                if(listChanged)
                {
                    CurrentTypes = auxCurrT;
                }
                
            }


            // lastLenght starts at int.MinValue, so the first editor update always builds
            // CurrentTypes. After that, any change in array length rebuilds it and applies
            // defaults only to entries not yet initialized.
            if (lastLenght != Monsters.Length)
            {
                CurrentTypes = new List<MonsterDefinition.MonsterType>();
                lastLenght = Monsters.Length;
                for (int i = 0; i < Monsters.Length; i++)
                {
                    MonsterDefinition item = Monsters[i];
                    if (!item.initialized)
                    {
                        item.ApplyDefaults();
                    }
                    CurrentTypes.Add(item.monsterType);
                }
            }
        }
    }
}
