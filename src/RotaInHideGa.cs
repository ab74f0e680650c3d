/*
 * Switches a set of objects once a watched transform turns past an angle. Every frame, Update
 * reads the Euler angle of Target on the axis picked by ve and compares it with rotaAngle in the
 * direction set by myCompare. On a match it deactivates every HideTarget and activates every
 * ShowTarget. Nothing here switches them back, so the change holds after the condition ends.
 */
using UnityEngine;

public class RotaInHideGa : MonoBehaviour
{
    public Transform Target;                    //要检测的物体

    public Transform[] HideTarget;              //触发隐藏的物体集合

    public Transform[] ShowTarget;              //触发开启的物体集合

    public BigOrSmallEnum myCompare;            //数值比较枚举

    public VecEnum ve;                          //角度枚举

    /// <summary>
    /// This is compared with Unity eulerAngles, which read 0 to 360. A tilt of -10 degrees reads as
    /// 350, so Big with 300 matches it. At exactly rotaAngle, both Big and Small match.
    /// </summary>
    public int rotaAngle;                       //触发隐藏或开启的角度

    void Start() 
    {
        if (Target == null)
        {
            Target = this.transform;                                          //如果一直为空，则将要检测的物体改为当前挂载的物体
        }

        // If this fallback hides this object itself, its Update stops running once the object is
        // inactive.
        if (HideTarget == null || HideTarget.Length == 0)
        {
            HideTarget = new Transform[1];                                    //如果隐藏集合一直为空，则将物体改为当前挂载的物体
            HideTarget[0] = this.transform;
        }
    }

    void Update()
    {
        // The outer ve check picks the axis; the repeated ve test inside each condition is always
        // true at that point.
        if (ve == VecEnum.X)
        {
            // Big fires when the angle is at or above rotaAngle. Hide runs before Show, so an
            // object in both lists ends up active.
            if (Target.eulerAngles.x >= rotaAngle && myCompare == BigOrSmallEnum.Big && ve == VecEnum.X)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }

            // Small fires when the angle is at or below rotaAngle.
            if (Target.eulerAngles.x <= rotaAngle && myCompare == BigOrSmallEnum.Small && ve == VecEnum.X)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }
        }


        // The same two tests, applied to the Y angle.
        if (ve == VecEnum.Y)
        {
            if (Target.eulerAngles.y >= rotaAngle && myCompare == BigOrSmallEnum.Big && ve == VecEnum.Y)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }

            if (Target.eulerAngles.y <= rotaAngle && myCompare == BigOrSmallEnum.Small && ve == VecEnum.Y)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }
        }

        // The same two tests, applied to the Z angle.
        if (ve == VecEnum.Z)
        {
            if (Target.eulerAngles.z >= rotaAngle && myCompare == BigOrSmallEnum.Big && ve == VecEnum.Z)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }

            if (Target.eulerAngles.z <= rotaAngle && myCompare == BigOrSmallEnum.Small && ve == VecEnum.Z)
            {
                foreach (var item in HideTarget)
                {
                    item.gameObject.SetActive(false);                           //所有的隐藏集合物体inActive      
                }
                foreach (var item in ShowTarget)
                {
                    item.gameObject.SetActive(true);                            //所有的显示集合物体acitve                       
                }
            }
        }
    }
}
