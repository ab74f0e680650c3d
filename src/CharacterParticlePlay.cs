/*
 * Each frame, watches the player's Animator state and, once per entry into an attack or skill
 * state and after a set fraction of its clip, spawns the matching particle effect and passes a hit
 * position to CharacterAttackControl. Start finds the CharacterProperty and CharacterAttackControl
 * objects by name, picks the two Animators, and chooses the attack effect from the weapon equipped
 * at that moment. AtAnimStr records the last state that fired; it is cleared only by the Idle
 * state, so a state fires again only after Idle or a different state. Skill7 has a second stage
 * driven by a flag that the first stage sets.
 */
using UnityEngine;

public class CharacterParticlePlay : MonoBehaviour {

    public GameObject[] AttackParticleS; //攻击击中目标特效

    /// <summary>
    /// Chosen once in GetAttackParticle and used by Attack1 to Attack3 and RunSkill.
    /// </summary>
    private GameObject AtAttackParticle; //攻击击中目标粒子

    public GameObject[] SkillParticleS;  //技能粒子


    private CharacterProperty myProperty;  //Player自己
    private Equip AtWeapon; //武器

    private Animator myCharacterAnim;  //角色动画机
    /// <summary>
    /// Receives the Attack1, Attack2, Attack3 and Damage1 bools; it is the same Animator as
    /// myCharacterAnim when this object has its own Animator.
    /// </summary>
    private Animator myDamageCharacterAnim;  //角色动画机
    private Transform CharacterModelPosi;
    private CharacterAttackControl myAttackControl;

    /// <summary>
    /// Set by InstantiateCharacterParticle, so a state counts as handled only once an effect is
    /// spawned.
    /// </summary>
    private string AtAnimStr = "Idle"; //保存上一个Animator State名称

    
    /// <summary>
    /// Set when Skill7's first stage fires, cleared when its second stage fires.
    /// </summary>
    private bool isPlayerSkill7B = false;
	
    // Use this for initialization
	void Start () {
	    myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myAttackControl = GameObject.Find("CharacterControl").GetComponent<CharacterAttackControl>();
        // Without an Animator here, a child of AtCharacterPrefab with one becomes the damage
        // Animator and a grandchild with one becomes the main Animator; with several matches the
        // last one found wins.
        if (GetComponent<Animator>() == null) {
            foreach (Transform child in GetComponent<CharacterControl>().AtCharacterPrefab.transform) {
                if (child.GetComponent<Animator>() != null) {
                    myDamageCharacterAnim = child.GetComponent<Animator>();
                }

                foreach (Transform child2 in child) {
                    if (child2.GetComponent<Animator>() != null) {
                        myCharacterAnim = child2.GetComponent<Animator>();
                    }
                }
            }
        }
        else {
            myCharacterAnim = GetComponent<Animator>();
            myDamageCharacterAnim = myCharacterAnim;
        }

        // Effects are placed relative to the main Animator's transform, so that Animator must have
        // been found by this point.
        CharacterModelPosi = myCharacterAnim.transform;
        // The weapon is read only here, so an equipment change after Start does not change the
        // attack effect.
        AtWeapon = myProperty.GetEquip(EquipTypeEnum.Weapon);
        GetAttackParticle();
	}
	
	// Update is called once per frame
	void Update () {
        PlayerParticle();
	}

