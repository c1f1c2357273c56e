using UnityEngine;

//Класс, для взаимодействия разрушения объекта с other объектом
public class Damager : MonoBehaviour
{
    /// <summary>
    /// Damage subtracted from an asteroid's hpValue on hit.
    /// </summary>
    public float damage;
}
