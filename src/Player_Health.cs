using UnityEngine;

/// <summary>
/// A collision during play, with bumping on, costs health by the impact; at 0 or below the level is
/// failed.
/// </summary>
public class Player_Health : MonoBehaviour
{
    [Tooltip("Shown while the vehicle is on fire")]
    public GameObject fire;

    public float MPlayerHealth = 100;

    [Tooltip("Health lost per unit of impact speed")]
    public float damagePerImpactSpeed = 10f;

    public void ResetHealth()
    {
        MPlayerHealth = 100;
        fire.SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!GameManager.I.inGame || !GameManager.I.Bumping)
        {
            return;
        }
        MPlayerHealth -= collision.relativeVelocity.magnitude * damagePerImpactSpeed;
        if (MPlayerHealth <= 0)
        {
            GameManager.I.OnFail();
        }
    }
}
