using System.Collections;
using UnityEngine;

/// <summary>
/// The player fighter's life and stamina: the player's side of AiScript.LoseLife and
/// LoseStamina. At 0 life it sends "Dead" to the fighter's scripts.
/// </summary>
public class playerStatus : MonoBehaviour
{
    public static playerStatus instance;

    public GameObject enemy;
    public float stamina = 100;
    public int staminaRecuperationFactor = 5;
    public bool isDead;
    bool canRegenerateStamina = true;
    bool isTimeEndInRumble;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (canRegenerateStamina && !isDead)
            stamina = Mathf.Clamp(stamina + Time.deltaTime * staminaRecuperationFactor, 0, 100);
    }

    public void Damage(float amount)
    {
        GameConstants gc = PrefabsContainer.instance.gameConstants;
        if (isDead || isTimeEndInRumble)
            return;
        // The active fighter's own life, like Enemies_Life on the other side; CurrentActivePlayer is 1-based.
        gc.Players_Life[gc.CurrentActivePlayer - 1] -= amount;
        gc.playerLife = Mathf.Max(0, gc.Players_Life[gc.CurrentActivePlayer - 1]);
        LevelManager.instance.AddSuccessfulHit("enemy");
        // Under a quarter of life the screen shows the player is weak.
        if (gc.playerLife < 25) InGameEffectsMenuManager.instance.displayOwnLowPowerSprite();
        else InGameEffectsMenuManager.instance.hideOwnLowPowerSprite();
        if (gc.playerLife <= 0)
        {
            isDead = true;
            playerCombat.currentState = playerCombat.myPlayerState.death;
            gameObject.SendMessage("Dead");
            LevelManager.instance.ManageOnDeath();
        }
    }

    public IEnumerator LoseStamina(int amount)
    {
        // A higher stamina value makes each move cost less: 50 halves it.
        stamina -= amount * (100 - PrefabsContainer.instance.gameConstants.PLAYER_STAMINA_VALUE) / 100f;
        if (stamina < 0)
        {
            stamina = 0;
            canRegenerateStamina = false;
            yield return new WaitForSeconds(3f);
            canRegenerateStamina = true;
        }
    }

    /// <summary>The rumble's timer ran out: the enemy is beaten, so no later hit counts against the player.</summary>
    public void callBack90SecTimer()
    {
        isTimeEndInRumble = true;
    }
}
