/*
 * Shows blood splats from a fixed pool made of this object's children, which GetMeBlood hands out
 * in turn through the static instance. Each request places one child at the given pose, shows it
 * for half a second in a coroutine, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodSplatGen : MonoBehaviour
{
    public static BloodSplatGen instance;

    Transform[] krvDeca;
    int indeksKrviKojuDajem;
    WaitForSeconds periodCekanja;
    void Awake()
    {
        periodCekanja = new WaitForSeconds(0.5f);
        indeksKrviKojuDajem = 0;
        instance = this;
        krvDeca = new Transform[transform.childCount];
        for (int i = 0; i < krvDeca.Length; i++)
        {
            krvDeca[i] = transform.GetChild(i);
        }
    }

    public void GetMeBlood(Vector3 position, Quaternion rotacija)
    {
        // The index moves on before the coroutine ends, so with 3 children the calls use 0, 1, 2,
        // 0. A child reused within 0.5 s is moved to the new pose, and the earlier coroutine still
        // hides it on its own schedule.
        StartCoroutine(postaviKrv(indeksKrviKojuDajem, position, rotacija));
        indeksKrviKojuDajem++;
        if (indeksKrviKojuDajem == krvDeca.Length)
        {
            indeksKrviKojuDajem = 0;
        }
    }

    IEnumerator postaviKrv(int indeksKrvi, Vector3 pozicija, Quaternion rotacija)
    {
        krvDeca[indeksKrvi].gameObject.SetActive(true);
        krvDeca[indeksKrvi].position = pozicija;
        krvDeca[indeksKrvi].rotation = rotacija;
        yield return periodCekanja;
        krvDeca[indeksKrvi].gameObject.SetActive(false);
    }
}
