/*
 * Shows one object from a list, chosen by index, and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleStateButton : MonoBehaviour
{
    public int currentState;
    public List<GameObject> states;

    public void ChangeState(int nextState){
        if (states == null){
            states = new List<GameObject>();
        }
        // An index past the end is ignored and currentState is unchanged; a negative index matches
        // no entry, so every state is hidden and currentState still takes the value.
        if (nextState >= states.Count){
            return;
        }

        for (int i = 0, l = states.Count; i < l; i++){
            if (i == nextState){
                states[i].SetActive(true);
            }else{
                states[i].SetActive(false);
            }
        }
        currentState = nextState;
    }
}
