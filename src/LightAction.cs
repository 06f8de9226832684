/*
 * Replays the attached particle system forever at random intervals of 3 or 4 seconds, because
 * Random.Range with integers excludes its maximum.
 */
using UnityEngine;
using System.Collections;

public class LightAction : MonoBehaviour
{
    private ParticleSystem part;

    void Start()
    {
        part = particleSystem;
        StartCoroutine(WaitAction(RandomX()));
    }

    IEnumerator WaitAction(int sec)
    {
        yield return new WaitForSeconds(sec);
        part.Play();
        StartCoroutine(WaitAction(RandomX()));
    }

    int RandomX()
    {
        return Random.Range(3, 5);
    }
}
