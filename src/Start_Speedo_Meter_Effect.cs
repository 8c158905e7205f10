/*
 * Swings a start-screen speedometer needle back and forth. It turns one way at a steady 100 per
 * second until the rotation's quaternion z passes 0.2, then turns the other way, speeding up by 7
 * each frame, until it drops below -0.98. At that point it resets to the first direction and
 * speed. OnEnable starts each showing from zero rotation.
 */
using UnityEngine;

public class Start_Speedo_Meter_Effect : MonoBehaviour 
{
    public Transform Start_Speedo_Meter_Arrow_Empty;

    public float Speedo_Meter_Speed = 100;

    public bool is_Backward=true;

    void OnEnable()
    {
        is_Backward = true;
        Speedo_Meter_Speed = 100.0f;
        Start_Speedo_Meter_Arrow_Empty.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        if(is_Backward)
        {
            // rotation.z is the quaternion's z component, not an angle in degrees.
            if(Start_Speedo_Meter_Arrow_Empty.rotation.z < 0.2f)
            {
                Start_Speedo_Meter_Arrow_Empty.Rotate(Vector3.back * Time.deltaTime * Speedo_Meter_Speed);

                if(Start_Speedo_Meter_Arrow_Empty.rotation.z > 0.2f && is_Backward)
                {
                    is_Backward = false;
                }
            }
        }

        if(!is_Backward)
        {
            if(Start_Speedo_Meter_Arrow_Empty.rotation.z > -1)
            {
                Start_Speedo_Meter_Arrow_Empty.Rotate(Vector3.forward * Time.deltaTime * Speedo_Meter_Speed);
                // Added per frame, so how fast the return swing speeds up depends on the frame
                // rate.
                Speedo_Meter_Speed +=7f;

                if(Start_Speedo_Meter_Arrow_Empty.rotation.z < -0.98f && !is_Backward)
                {
                    is_Backward = true;
                    Speedo_Meter_Speed = 100f;
                }
            }
        }        
    }
}
