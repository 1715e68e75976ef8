using UnityEngine;

/// <summary>
/// On entry into the attack state machine, picks one of the listed IDs at random for the animator
/// parameter.
/// </summary>
public class RandomAttackBehaviour : StateMachineBehaviour
{
    public string m_parameterName = "fightingID";
    public int[] m_stateIDArray = { 0, 1, 2 };

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("Dodge"))
        {
            animator.SetBool("isDodging", true);

        }
        if (stateInfo.IsName("Block"))
        {
            animator.SetBool("isBlocking", true);

        }
    }
    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Both flags are cleared on leaving any state, whichever one set them.
        animator.SetBool("isDodging", false);
        animator.SetBool("isBlocking", false);
    }

    // OnStateMachineEnter is called when entering a state machine via its Entry Node
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // An empty array falls back to ID 0.
        if (m_stateIDArray.Length <= 0)
        {
            animator.SetInteger(m_parameterName, 0);
        }
        else
        {
            // The integer Range excludes the upper bound, so every index is valid.
            int randomStateID = UnityEngine.Random.Range(0, m_stateIDArray.Length);
            animator.SetInteger(m_parameterName, m_stateIDArray[randomStateID]);
        }

    }
}
