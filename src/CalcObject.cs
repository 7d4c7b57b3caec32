/*
 * On start, sets VectorA to (1,1,1) and VectorB to (2,2,2), then logs a warning because their x
 * values differ by 1, which is more than 0.5.
 */
using UnityEngine;

public class CalcObject : MonoBehaviour
{
    public Vector3 VectorA;
    public Vector3 VectorB;

    void Start()
    {
        VectorA.x = 1;
        VectorA.y = 1;
        VectorA.z = 1;
        VectorB.x = 2;
        VectorB.y = 2;
        VectorB.z = 2;

        if (Mathf.Abs(VectorA.x - VectorB.x) > 0.5)
        {
            Debug.Log("Too Different!");
        }
    }

    void Update()
    {
        
    }
}
