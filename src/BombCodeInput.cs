/*
 * Stores entered digits in a four-slot ring buffer and reports whether all four slots match the
 * stored code in order.
 */
using UnityEngine;

public class BombCodeInput : MonoBehaviour
{
    private int[] inputList = new int[4];
    [SerializeField]
    int[] correctCode = { 4,5,3,2};
    /// <summary>
    /// Starting past the last slot makes the first digit land in slot 0.
    /// </summary>
    int index = 4;

    public void insertNewNumber(int number)
    {
        if(index > 3)
        {
            index = 0;
        }
        inputList[index] = number;
        index++;
    }

    public bool checkStatus()
    {
        for(int i = 0; i < inputList.Length; i++)
        {
            if(inputList[i] != correctCode[i])
            {
                return false;
            }
        }
        return true;
    }
}
