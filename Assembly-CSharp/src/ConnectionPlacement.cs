/*
 * Tints its images green while busy and restores their stored original colours otherwise.
 */
using UnityEngine;

public class ConnectionPlacement : ImagedCS
{
    public void ChangeBusyFlag(bool flag)
    {
        if (flag)
        {
            ChangeImagesColor(Color.green);
        }
        else
        {
            ResetImagesColors();
        }
    }
}
