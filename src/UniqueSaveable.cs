/*
 * Overridable save hooks. By default they return an empty package, and loading and room activation
 * do nothing.
 */
using UnityEngine;

public class UniqueSaveable : MonoBehaviour
{
    public virtual UniqueSaveableLoadPackage GetLoadPackage()
    {
        return new UniqueSaveableLoadPackage();
    }


    public virtual void LoadPackageData(UniqueSaveableLoadPackage package)
    {

    }

    public virtual void RoomActivate()
    {

    }
}
