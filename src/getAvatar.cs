/*
 * At Start, copies the avatar from the Animator of an object tagged EnemyAnimator onto this
 * object's Animator; if no such object exists, this Animator keeps its own avatar.
 */
using UnityEngine;

public class getAvatar : MonoBehaviour
{
    public Avatar enemyAvatar;
    private Animator thisAnimator;

    public Animator childAnimator;
    void Start()
    {
        thisAnimator = GetComponent<Animator>();
        if (GameObject.FindGameObjectWithTag("EnemyAnimator"))
        {


            childAnimator = GameObject.FindGameObjectWithTag("EnemyAnimator").GetComponent<Animator>();
            enemyAvatar = childAnimator.avatar;
            thisAnimator.avatar = enemyAvatar;
        }

        

    }
}
