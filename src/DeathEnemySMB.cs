/*
 * Animator state behaviour with no members, so it adds nothing.
 */
using UnityEngine;

public class DeathEnemySMB : StateMachineBehaviour
{

}
