/*
 * Runs a two-phase animation once enabled. Update first swings CylinderFrame from zero to the
 * negated CylinderSwivelOutAngle about z, then detaches Bullet and eases it to
 * BulletOverChamberPosition. When the move ends, it unfreezes controls, sends GameManagerScript to
 * LoadingBullet and disables itself.
 */
using UnityEngine;

public class DisplayBulletAnimation : MonoBehaviour
{
    GameManagerScript GameManagerScriptComponent;

    public float duration; //how long over which to interpolate from 0 to 1
    /// <summary>
    /// Progress of the current phase, from 0 to just past 1. Each phase resets it to 0 when it
    /// finishes, so the next enable starts from zero.
    /// </summary>
    private float TimerForLerp;
    private bool openingCylinder = true;
    private bool takingBulletOut;

    private Vector3 PositionFrom;
    private Vector3 PositionTo;
    private Quaternion RotationFrom;
    private Quaternion RotationTo;

    /// <summary>
    /// Resetting the flags here makes every re-enable begin with the cylinder swing.
    /// </summary>
    void OnEnable()
    {
        openingCylinder = true;
        takingBulletOut = false;
    }

    // Use this for initialization
    void Start()
    {
        GameManagerScriptComponent = transform.GetComponent<GameManagerScript>();
        openingCylinder = true;
        takingBulletOut = false;

        PositionTo = GameManagerScriptComponent.BulletOverChamberPosition.position;
        RotationFrom = Quaternion.Euler(0,0,0);
        RotationTo = Quaternion.Euler(0, 0, -GameManagerScriptComponent.CylinderSwivelOutAngle);
    }

    // Update is called once per frame
    void Update()
    {

        if (openingCylinder)
        {
            // With duration 0.5 at 60 frames per second, each frame adds about 0.033, so a phase
            // lasts about 30 frames. SmoothStep eases both ends and gives 0.5 at the midpoint.
            TimerForLerp += Time.deltaTime / duration;

            if (TimerForLerp <= 1)
            {
                GameManagerScriptComponent.CylinderFrame.transform.rotation = Quaternion.Lerp(RotationFrom, RotationTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));

            }
            else if (TimerForLerp > 1)
            {
                TimerForLerp = 0;
                // Unparenting first lets the bullet move in world space without the cylinder
                // carrying it, and its current world position becomes the start of the move.
                GameManagerScriptComponent.Bullet.transform.parent = null;
                PositionFrom = GameManagerScriptComponent.Bullet.transform.position;
                openingCylinder = false;
                takingBulletOut = true;
            }
        }
        else if (takingBulletOut)
        {
            TimerForLerp += Time.deltaTime/ duration;

            if (TimerForLerp <= 1)
            {
                GameManagerScriptComponent.Bullet.transform.position = Vector3.Lerp(PositionFrom, PositionTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));
                
            }
            else if (TimerForLerp > 1)
            {
                TimerForLerp = 0;
                takingBulletOut = false;
                GameManagerScriptComponent.FreezeControls = false;
                GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.LoadingBullet);
                // Stays disabled until the DisplayBulletThenLoadAgain state enables it again.
                transform.GetComponent<DisplayBulletAnimation>().enabled = false;
            }
        }
    }
}
