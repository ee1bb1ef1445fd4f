/*
 * Spawns a bullet prefab loaded from Resources under Bullets/ plus bulletName at attackSpawn with
 * the given rotation, then passes BaseBullet the target, a force along attackSpawn.forward scaled
 * by bulletSpeed, the initiator and damage.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{

    public AudioSource audioFire;

    public Transform attackSpawn;

    public float bulletSpeed = 750;

    public int damage = 50;

    public string bulletName;

    public void Fire(GameObject initiator,Vector3 targetPoint, Quaternion rot)
    {
        GameObject bullet = Instantiate(Resources.Load("Bullets/" + bulletName), attackSpawn.position, rot) as GameObject;

        Vector3 force = attackSpawn.forward * bulletSpeed;
        BaseBullet bm = bullet.GetComponent<BaseBullet>();
        bm.Fire(targetPoint,force, initiator, this.damage);

        
    }

}
