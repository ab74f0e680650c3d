/*
 * Moves a UI knob to follow a touch on the left half of the screen, keeps it within
 * MoveMaxDistance of its starting local position, and turns the offset into two direction outputs.
 * Each Update first reads touches, then moves and clamps the knob, then derives MovePosiNorm (unit
 * offset, zero inside the ActiveMoveDistance dead zone) and FiexdMovePosiNorm (offset snapped to
 * eight directions). With no qualifying touch the knob snaps back to Origin, so both outputs drop
 * to zero that frame.
 */
using UnityEngine;

public class JoystackControlUI : MonoBehaviour
{
    [HideInInspector]
    public Vector3 MovePosiNorm;
    [HideInInspector]
    public Vector3 FiexdMovePosiNorm;

    [SerializeField]
    private float MoveMaxDistance = 150f;
    [SerializeField]
    private float ActiveMoveDistance = 1f;

    private Vector3 Origin;
    private bool isDrag;
    private Vector2 TouchPosi;
    private float dis;

	void Start ()
    {
        Origin = transform.localPosition;
    }
	
	void Update ()
    {
        TouchControlUI();
        if (isDrag) { transform.position = UICamera.currentCamera.ScreenToWorldPoint(TouchPosi); }
        dis = Vector3.Distance(transform.localPosition,Origin);
        if (dis >= MoveMaxDistance)
        {
            // Rescales the offset onto the rim, e.g. MoveMaxDistance 150 and offset (300, 0): dis
            // is 300, so the offset becomes (300, 0) * 150 / 300 = (150, 0).
            transform.localPosition = Origin + (transform.localPosition - Origin) * MoveMaxDistance / dis;
        }
        if (Vector3.Distance(transform.localPosition, Origin) > ActiveMoveDistance)
        {
            MovePosiNorm = (transform.localPosition - Origin).normalized;
        }
        else
        {
            MovePosiNorm = Vector3.zero;
        }
        JudegAngleMove();
    }

    public void NoDrag() { isDrag = false; }
    public void YesDrag() { isDrag = true; }
    public void ReleaseOriginPosi() { transform.localPosition = Origin; }

    private void JudegAngleMove()
    {
        // Atan only yields -90..90 degrees, so it cannot tell left from right; the sign of angB
        // (the y offset) and the x comparisons resolve the quadrant. A purely vertical offset
        // divides by zero, giving ±Infinity and an angle of ±90, which lands in the up/down
        // branches.
        float ang = Mathf.Atan((transform.localPosition.y - Origin.y) / (transform.localPosition.x - Origin.x));
        float angA= ang * 180 / Mathf.PI;
        float angB = (transform.localPosition - Origin).normalized.y;
        if (Vector3.Distance(transform.localPosition, Origin) > ActiveMoveDistance)
        {
            if (angB >= 0)
            {
                if (angA < -67.5 && angA >= -90 || angA > 67.5 && angA <= 90)
                {
                    FiexdMovePosiNorm = new Vector3(0, 0.8f,0);
                    return;
                }
            }
            if (angB <= 0)
            {
                if (angA < -67.5 && angA >= -90 || angA > 67.5 && angA <= 90)
                {
                    FiexdMovePosiNorm = new Vector3(0, -0.8f, 0);
                    return;
                }
            }
            // Near horizontal the side comes from pairing signs, e.g. y ≥ 0 with a negative angle
            // means x < 0, so left; an angle of exactly 0 uses the x comparison directly.
            if ((angB >= 0 && angA < 0 && angA > -22.5)|| (angB <= 0 && angA > 0 && angA < 22.5) || (angA == 0 && transform.localPosition.x < Origin.x))
            {
                FiexdMovePosiNorm = new Vector3(-1, 0, 0);
            }
            else if ((angB >= 0 && angA < 22.5 && angA > 0)|| (angB <= 0 && angA >-22.5 && angA < 0) || (angA == 0 && transform.localPosition.x > Origin.x))
            {
                FiexdMovePosiNorm = new Vector3(1, 0, 0);
            }
            else if (angB > 0 && angA < -22.5 && angA > -67.5)
            {
                FiexdMovePosiNorm = new Vector3(-0.65f, 0.65f, 0);
            }
            else if (angB > 0 && angA < 67.5 && angA > 22.5)
            {
                FiexdMovePosiNorm = new Vector3(0.65f, 0.65f, 0);
            }
            else if (angB < 0 && angA < 67.5 && angA > 22.5)
            {
                FiexdMovePosiNorm = new Vector3(-0.65f, -0.65f, 0);
            }
            else if (angB < 0 && angA < -22.5 && angA > -67.5)
            {
                FiexdMovePosiNorm = new Vector3(0.65f, -0.65f, 0);
            }            
        }
        else
        {
            FiexdMovePosiNorm = Vector3.zero;
        }
    }

    private void TouchControlUI()
    {
        bool isRule = false;
        // Every active left-half touch overwrites TouchPosi, so with several such touches the last
        // one in Input.touches wins; right-half touches are ignored.
        foreach (Touch t in Input.touches)
        {            
            if (t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended)
            {
                if (t.position.x < Screen.width / 2)
                {
                    isRule = true;
                    isDrag = true;
                    TouchPosi = t.position;
                }                
            }
        }
        if (Input.touchCount == 0 || !isRule) { isDrag = false; ReleaseOriginPosi(); }
        
    }

}
