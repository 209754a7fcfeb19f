/*
 * Plays combat feedback: punch and weapon sounds, camera shakes with optional vibration, ring rope
 * and floor animation triggers, a shock wave under the enemy, and a cash effect in daily challenge
 * mode. Several methods read the static combat states of playerCombat and AiScript to decide what
 * to play. Ring animators are looked up by tag on each enable. One shock-wave object is created on
 * first use, reused afterwards, and hidden again by a timed Invoke.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialComboScript : MonoBehaviour
{
    public Transform ringCenter;
    /// <summary>
    /// Start fills this with one scene instance per PunchEffects prefab, in the same order.
    /// </summary>
    List<GameObject> p_Effects = new List<GameObject>();
    [Header("Effects")]
    public GameObject groundWaveEffect;
    public GameObject[] PunchEffects;
    Animator ringRopes, ringFloor;
    GameObject shockWaveEffect;

    [Header("Camera Shake")]
    public float magnitude = 4f;
    public float roughness = 4f;
    public float fadein = .25f;
    public float fadeout = .25f;

    void Start()
    {
        // If nothing carries the RingCenter tag, ringCenter keeps whatever the inspector assigned.
        if (GameObject.FindGameObjectWithTag("RingCenter"))
        {

            ringCenter = GameObject.FindGameObjectWithTag("RingCenter").transform;
        }
        for (int i = 0; i < PunchEffects.Length; i++)
        {
            GameObject thisEffect = Instantiate(PunchEffects[i]);
            p_Effects.Add(thisEffect);
        }
    }

    /// <summary>
    /// Runs on each enable, so the ring animators are looked up again after re-enabling; Start runs
    /// only once.
    /// </summary>
    void OnEnable()
    {
        FindRing();
    }

    void FindRing()
    {
        var ringSet = GameObject.FindGameObjectWithTag("RingAnimated");
        if (ringSet != null)
        {
            // Expects the tagged ring to hold the ropes animator on child 0 and the floor animator
            // on child 1; with no tagged ring, both keep their earlier values.
            ringRopes = ringSet.transform.GetChild(0).GetComponent<Animator>();
            ringFloor = ringSet.transform.GetChild(1).GetComponent<Animator>();
        }
        else
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

    }



    public void punchEffects()
    {
        AudioManager.instance.PlaySound("RightPunch");
        if (playerCombat.currentState == playerCombat.myPlayerState.attack)
        {
                var which = Random.Range(0, PunchEffects.Length);
        }
        else
        {
        }
    }

    public void soundEffects()
    {
        // Plays when either the player or the AI is in its impact state.
        if (playerCombat.currentState == playerCombat.myPlayerState.impact || AiScript.currentState == AiScript.EnemyState.impact)
        {
            AudioManager.instance.PlaySound("RightPunch");
            SimplePunches();
        }
    }

    void SimplePunches()
    {
        // A cash effect spawns at the chair grip only in daily challenge mode while the player is
        // attacking.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
        {
            if (playerCombat.currentState == playerCombat.myPlayerState.attack)
            {
                var cash = Instantiate(PrefabsContainer.instance.cashEffect);
                cash.transform.position = new Vector3(ChairController._instance.chairGrip.transform.position.x, ChairController._instance.chairGrip.transform.position.y, ChairController._instance.chairGrip.transform.position.z);
                CashScript.instance.enableNow();
            }
        }
        else
        {

        }
    }

    void WeaponHit(float spanTime)
    {
        // Invoke finds the method by its name string, so renaming weaponHitEffects would stop the
        // delayed sound.
        Invoke("weaponHitEffects", spanTime);
    }

    void weaponHitEffects()
    {
        AudioManager.instance.PlaySound("WeaponHit");
    }

    [ContextMenu("Shake Camera Once")]
    public void ShakeComboCamera()
    {
        // Strong shake from the inspector values, a short vibration when enabled, then the ring
        // animation and a shock wave under the enemy.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(magnitude, roughness, fadein, fadeout);
        if (PrefabsContainer.instance.gameConstants.isVibrationOn())
        {
            Vibration.Vibrate(20);
        }
        AnimateRing();
        GenerateGroundWave();
    }

    public void AnimateRing()
    {
        if (ringRopes == null || ringFloor == null)
            return;
        ringRopes.SetTrigger("ComboHigh");
        ringFloor.SetTrigger("Combo");
    }

    public void GenerateGroundWave()
    {
        // Created on the first call; later calls move and replay the same object.
        if (shockWaveEffect == null)
        {
            shockWaveEffect = Instantiate(groundWaveEffect);
        }
        shockWaveEffect.SetActive(true);
        shockWaveEffect.transform.position = LevelManager.instance.enemy.transform.position;
        // Keeps the enemy's x and z but pins the height to 0.1.
        shockWaveEffect.transform.position = new Vector3(shockWaveEffect.transform.position.x, 0.1f, shockWaveEffect.transform.position.z);
        shockWaveEffect.GetComponent<ParticleSystem>().Play();
        // Every call queues the hide 1.2 s on, dropping a hide queued by an earlier call.
        CancelInvoke("DeActivateEffect");
        Invoke("DeActivateEffect", 1.2f);
    }

    void DeActivateEffect()
    {
        shockWaveEffect.SetActive(false);
    }

    public void ShakeSimpleCamera()
    {
        // Fixed lighter shake, with no vibration, ring animation or ground wave.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(2f, 2f, .1f, .1f);
    }
}
