/*
 * Holds the points a boss moves between, given out by getArrTrans.
 */
using UnityEngine;

public class Trans_Boss : MonoBehaviour {

    public Transform[] arr_trans;

    public Transform[] getArrTrans()
    {
        return arr_trans;
    }
}
