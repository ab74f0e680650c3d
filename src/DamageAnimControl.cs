/*
 * Plays hit reactions on an Animator, then moves the parent to where the animated child ended up,
 * clamped to the play area taken from CharacterControl. Each Update counts down DamageWaitTime and
 * runs a small state machine on the Origin state. It then clears the bool parameter of whichever
 * damage or attack state is playing, so that state does not retrigger.
 */
using UnityEngine;

public class DamageAnimControl : MonoBehaviour {
	private Animator myDamageAnim;
	[HideInInspector]
	public float DamageWaitTime;
	private Transform DamageTransformParent;
	[HideInInspector]
	public bool IsDamage =false;
	private bool isFall =false;
	[HideInInspector]
	public CharacterControl myControl;
	
	void Start () {
		if(GameObject.Find("CharacterControl") != null)
		myControl = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();

		myDamageAnim = GetComponent<Animator>();
		DamageTransformParent = transform.parent;
	}
	

	void Update () {
		AnimMoveControl ();
	}


	private void AnimMoveControl ()
	{
		// While DamageWaitTime is positive the animator runs at 0.1 speed. For example, 0.2
		// seconds at 0.02 seconds per frame gives ten slowed frames before the speed returns to 1.
		DamageWaitTime = (DamageWaitTime>0)?DamageWaitTime-Time.deltaTime:0;
		myDamageAnim.speed = (DamageWaitTime>0)?0.1f:1;

		// isFall becomes true the first time Origin is seen and is never reset, so from then on
		// IsDamage marks each departure from Origin.
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin") && !isFall)
		{
			isFall=true;
		}

		if(!myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin") && isFall)
		{
			IsDamage =true;
		}

		// Returning to Origin after such a departure commits the child's animated offset to the
		// parent, once per hit.
		if(myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Origin") && IsDamage)
		{
			if(myControl == null)
			{
				DamageTransformParent.position = transform.position;
			}else{
				Vector3 myTr=transform.position;
				// x is clamped between MoveLeftUP.position.x and MoveRightDown.x, and y between
				// MoveRightDown.y and MoveLeftUP.position.y. With left -5 and right 5, an x of 7
				// becomes 5.
				if(myTr.x <= myControl.MoveLeftUP.position.x)
				{
					myTr.x = myControl.MoveLeftUP.position.x;
				}
				if(myTr.x >= myControl.MoveRightDown.x)
				{
					myTr.x = myControl.MoveRightDown.x;
				}
				if(myTr.y <= myControl.MoveRightDown.y)
				{
					myTr.y = myControl.MoveRightDown.y;
				}
				if(myTr.y >= myControl.MoveLeftUP.position.y)
				{
					myTr.y = myControl.MoveLeftUP.position.y;
				}
				DamageTransformParent.position = myTr;
			}
			IsDamage =false;
		}

		AnyAnimSetFalse ();
	}
	
	private void AnyAnimSetFalse ()
	{
		
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage1"))
		{
			myDamageAnim.SetBool("Damage1",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage2"))
		{
			myDamageAnim.SetBool("Damage2",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage3"))
		{
			myDamageAnim.SetBool("Damage3",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage4"))
		{
			myDamageAnim.SetBool("Damage4",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage5"))
		{
			myDamageAnim.SetBool("Damage5",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage6"))
		{
			myDamageAnim.SetBool("Damage6",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Damage7"))
		{
			myDamageAnim.SetBool("Damage7",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("EmptyDamage"))
		{
			myDamageAnim.SetBool("EmptyDamage",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack1"))
		{
			myDamageAnim.SetBool("Attack1",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack2"))
		{
			myDamageAnim.SetBool("Attack2",false);
		}
		if (myDamageAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack3"))
		{
			myDamageAnim.SetBool("Attack3",false);
		}
	}
	
}
