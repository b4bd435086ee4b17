/*
 * Serializable holder of three GameObject arrays, one for each role field.
 */
using UnityEngine;

[System.Serializable]
public class RolesCloth
{
    public GameObject[] role1;
    public GameObject[] role2;
    public GameObject[] role3;
}
