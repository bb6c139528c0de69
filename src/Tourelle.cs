/*
 * Spawns projectiles as children at positionToShoot relative to itself, on its own layer and
 * tinted with its sprite color. WaitBeforeShoot holds fire for startTimeShoot seconds. After that,
 * Update starts Shoot, which clears canShoot at once so that a single Shoot runs at a time. Shoot
 * then waits delayTimeShoot, fires and sets canShoot again, giving one shot per delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tourelle : MonoBehaviour
{
    public GameObject prefabProjectile;
    public float startTimeShoot;
    public float delayTimeShoot;
    public Vector3 positionToShoot;

    bool canShoot;
    SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        StartCoroutine(WaitBeforeShoot());
    }

    IEnumerator WaitBeforeShoot()
    {
        canShoot = false;
        yield return new WaitForSeconds(startTimeShoot);
        canShoot = true;
    }

    IEnumerator Shoot()
    {
        canShoot = false;
        yield return new WaitForSeconds(delayTimeShoot);
        GameObject projectile = Instantiate(prefabProjectile, positionToShoot + transform.position, Quaternion.identity, transform);

        projectile.layer = gameObject.layer;
        foreach (var spr in projectile.GetComponentsInChildren<SpriteRenderer>())
        {
            spr.color = sprite.color;
        }
        canShoot = true;
    }

    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Shoot());
        }
    }

   
}
