/*
 * From an upright start, swings the object about z between -rotationvalue and rotationvalue in
 * linear iTween ping-pong legs of time seconds each. For example, 15 swings it between -15 and 15.
 */
using UnityEngine;

public class Rotstion : MonoBehaviour
{

    public float rotationvalue;
    public float time = 0.5f;

    void Start()
    {

        gameObject.transform.Rotate(new Vector3(0, 0, -rotationvalue));
        iTween.RotateTo(gameObject, iTween.Hash("z", rotationvalue,
            "time", time, "looptype", "pingpong", "easetype", iTween.EaseType.linear));
    }

    void Update()
    {

    }
}
