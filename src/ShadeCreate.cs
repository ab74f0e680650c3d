/*
 * Spawns a shadow under this object and pins its height to a reference point. Start replaces the
 * Shade and ShadePosiY prefab references with their clones, so both fields point at scene
 * instances afterwards. Update then copies only the reference's world Y onto the shadow, leaving X
 * and Z to follow this object.
 */
using UnityEngine;

public class ShadeCreate : MonoBehaviour 
{
    public GameObject ShadePosiY;      //投影高度参考点

    public GameObject Shade;           //投影    
    
    public Vector3 ShadeScale = Vector3.one;    //投影大小
    
    public Vector3 ShadePosi = Vector3.zero;    //投影位置

    void Start()
    {
        Shade = Instantiate(Shade.gameObject, Vector3.zero, Quaternion.identity) as GameObject;     //创建投影
        Shade.name = "Shade";
        Shade.transform.parent = this.transform;                //设置投影父物体
        Shade.transform.localPosition = ShadePosi;              //设置投影位置
        Shade.transform.localRotation = Quaternion.identity;    //设置投影旋转                       
        Shade.transform.localScale = ShadeScale;                //设置投影大小     

        //创建投影高度参考点
        if (ShadePosiY != null)
        {
            // Parented to this object's parent at local zero, so it keeps the parent's level while
            // this object moves; with no parent it sits at the world origin.
            ShadePosiY = Instantiate(ShadePosiY.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            ShadePosiY.transform.parent = this.transform.parent;
            ShadePosiY.transform.localPosition = Vector3.zero;
            ShadePosiY.name = "ShadePosiY";
        }
    }

    void Update()
    {
        //投影的高度=参考点高度
        if (ShadePosiY != null)
        {
            Shade.transform.position = new Vector3(Shade.transform.position.x, ShadePosiY.transform.position.y, Shade.transform.position.z);
        }
    }
}
