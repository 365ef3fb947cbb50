using System;
using UnityEngine;

public class ComportmentControl : MonoBehaviour
{
    // Current Order
    private int actionOrder;

    // Time remaining to next Action
    private float timeChangeAction;

    // Times of each action
    public float[] actionsTime;
    //0:Stop 1:Forward 2:Right 3:Backward 4:Left 5:Shoot 6:Disappear 7:Appear 8:Teleport
    [Tooltip("0:Stop 1:Forward 2:Right 3:Backward 4:Left 5:Shoot 6:Disappear 7:Appear 8:Teleport")]
    public int[] actions;

    // Start is called before the first frame update
    void Start()
    {
        timeChangeAction = actionsTime[0];
    }

    // Called every physics step
    void FixedUpdate()
    {
        timeChangeAction -= Time.deltaTime;
    }

    // Update is called once per frame
    void Update()
    {
        changeAction();
    }

    // Change when timeChangeAction <= 0
    private void changeAction()
    {
        if (timeChangeAction <= 0)
        {
            actionOrder = (actionOrder + 1) % actions.Length; // Changes order
            timeChangeAction = actionsTime[actionOrder]; // Changes time of the action
        }
    }

    // Return current action
    public int getAction()
    {
        return actions[actionOrder];
    }
}
