/*
 * Holds a grid cell's (i, j) coordinates; isValid is true only when both valid and masterValid are
 * set.
 */
using UnityEngine;


public class GridCell : MonoBehaviour
{
    
    public int i;
    public int j;

    public bool valid = true;
    public bool masterValid = true;

   

    public void setIndex(int _i, int _j)
    {
        i = _i;
        j = _j;
    }


    public bool isValid
    {
        get
        {
            return (valid && masterValid);
        }
    }

}
