/*
 * Sits on each fighter model. SetCharacterWeaponModel puts a copy of a weapon model in the
 * model's hand, replacing the one before (null leaves the hand empty); ClothesHair gives the hair
 * its mesh and texture.
 */
using UnityEngine;

public class CharacterAutoReClothes : MonoBehaviour {
	public Transform WeaponPosi;		/*武器挂点*/
	public MeshFilter HairMesh;			/*头发网格*/
	public Renderer HairRenderer;		/*头发渲染*/
	[HideInInspector]
	public GameObject AtWeaponModel;	/*当前武器模型*/

	public void SetCharacterWeaponModel(GameObject weaponModel) {
		if (AtWeaponModel != null) {
			Destroy(AtWeaponModel);
		}
		if (weaponModel == null) {
			return;
		}
		AtWeaponModel = Instantiate(weaponModel, WeaponPosi.position, WeaponPosi.rotation) as GameObject;
		AtWeaponModel.name = weaponModel.name;
		AtWeaponModel.transform.parent = WeaponPosi;
	}

	public void ClothesHair(Mesh hairMesh, Texture2D hairTexture, int hairIndex) {
		HairMesh.mesh = hairMesh;
		HairRenderer.material.mainTexture = hairTexture;
	}
}