    /// <summary>
    /// 攻击及技能动作产生的粒子效果
    /// </summary>
    private void PlayerParticle() {
        // Reaching Idle clears the marker, letting the same attack fire again on its next entry.
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
            AtAnimStr = "Idle";
        }
        // Attack1 fires on the first frame of the state; the other states wait for a
        // normalizedTime threshold.
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1") && AtAnimStr != "Attack1") {
            // The sign of the rotation quaternion's y component picks the side: a negative y gives
            // position + (-0.4, 0, 0), otherwise position + (0.4, 0, 0).
            Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.4f : 0.4f, 0, 0);
            myAttackControl.SkillInAttackParameterSet(serPosi, "Attack1");
            myDamageCharacterAnim.SetBool("Attack1", true);
            InstantiateCharacterParticle("Attack1", AtAttackParticle, new Vector3(-0.2f, 1, 2.2f), new Vector3(0, 15, 40), new Vector3(2, 2, 2));
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2") && AtAnimStr != "Attack2") {
            // Waits until 30% of the clip has played; until then the marker is unchanged and the
            // check runs again each frame.
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.4f : 0.4f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "Attack2");
                myDamageCharacterAnim.SetBool("Attack2", true);
                InstantiateCharacterParticle("Attack2", AtAttackParticle, new Vector3(0, 1, 2.5f), new Vector3(0, 7.5f, 15), new Vector3(2, 2, 2));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3") && AtAnimStr != "Attack3") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.5f : 0.5f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "Attack3");
                myDamageCharacterAnim.SetBool("Attack3", true);
                InstantiateCharacterParticle("Attack3", AtAttackParticle, new Vector3(0, 1, 2.8f), new Vector3(0, 0, 90), new Vector3(1.2f, 2, 2));
            }
        }
        // RunSkill waits for half the clip and sets the damage Animator's Attack3 bool, the same
        // bool as Attack3.
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("RunSkill") && AtAnimStr != "RunSkill") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.6f : 0.6f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "RunSkill");
                myDamageCharacterAnim.SetBool("Attack3", true);
                InstantiateCharacterParticle("RunSkill", AtAttackParticle, new Vector3(0, 0.8f, 3), new Vector3(0, 0, 90), new Vector3(1, 2, 2));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill1") && AtAnimStr != "Skill1") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.5f : 0.5f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "Skill1");
                // SkillParticleS entries are taken by fixed index; the highest used is 14, so the
                // array needs at least 15 entries for every branch to work.
                InstantiateCharacterParticle("Skill1", SkillParticleS[0], new Vector3(0, 1.2f, 2), new Vector3(0, 0, -30), new Vector3(0.8f, 1, 1));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill2") && AtAnimStr != "Skill2") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.25f : 0.25f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "Skill2");
                // Two effects share one name, so the marker blocks both from repeating.
                InstantiateCharacterParticle("Skill2", SkillParticleS[1], new Vector3(0, 1.3f, 0.3f), new Vector3(0, 10, 0), new Vector3(0.1f, 0.1f, 0.1f));
                InstantiateCharacterParticle("Skill2", SkillParticleS[2], new Vector3(0, 1.3f, 0.2f), new Vector3(0f, 0, 0), new Vector3(3, 3, 3));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill3") && AtAnimStr != "Skill3") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
                Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.5f : 0.5f, 0, 0);
                myAttackControl.SkillInAttackParameterSet(serPosi, "Skill3");
                myDamageCharacterAnim.SetBool("Damage1", true);
                InstantiateCharacterParticle("Skill3", SkillParticleS[3], new Vector3(0, 1.2f, 1.2f), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill4") && AtAnimStr != "Skill4") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f) {
                // Skill4 and Skill7 pass the model position with no side offset.
                Vector3 serPosi = CharacterModelPosi.position;
                myAttackControl.SkillInAttackParameterSet(serPosi, "Skill4");
                InstantiateCharacterParticle("Skill4", SkillParticleS[4], new Vector3(0, 0.6f, 0), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill5") && AtAnimStr != "Skill5") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {
                // Two Skill5 blocks split by character type: MJK_Man and SJS_Man use entries 5 and
                // 6, MJK_Woman and SJS_Woman use 7 and 8; any other type gets nothing and the
                // check repeats every frame.
                if (myProperty.CharacterType == AtCharacterTypeEnum.MJK_Man || myProperty.CharacterType == AtCharacterTypeEnum.SJS_Man) {
                    Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.45f : 0.45f, 0, 0);
                    myAttackControl.SkillInAttackParameterSet(serPosi, "Skill5");
                    // The first effect sits 0.9 forward for MJK types and 1.4 (man) or 1.2 (woman)
                    // for SJS types.
                    Vector3 bianpoPosi = myProperty.CharacterType == AtCharacterTypeEnum.MJK_Man ? new Vector3(0, 1.1f, 0.9f) : new Vector3(0, 1.1f, 1.4f);
                    InstantiateCharacterParticle("Skill5", SkillParticleS[5], bianpoPosi, new Vector3(0, 0, 90), new Vector3(1f, 1, 1));
                    InstantiateCharacterParticle("Skill5", SkillParticleS[6], new Vector3(0, 0, 2.5f), new Vector3(0, 0, -30), new Vector3(4, 4, 4));
                }
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill5") && AtAnimStr != "Skill5") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {
                if (myProperty.CharacterType == AtCharacterTypeEnum.MJK_Woman || myProperty.CharacterType == AtCharacterTypeEnum.SJS_Woman) {
                    Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.45f : 0.45f, 0, 0);
                    myAttackControl.SkillInAttackParameterSet(serPosi, "Skill5");
                    Vector3 bianpoPosi = myProperty.CharacterType == AtCharacterTypeEnum.MJK_Woman ? new Vector3(0, 1.1f, 0.9f) : new Vector3(0, 1.1f, 1.2f);
                    InstantiateCharacterParticle("Skill5", SkillParticleS[7], bianpoPosi, new Vector3(0, 0, 90), new Vector3(1f, 1, 1));
                    InstantiateCharacterParticle("Skill5", SkillParticleS[8], new Vector3(0, 0, 2.5f), new Vector3(0, 0, -30), new Vector3(4, 4, 4));
                }
            }
        }
        // Skill6 is split the same way: SJS types use entry 9, MJK types use entry 10.
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill6") && AtAnimStr != "Skill6") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {
                if (myProperty.CharacterType == AtCharacterTypeEnum.SJS_Man || myProperty.CharacterType == AtCharacterTypeEnum.SJS_Woman) {
                    Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.75f : 0.75f, 0, 0);
                    myAttackControl.SkillInAttackParameterSet(serPosi, "Skill6");
                    InstantiateCharacterParticle("Skill6", SkillParticleS[9], new Vector3(0, 1.1f, 2.2f), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
                }
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill6") && AtAnimStr != "Skill6") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {
                if (myProperty.CharacterType == AtCharacterTypeEnum.MJK_Man || myProperty.CharacterType == AtCharacterTypeEnum.MJK_Woman) {
                    Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.75f : 0.75f, 0, 0);
                    myAttackControl.SkillInAttackParameterSet(serPosi, "Skill6");
                    InstantiateCharacterParticle("Skill6", SkillParticleS[10], new Vector3(0, 1.1f, 0.8f), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
                }
            }
        }
        if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill7") && AtAnimStr != "Skill7") {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1f) {
                Vector3 serPosi = CharacterModelPosi.position;
                myAttackControl.SkillInAttackParameterSet(serPosi, "Skill7");
                // Arms the second stage below, which runs while Skill7 is still the current state.
                isPlayerSkill7B = true;
                InstantiateCharacterParticle("Skill7", SkillParticleS[11], new Vector3(0, 0, 0), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
                InstantiateCharacterParticle("Skill7", SkillParticleS[12], new Vector3(0, 0, 0), new Vector3(0, 0, -30), new Vector3(1, 1, 1));
            }
        }
        //第七个技能 B部分
        if (myProperty.CharacterType == AtCharacterTypeEnum.MJK_Man || myProperty.CharacterType == AtCharacterTypeEnum.SJS_Man) {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill7") && isPlayerSkill7B == true) {
                if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
                    isPlayerSkill7B = false;
                    InstantiateCharacterParticle("Skill7", SkillParticleS[13], new Vector3(0, 0, 0), new Vector3(0, 0, -30), new Vector3(3, 3, 3));
                }
            }
        } else {
            if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill7") && isPlayerSkill7B == true) {
                if (myCharacterAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {
                    Vector3 serPosi = CharacterModelPosi.position + new Vector3(CharacterModelPosi.rotation.y < 0 ? -0.7f : 0.7f, 0, 0);
                    myAttackControl.SkillInAttackParameterSet(serPosi, "Skill7B");
                    isPlayerSkill7B = false;
                    InstantiateCharacterParticle("Skill7", SkillParticleS[14], new Vector3(0, 0, 0), new Vector3(0, -90, 0), new Vector3(3, 3, 3));
                }
            }
        }
    }

    /// <summary>
    /// 实例化技能使用前的特效(右手术许特效)
    /// </summary>
    private void InstantiateCharacterParticle(string myAtAnimstr, GameObject particle, Vector3 Posi, Vector3 rotary, Vector3 scale) {
        // Parenting to the model first lets position, rotation and scale be given relative to it.
        GameObject myParticale = (GameObject)Instantiate(particle, Vector3.zero, Quaternion.identity);
        myParticale.transform.parent = CharacterModelPosi;
        myParticale.transform.localPosition = Posi;
        myParticale.transform.localEulerAngles = rotary;
        myParticale.transform.localScale = scale;
        AtAnimStr = myAtAnimstr;
        // Unparenting keeps the world transform but stops the effect from following the character
        // afterwards.
        myParticale.transform.parent = null;
    }

    /// <summary>
    /// 取得人物攻击或技能所拥有的粒子效果,其粒子效果取决与当前穿戴上的武器
    /// </summary>
    private void GetAttackParticle() {
        // EquipID 0 means no weapon, which uses entry 0 just like White and Blue weapons;
        // AttackParticleS needs at least 5 entries.
        if (AtWeapon.EquipID == 0) { //如没有武器，取第一个武器为主（黑色）
            AtAttackParticle = AttackParticleS[0];
        } else if (AtWeapon.EquipQuality == EquipQualityEnum.White || AtWeapon.EquipQuality == EquipQualityEnum.Blue) {
            AtAttackParticle = AttackParticleS[0];
        } else {
            // MJK types map PurPle to 3 and Orange to 4; SJS types map PurPle to 1 and Orange to
            // 2.
            if (myProperty.CharacterType == AtCharacterTypeEnum.MJK_Man || myProperty.CharacterType == AtCharacterTypeEnum.MJK_Woman) {
                if (AtWeapon.EquipQuality == EquipQualityEnum.PurPle) {
                    AtAttackParticle = AttackParticleS[3];
                }if (AtWeapon.EquipQuality == EquipQualityEnum.Orange) {
                    AtAttackParticle = AttackParticleS[4];
                }
            }
            if (myProperty.CharacterType == AtCharacterTypeEnum.SJS_Man || myProperty.CharacterType == AtCharacterTypeEnum.SJS_Woman) {
                if (AtWeapon.EquipQuality == EquipQualityEnum.PurPle) {
                    AtAttackParticle = AttackParticleS[1];
                }
                if ( AtWeapon.EquipQuality == EquipQualityEnum.Orange) {
                    AtAttackParticle = AttackParticleS[2];
                }
            }
        }
    }

}
