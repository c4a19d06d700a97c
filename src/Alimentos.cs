/*
 * Data-only component holding four public inspector fields and no behavior.
 */
using UnityEngine;

public class alimentos : MonoBehaviour
{
    public byte tipoAlimento;
    public int gastoEnergetico;
    public GameObject imagen;
    public int precio;
}
