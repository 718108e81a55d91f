using UnityEngine;

/// <summary>
/// Per-animal data. The first true unit flag, checked in the order g, kg, t, picks the correct
/// label.
/// </summary>
public class AnimaleWeightAnimal : MonoBehaviour
{
    public int weight;
    //Animal deve caminhar para a direita ou para a esquerda?
    public bool right;
    //A unidade em que esta o animal?
    public bool g, kg, t;
}
